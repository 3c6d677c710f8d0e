using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short info pop-up. The static instance is the most recent one to wake.
/// </summary>
public class DisplayMessage : MonoBehaviour
{
    public static DisplayMessage instance;

    public GameObject infoGo;
    public Text infoTxt;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        infoGo.SetActive(false);
    }

    public void ShowMsg(string s)
    {
        // Each call starts its own coroutine. If messages overlap, an earlier timer can hide a
        // later message before its three seconds are up.
        StartCoroutine(Display(s));
    }

    IEnumerator Display(string s)
    {
        infoGo.SetActive(true);
        infoTxt.text = s;

        yield return new WaitForSeconds(3f);
        infoGo.SetActive(false);
    }
}
