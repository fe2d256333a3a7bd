/*
 * On Android, starts a push helper through a static Java class twenty seconds after Start, passing
 * this GameObject's name and the app key, and reports the activity stopped on destroy;
 * onFinishBind only logs the user ID it receives.
 */
using UnityEngine;

public class PushBaidu : MonoBehaviour
{
    private AndroidJavaClass ac = null;
    private string javaClassName = "com.norbeto.baidupush.PushHelper";
    private string appKey = "YOUR_BAIDU_PUSH_API_KEY";

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android) {
            Invoke("startPushServer", 20);
        }
    }

    void startPushServer()
    {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        // Creates the Java class once and keeps it, so OnDestroy can reuse the same handle.
        if (ac == null) {
            ac = new AndroidJavaClass(javaClassName);
        }
        ac.CallStatic ("init", this.name, this.appKey);
        ac.CallStatic ("starWork");
        ac.CallStatic ("activityStarted");
    }

    void onFinishBind (string userid)
    {
        Debug.Log ("baidu push userid=========" + userid);
    }

    void OnDestroy()
    {
        // ac stays null if the object is destroyed before the delayed start ran, so the stop call
        // is skipped.
        if (Application.platform == RuntimePlatform.Android && ac != null) {
            ac.CallStatic ("activityStoped");
        }
    }
}
