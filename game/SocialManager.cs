/*
 * Posts a text with a screenshot to Facebook or Twitter. Each post coroutine starts the capture
 * coroutine, which saves the screen and stores the image's path and bytes in shared fields. The
 * post coroutine then waits and reads those fields.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    public string TwitterAPIKey;
    public string TwitterConsumerKey;

    /// <summary>
    /// Filled by CaptureScreenshot; the Twitter post reads the path and the Facebook post reads the
    /// bytes.
    /// </summary>
    private string pathToImage;
    private byte[] bytes;

    // Use this for initialization
    void Start()
    {
        TwitterCombo.init(TwitterAPIKey, TwitterConsumerKey);
    }

    void CompletionHandler(string error, object result)
    {
        if (error != null)
            Debug.LogError(error);
    }

    public IEnumerator CaptureScreenshot()
    {
        // taking screenshot of entire screen
        Application.CaptureScreenshot("screenshot.png");

        yield return new WaitForSeconds(0.5f);

        // Saving path of screenshot
        pathToImage = Application.persistentDataPath + "/screenshot.png";

        bytes = File.ReadAllBytes(pathToImage);
    }

    /// <summary>
    /// POST ON FACEBOOK
    /// </summary>
    public void PostOnFacebook(string text, string link)
    {
        StartCoroutine(PostFacebookScreenshot(text, link));
    }

    // Post on Facebook
    IEnumerator PostFacebookScreenshot(string text, string link)
    {
        StartCoroutine(CaptureScreenshot());
        // Waiting one second, longer than the capture's half-second delay, lets the fields be set
        // before they are used.
        yield return new WaitForSeconds(1f);
        //Posting on Facebook
        Facebook.instance.postImage(bytes, text, CompletionHandler);
    }

    /// <summary>
    /// POST ON TWITTER
    /// </summary>
    public void PostOnTwitter(string text)
    {
        // If not logged in, only the login dialog is shown and nothing is posted.
        if (TwitterCombo.isLoggedIn())
            StartCoroutine(PostTwitterScreenshot(text));
        else
            TwitterCombo.showLoginDialog();
    }

    //Post on Twitter
    IEnumerator PostTwitterScreenshot(string text)
    {
        StartCoroutine(CaptureScreenshot());
        yield return new WaitForSeconds(1f);
        TwitterCombo.postStatusUpdate(text, pathToImage);
    }
}
