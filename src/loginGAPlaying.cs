/*
 * Logs a navigation analytics event for the playing state on load, keeping the last web request so
 * its progress can be polled.
 */
using UnityEngine;
using System.Collections;

public class loginGAPlaying : MonoBehaviour {
public WWW lastWWWused;
private string googleUrl;
public loginGAPlaying(){
}
public void Awake () {
	StartCoroutine(GoogleAnalytics("Navigation", "Android-Playing"));
}

public IEnumerator GoogleAnalytics(string category, string eventName) {
    // Without network access nothing is sent and lastWWWused stays null.
    if (Application.internetReachability != NetworkReachability.NotReachable) {
		googleUrl = GoogleAnalyticsHelper.Instance.LogEvent(eventName, string.Empty, string.Empty, SystemInfo.deviceModel.ToString(), 0);
        WWW download = new WWW(googleUrl);
        // Waits for the request to finish before logging its response text.
        yield return StartCoroutine(WaitForDownload(download));
        Debug.Log(download.text);
    }	
}

public IEnumerator WaitForDownload(WWW download) {
    lastWWWused = download;
    yield return download;
}
	
public float GetProgress(){
 	// Gives the progress of the last request, or 0 if none has been sent.
 	return (lastWWWused == null) ? 0 : lastWWWused.progress;
}
}
