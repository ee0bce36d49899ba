/*
 * Checks the in-app store, the Heyzap button and the analytics scripts by building the main menu's
 * objects by hand and running frames through Host. Each test starts from a reset Host and from
 * fake bindings (StoreKitBinding, StoreKitManager, EtceteraAndroid, HeyzapLib) whose recorded call
 * lists the assertions read. Menu creates the named scene objects, TheStore finds the Store
 * component on the Store object, and Click turns a GUI point into a press frame and a release
 * frame. Collect points ANALYTICS_URL at a local HttpListener, captures one analytics request,
 * answers it with a chosen text and waits until that text is logged.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class StoreAnalyticsTests
{
	public StoreAnalyticsTests()
	{
		// xUnit builds a new instance for every fact, so this reset runs before each test and each
		// one starts with empty logs and empty recorded call lists.
		Host.Reset();
		// Payments start disallowed and no saved transactions exist, so the iTunes tests must opt
		// in through PaymentsAllowedByTest and SavedTransactionsForTest.
		StoreKitManager.Reset(); StoreKitBinding.PaymentsAllowedByTest = false; StoreKitBinding.SavedTransactionsForTest.Clear();
		StoreKitBinding.Requests.Clear(); EtceteraAndroid.Calls.Clear(); HeyzapLib.Calls.Clear();
	}

	// The main menu's objects as its scene holds them; the store object carries the given script.
	static depositButton Menu(Type store = null)
	{
		// The names matter because the tests later look up zMoneyExpManager, b8Deposit and Store
		// with GameObject.Find.
		new GameObject("WebController").AddComponent<WebController>();
		new GameObject("zMoneyExpManager").AddComponent<MoneyExpManager>();
		var deposit = new GameObject("b8Deposit").AddComponent<depositButton>();
		deposit.guiSkin = new GUISkin();
		// AddComponent(Type) lets a test put ITunesStore here instead; with the default
		// StoreController, the first test expects an AndroidStore on the object after one frame.
		new GameObject("Store").AddComponent(store ?? typeof(StoreController));
		return deposit;
	}

	/// <summary>
	/// Finds the Store component the Store object carries, whether it was added by StoreController
	/// on its first frame or put there directly by Menu.
	/// </summary>
	static Store TheStore => GameObject.Find("Store").GetComponent<Store>();

	// A tap at GUI coordinates (y down from the top).
	static void Click(float x, float y)
	{
		// Unity's mouse position counts y up from the bottom, so y is flipped against
		// Screen.height; for example, with a screen height of 480, Click(60, 35) puts the mouse at
		// (60, 445).
		Host.SetMouse(new Vector2(x, Screen.height - y), true); Host.Step();
		Host.SetMouse(new Vector2(x, Screen.height - y), false); Host.Step();
	}

	// Runs start with ANALYTICS_URL at a listener on 127.0.0.1; returns the query that reached it (null if none
	// came within the seconds) after answering it and running frames until the answer is logged.
	static NameValueCollection Collect(Action start, string answer = "collected", double seconds = 10)
	{
		// Binding to port 0 lets the OS choose a free port, and the probe is stopped at once so
		// the HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start(); int port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		// The old value is kept so the finally block can restore it even if start or an assertion
		// throws.
		var old = Environment.GetEnvironmentVariable("ANALYTICS_URL");
		Environment.SetEnvironmentVariable("ANALYTICS_URL", $"http://127.0.0.1:{port}/collect");
		try
		{
			// The wait for a request begins before start runs, so a request sent during start is
			// not missed.
			var request = listener.GetContextAsync();
			start();
			var deadline = DateTime.UtcNow.AddSeconds(seconds);
			while (!request.Wait(20) && DateTime.UtcNow < deadline) Host.Step();
			// A request that does not arrive in time yields null, which the offline test expects.
			if (!request.IsCompleted) return null;
			var response = request.Result.Response;
			response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
			response.Close();
			// Runs up to ten more seconds of frames until the answer shows in Host.Log, so the
			// caller's assertions see the effects of the answer.
			for (deadline = DateTime.UtcNow.AddSeconds(10); !Host.Log.Contains(answer) && DateTime.UtcNow < deadline;)
			{ Host.Step(); System.Threading.Thread.Sleep(10); }
			return request.Result.Request.QueryString;
		}
		finally
		{
			Environment.SetEnvironmentVariable("ANALYTICS_URL", old);
			listener.Close();
		}
	}

	[Fact]
	public void StoreControllerAddsAnAndroidStoreWhosePurchasePaysThroughTheDepositButton()
	{
		// Starting at 1000 makes the expected 26000 show that one coins purchase adds 25000.
		PlayerPrefs.SetInt("playerMoney", 1000);
		Menu();
		Host.Step();
		Assert.IsType<AndroidStore>(TheStore);
		Assert.False(GameObject.Find("Store").GetComponent<StoreController>().HasStore());
		TheStore.CompletePurchase("coins");
		Assert.Equal(26000, GameObject.Find("zMoneyExpManager").GetComponent<MoneyExpManager>().GetPlayerMoney());
		Assert.Equal(26000, PlayerPrefs.GetInt("playerMoney"));
		// While the purchase message box is open, a click on the Quit button's spot does nothing;
		// after OK closes the box, the same click requests quit, which shows that the purchase
		// opened the box.
		Click(60, 35); // the message box covers the Quit button
		Assert.False(Host.QuitRequested);
		Click(140, 260); // its OK button
		Click(60, 35);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void CancelRestoreAndErrorReachTheDepositButtonAndSetDelegateRedirectsPurchases()
	{
		Application.internetReachability = NetworkReachability.NotReachable; // the menu's analytics stay out of the log
		Menu();
		Host.Step();
		TheStore.CancelPurchase();
		TheStore.Restore();
		TheStore.Error("declined");
		// CancelPurchase, Restore and Error each add two lines, six in all, and they are checked
		// in that order.
		Assert.Equal(new[] { "Cancelled!", "Cancelled!", "Restored Purchases", "Restoring...", "Error:declined", "ERROR : : : declined" },
			Host.Log.TakeLast(6));
		Assert.Equal(0, PlayerPrefs.GetInt("playerMoney"));

		// Deactivating the first button means a box at the Quit spot can only come from the button
		// that SetDelegate installs.
		GameObject.Find("b8Deposit").SetActive(false);
		var other = new GameObject("b8Other").AddComponent<depositButton>();
		other.guiSkin = new GUISkin();
		TheStore.SetDelegate(other);
		TheStore.CompletePurchase("coins");
		Click(60, 35); // the box is open on the other button
		Assert.False(Host.QuitRequested);
		// There is no starting money, so 25000 shows that the redirected purchase still pays.
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));
	}

	[Fact]
	public void ITunesStoreIsUnpaidUntilTheStoreReportsAPurchaseAndDeafOnceUnloaded()
	{
		Application.internetReachability = NetworkReachability.NotReachable; // the menu's analytics stay out of the log
		Menu(typeof(ITunesStore));
		Host.Step();
		// With payments disallowed, the attempt logs an error and sends no StoreKit request.
		TheStore.AttemptPurchase("coins");
		Assert.Contains("ERROR : : : Unable To Make Purchases!", Host.Log);
		Assert.Empty(StoreKitBinding.Requests);
		StoreKitManager.RaisePurchaseCancelled("user");
		Assert.Equal("ERROR : : : CANCELLED: user", Host.Log.Last());
		// A success raised straight from StoreKitManager pays even though no purchase was
		// attempted.
		StoreKitManager.RaisePurchaseSuccessful("coins", "receipt", 1);
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));

		StoreKitBinding.PaymentsAllowedByTest = true;
		TheStore.AttemptPurchase("coins");
		// Once payments are allowed, the attempt asks for product data and then for the purchase
		// with quantity 1, and money stays at 25000 until the store reports success.
		Assert.Equal(new[] { "requestProductData coins", "purchaseProduct coins 1" }, StoreKitBinding.Requests);
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));

		// Once the menu is unloaded, a purchase reaches neither the removed store nor its depositButton.
		Application.LoadLevel(2);
		Host.Step();
		int lines = Host.Log.Count;
		StoreKitManager.RaisePurchaseSuccessful("coins", "receipt", 1);
		// An unchanged log count shows that no handler responded to the success event.
		Assert.Equal(lines, Host.Log.Count);
	}

	[Fact]
	public void ITunesRestoreCompletesSavedTransactionsASecondApartThenEndsInRestoredPurchases()
	{
		Application.internetReachability = NetworkReachability.NotReachable; // the menu's analytics stay out of the log
		Menu(typeof(ITunesStore));
		Host.Step();
		// With no saved transactions, restore goes straight to Restoring... and pays nothing.
		TheStore.Restore();
		Assert.Equal(new[] { "Super Restore...", "Restoring..." }, Host.Log.TakeLast(2));
		Assert.Equal(0, PlayerPrefs.GetInt("playerMoney"));

		StoreKitBinding.SavedTransactionsForTest.Add(new StoreKitTransaction { productIdentifier = "old" });
		// The one saved transaction pays 25000 at once, but the closing Restoring... line only
		// appears after about a second of frames.
		TheStore.Restore();
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));
		Assert.NotEqual("Restoring...", Host.Log.Last());
		Host.Run(1.1f);
		Assert.Equal(new[] { "Super Restore...", "Restoring..." }, Host.Log.TakeLast(2));
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));
	}

	[Fact]
	public void HeyzapButtonChecksInAndItsPurchaseAddsMoney()
	{
		Menu();
		var hz = new GameObject("heyzap").AddComponent<heyzap>();
		hz.guiSkin = new GUISkin();
		// These two near misses and the hit at (95, 155) bound the button's area on both sides.
		Click(50, 165); // just below the button
		Click(105, 125); // just beside it
		Assert.Empty(HeyzapLib.Calls);
		Click(95, 155);
		Assert.Equal(new[] { "checkin" }, HeyzapLib.Calls);
		hz.PurchaseCompleted("coins");
		Assert.Equal(25000, PlayerPrefs.GetInt("playerMoney"));
	}

	[Fact]
	public void LoginGASendsItsEventLogsTheAnswerAndAsksForSpeechAndAReview()
	{
		var go = new GameObject("loginGA");
		// The object stays inactive until Collect activates it, so loginGA starts only after the
		// listener is ready.
		go.SetActive(false);
		var ga = go.AddComponent<loginGA>();
		Assert.Equal(0, ga.GetProgress());
		var query = Collect(() => go.SetActive(true), "answer-1");
		Assert.Equal("UA-XXXXXXXX-X", query["utmac"]);
		Assert.Contains("Android-LoginArea", query["utme"]);
		Assert.Contains("answer-1", Host.Log);
		Assert.Equal(1, ga.GetProgress());
		// After the answer arrives, the script is expected to have started text-to-speech and
		// asked for a review with exactly these arguments.
		Assert.Equal(new[] { "initTTS", "askForReview 3 0 24 Please Rate Dead Strike Free! | It will make me very very happy if you do? | False" },
			EtceteraAndroid.Calls);
	}

	[Fact]
	public void PlayingAndMainMenuSendTheirEventsAndNothingIsSentOffline()
	{
		// Each Collect call uses its own port and listener, so the two events are captured
		// separately.
		Assert.Contains("Android-Playing", Collect(() => new GameObject("ga").AddComponent<loginGAPlaying>())["utme"]);
		Assert.Contains("Android-MainMenu", Collect(() => Menu(), "main menu")["utme"]);

		Application.internetReachability = NetworkReachability.NotReachable;
		loginGA login = null;
		// Offline, nothing reaches the listener within half a second, and loginGA stays at
		// progress 0.
		Assert.Null(Collect(() => login = new GameObject("offline").AddComponent<loginGA>(), seconds: 0.5));
		Assert.Equal(0, login.GetProgress());
		// Across the two online runs and the offline one, exactly two EtceteraAndroid calls must
		// be recorded.
		Assert.Equal(2, EtceteraAndroid.Calls.Count);
	}
}
