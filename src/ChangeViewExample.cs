/*
 * Shows the loaded XR device name each frame, turns the main camera with head tracking, and
 * switches XR rendering off and on in a loop: the coroutine waits five seconds plus a frame before
 * each switch and then starts itself again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class ChangeViewExample : MonoBehaviour {

    public Text infoText;

    // Use this for initialization
    void Start() {
        StartCoroutine(LoadDevice());
    }

    // Update is called once per frame
    void Update()
    {
        infoText.text = XRSettings.loadedDeviceName;
        Camera.main.GetComponent<Transform>().localRotation = InputTracking.GetLocalRotation(XRNode.Head);
    }

    IEnumerator LoadDevice()
    {
        yield return new WaitForSeconds(5);

        yield return null;

        XRSettings.enabled = false;

        yield return new WaitForSeconds(5);

        yield return null;

        XRSettings.enabled = true;
        StartCoroutine(LoadDevice());
    }
}
