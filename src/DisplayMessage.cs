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
        // A new message stops the earlier timer, so it shows for its own three seconds.
        StopAllCoroutines();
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
