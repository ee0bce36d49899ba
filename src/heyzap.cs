/*
 * Draws a textured button that calls HeyzapLib.checkin when pressed. It keeps the same analytics
 * coroutine, scene lookups and purchase callbacks as the deposit button, and PurchaseCompleted
 * credits 25000 money. GoogleAnalytics stores its request through WaitForDownload so GetProgress
 * can report it. Unlike the deposit button, OnEnable starts nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[global::System.Serializable]
public class heyzap : MonoBehaviour
{
	public GUISkin guiSkin;

	private WebController webController;

	private MoneyExpManager zzMoneyExpManager;

	private StoreController storeController;

	private Store store;

	private UnityScript.Lang.Array purchasableTables;

	private bool retrievedOnlineItems;

	private bool MessageBox;

	private bool sentPurchuse;

	public Texture heyZapTexture;

	public WWW lastWWWused;

	private string googleUrl;

	public virtual IEnumerator GoogleAnalytics(string category, string eventName)
	{
		// When the device reports no network, nothing is sent or logged.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			googleUrl = GoogleAnalyticsHelper.Instance.LogEvent(eventName, string.Empty, string.Empty, SystemInfo.deviceModel.ToString(), 0);
			WWW download = new WWW(googleUrl);
			yield return StartCoroutine(WaitForDownload(download));
			Debug.Log(download.text);
		}
	}

	public virtual void OnEnable()
	{
	}

	public virtual IEnumerator WaitForDownload(WWW download)
	{
		lastWWWused = download;
		yield return download;
	}

	public virtual float GetProgress()
	{
		// Returns 0 until a download has started, then the request's progress from 0 to 1.
		return (lastWWWused == null) ? 0 : lastWWWused.progress;
	}

	public virtual void Awake()
	{
		// Object names must match the scene; if one is missing, GetComponent is called on null and
		// fails.
		webController = GameObject.Find("WebController").GetComponent(typeof(WebController)) as WebController;
		zzMoneyExpManager = GameObject.Find("zMoneyExpManager").GetComponent(typeof(MoneyExpManager)) as MoneyExpManager;
		sentPurchuse = false;
	}

	public virtual void Start()
	{
		store = GameObject.Find("Store").GetComponent(typeof(Store)) as Store;
	}

	public virtual void OnGUI()
	{
		// The rect is a fixed 100x70 at y=90 and is not scaled to the screen.
		if (GUI.Button(new Rect(0f, 90f, 100f, 70f), heyZapTexture, guiSkin.box))
		{
			HeyzapLib.checkin();
		}
	}

	public virtual void PurchaseCompleted(string productId)
	{
		Debug.Log("PURCHASED : : : " + productId);
		MessageBox = true;
		zzMoneyExpManager.AddMoney(25000);
	}

	public virtual void PurchaseCancelled()
	{
	}

	public virtual void RestoredPurchases()
	{
	}

	public virtual void Error(string error)
	{
		Debug.Log("ERROR : : : " + error);
	}
}
