using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    public int sceneNumber;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // The splash screen stays for 3 seconds before fading to sceneNumber.
        yield return new WaitForSeconds(3f);
        FadeManager.instance.FadeOut(sceneNumber);
    }

}
