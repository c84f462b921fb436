using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class ShareAndRate : MonoBehaviour {

    private GameManager gManager;

    string subject = "BASKETBALL 3D SHOOTING CONTEST";
    string id = "com.elvofen.basket3d.android";
    string body = "https://play.google.com/store/apps/details?id=";

	// Use this for initialization
	void Start () {
        gManager = GameManager.instance;
        body += id;
	}

    public void OnTextSharingClick()
    {
        StartCoroutine(ShareText());
    }

    IEnumerator ShareText() 
    {
        yield return new WaitForEndOfFrame();

        // ===== true native sharing =====
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        // ===== application chooser on every share =====
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("SHARE_BUTTON");
    }

    public void RateUs()
    {

#if UNITY_ANDROID
        Application.OpenURL("market://details?id=" + id);
#endif

        if (gManager.GetFirebase() != null)
            gManager.GetFirebase().LogFirebaseEvent("RATE_BUTTON");
    }
}
