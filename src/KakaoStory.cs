/*
 * Hides itself for guest logins. On click it captures the screen to a PNG file and posts it to
 * KakaoStory, showing a message on success.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class KakaoStory : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(!GameUsers.Instance().GuestLogin);
    }

    void OnClick()
    {
        StartCoroutine("PrintScreen");
        // The collider is turned off to stop repeated posts; nothing here turns it back on.
        gameObject.collider.enabled = false;
    }

    IEnumerator PrintScreen()
    {
        // ReadPixels must run after the frame is rendered.
        yield return new WaitForEndOfFrame();

        // The file-time suffix gives each capture a distinct name.
        string imagePath = string.Format("{0}/screenshot_{1}.png", Application.persistentDataPath, System.DateTime.Now.ToFileTime().ToString());

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
        tex.Apply();

        byte[] imageData = tex.EncodeToPNG();
        DestroyImmediate(tex);
        File.WriteAllBytes(imagePath, imageData);

        KakaoNativeExtension.Instance.PostToKakaoStory(
            string.Empty,
            imagePath,
            string.Empty,
            onPostToKakaoStoryComplete,
            onPostToKakaoStoryError);
    }

    void onPostToKakaoStoryComplete()
    {
        SingletonEx<NoticeManager>.Instance.ShowAlert (SingletonCShap<MessageData>.Instance.GetMessage (90030), null);
    }

    void onPostToKakaoStoryError(string status, string message)
    {
    }
}
