// Stand-ins for the device plug-in EtceteraAndroid and the ads/social service HeyzapLib: each call is
// logged and recorded in a public list, so a caller can see what was asked. Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	public static readonly List<string> Calls = new List<string>();
	static void Record(string call) { Calls.Add(call); Debug.Log("EtceteraAndroid." + call); }

	public static void initTTS() => Record("initTTS");
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) =>
		Record($"askForReview {launchesUntilPrompt} {hoursUntilFirstPrompt} {hoursBetweenPrompts} {title} | {message} | {isAmazonAppStore}");
}

public static class HeyzapLib
{
	public static readonly List<string> Calls = new List<string>();
	static void Record(string call) { Calls.Add(call); Debug.Log("HeyzapLib." + call); }

	public static void load(string appId) => Record("load " + appId);
	public static void enableAds() => Record("enableAds");
	public static void showAd() => Record("showAd");
	public static void checkin() => Record("checkin");
	public static void submitScore(string score, string displayScore, string levelId) => Record($"submitScore {score} | {displayScore} | {levelId}");
}
