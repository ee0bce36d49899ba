/*
 * Sends a navigation analytics event on load and triggers a rating prompt, keeping the last web
 * request so its progress can be polled.
 */
using UnityEngine;
using System.Collections;

public class loginGA : MonoBehaviour {
public WWW lastWWWused;
private string googleUrl;
public loginGA(){

}
public void Awake () {
	GoogleAnalyticsHelper.Instance.Settings("UA-XXXXXXXX-X", "127.0.0.1");  

	StartCoroutine(GoogleAnalytics("Navigation", "Android-LoginArea"));
	EtceteraAndroid.initTTS();
	EtceteraAndroid.askForReview(3, 0, 24, "Please Rate Dead Strike Free!", "It will make me very very happy if you do?", false);
}
public IEnumerator GoogleAnalytics(string category, string eventName) {
    // With no network the coroutine ends without sending anything.
    if (Application.internetReachability != NetworkReachability.NotReachable) {
		googleUrl = GoogleAnalyticsHelper.Instance.LogEvent(eventName, string.Empty, string.Empty, SystemInfo.deviceModel.ToString(), 0);
        WWW download = new WWW(googleUrl);
        yield return StartCoroutine(WaitForDownload(download));
        Debug.Log(download.text);
    }
}

public IEnumerator WaitForDownload(WWW download) {
    // Storing the request before waiting lets GetProgress report on it while it downloads.
    lastWWWused = download;
    yield return download;
}
	
public float GetProgress(){
 	return (lastWWWused == null) ? 0 : lastWWWused.progress;
}
}
