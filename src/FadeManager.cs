using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image: in when the scene starts, out to black before loading a scene.
/// </summary>
public class FadeManager : MonoBehaviour
{
    public static FadeManager instance;
    public Image fadeImage;
    public float fadeTime = 0.5f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(Fade(1f, 0f, -1));
    }

    public void FadeOut(int buildIndex)
    {
        StartCoroutine(Fade(0f, 1f, buildIndex));
    }

    // Unscaled time, so the fade runs even when the game is paused. Loads buildIndex if not -1.
    IEnumerator Fade(float from, float to, int buildIndex)
    {
        for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime)
        {
            fadeImage.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, t / fadeTime));
            yield return null;
        }
        fadeImage.color = new Color(0f, 0f, 0f, to);
        if (buildIndex >= 0)
            SceneManager.LoadScene(buildIndex);
    }
}
