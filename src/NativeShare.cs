using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public static Texture2D screenshotTex;

    /// <summary>
    /// Captures the screen at the end of the frame, writes it as a PNG, then hands the file to the
    /// Android share sheet. Run as a coroutine so the save-wait loop can yield between frames.
    /// </summary>
    public static IEnumerator ShareScreenshotWithText(string text)
    {
        yield return new WaitForEndOfFrame();
        TakeScreenshot();
        SaveScreenshotAsFile();
        //Wait untile screenshot is saved
        while (!ScreenshotSaved())
        {
            // Polls once per frame until the file on disk decodes as an image.
            yield return null;
        }
        Share(text, GetPath(), "");
    }
    //Get path to save screenshot
    public static string GetPath()
    {
        // Every share overwrites this same file, so only the latest screenshot is kept.
        return Application.persistentDataPath +"/stackScreenshot.png";

    }
    //Take Screenshot and save it into Texture2D
    public static void TakeScreenshot()
    {
        // ReadPixels copies from the active render target, so this must run after rendering is
        // done for the frame. Full screen size, no alpha and no mipmaps.
        screenshotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshotTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply uploads the read pixels so EncodeToPNG sees them.
        screenshotTex.Apply();
    }
    //Save screenshot as PNG file
    public static void SaveScreenshotAsFile()
    {
        byte[] bytes = screenshotTex.EncodeToPNG();
        System.IO.File.WriteAllBytes(GetPath(), bytes);
    }
    //Wait untile screenshot is saved to the disk
    public static bool ScreenshotSaved()
    {
        // The size here is only a placeholder; LoadImage resizes the texture to the PNG's own
        // dimensions.
        Texture2D tempTex = new Texture2D(Screen.width, Screen.height);
        bool isPNGLoaded = tempTex.LoadImage(System.IO.File.ReadAllBytes(GetPath()));
        // The probe texture is destroyed every poll so repeated checks do not pile up textures.
        Destroy(tempTex);
        return isPNGLoaded;
    }

    //Share (for Android)
    public static void Share(string shareText, string imagePath, string url, string subject="")
    {
        // ACTION_SEND with one image stream and extra text; the url argument is not used.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // The chooser always shows so the user picks the target app; subject becomes its title.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);
    }
}
