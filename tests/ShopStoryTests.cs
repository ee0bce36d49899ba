/*
 * Plays through the shop and story scenes as a player would. OpenShop and OpenStory build each
 * scene on an inactive object, fill the script's fields the way an inspector would, partly by
 * reflection on public fields, and activate it. Press and mouse steps then drive the buttons.
 * Results are read from the shown texts, item transforms and the PlayerPrefs written on exit. Exit
 * takes effect only after a delay, about two seconds for the shop and three for the story skip, so
 * tests run past it before checking the loaded scene and the saved values.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShopStoryTests
{
	public ShopStoryTests() => Host.Reset();

	// Shop slots in array order (0-2 and 12 consumables, 3-11 weapons); price 50 + 100 × slot.
	static readonly string[] Slots = { "item1", "item2", "item3", "gun1", "gun2", "gun3", "gun4", "gun5", "gun6", "gun7", "gun8", "gun9", "item4" };
	/// <summary>
	/// Parallel to Slots, filled by OpenShop.
	/// </summary>
	readonly Item[] items = new Item[13];
	GUIText money, description, price, message;

	// The shop scene: PreShopTheme, the shop with its items, buttons (Back, Next, Buy, Exit) and texts.
	void OpenShop()
	{
		new GameObject("PreShopTheme").AddComponent<PreShopTheme>();
		var go = new GameObject("PlayerInventoryItemsShop");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		var shop = go.AddComponent<PlayerInventoryItemsShop>();
		// Type.GetField(string) finds only public fields, so every name set this way must be a
		// public field of PlayerInventoryItemsShop.
		var field = (Func<string, System.Reflection.FieldInfo>)typeof(PlayerInventoryItemsShop).GetField;
		for (int i = 0; i < 13; i++)
		{
			var item = new GameObject(Slots[i]);
			// x and z are fixed per slot; only y changes, and Shown reads it to tell which item is
			// on display.
			item.transform.localPosition = new Vector3(i, 0, 5);
			items[i] = item.AddComponent<Item>();
			// Category 1 marks the consumables (slots 0–2 and 12), category 2 the weapons.
			items[i].category = i < 3 || i == 12 ? 1 : 2;
			items[i].price = 50 + 100 * i;
			items[i].named = Slots[i];
			items[i].description = "about " + Slots[i];
			// Each slot sets two fields: the GameObject under the slot name and its Item under the
			// slot name + "Item".
			field(Slots[i]).SetValue(shop, item);
			field(Slots[i] + "Item").SetValue(shop, items[i]);
		}
		var buttons = new[] { typeof(ButtonShopBack), typeof(ButtonShopNext), typeof(ButtonShopBuy), typeof(ButtonShopBuy) };
		var names = new[] { "bBack", "bNext", "bBuy", "bExit" };
		for (int i = 0; i < 4; i++)
		{
			var b = new GameObject(names[i]);
			// A GUITexture's transform x is a screen fraction, so 0.2 × 480 = 96 px per button.
			// This is the 96 in Press; Buy at 0.4 is hit at 202.
			b.transform.position = new Vector3(0.2f * i, 0, 0);
			b.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 40, 40);
			field(names[i]).SetValue(shop, b.AddComponent(buttons[i]));
		}
		GUIText Text(string name) { var t = new GameObject(name).AddComponent<GUIText>(); field(name).SetValue(shop, t); return t; }
		money = Text("playerMoneyText"); description = Text("itemDescription"); price = Text("itemPrice"); message = Text("inventoryEquipUseErrorText");
		go.SetActive(true);
		Host.Step();
	}

	const int Back = 0, Next = 1, Buy = 2, Exit = 3;
	// Down, up, and the frame the shop redraws its texts.
	static void Press(int button, int times = 1)
	{
		var at = new Vector2(96 * button + 10, 10);
		for (int i = 0; i < times; i++) { Host.SetMouse(at, true); Host.Step(); Host.SetMouse(at, false); Host.Step(); Host.Step(); }
	}
	/// <summary>
	/// The shown item sits at local y −70, and hidden ones at 1001.
	/// </summary>
	int Shown() => Array.FindIndex(items, i => i.transform.localPosition.y == -70);
	/// <summary>
	/// −1 marks a key that was never saved.
	/// </summary>
	static int Saved(string key) => PlayerPrefs.GetInt(key, -1);

	[Fact]
	public void ShopShowsTheFirstItemBuysAConsumableAndSavesOnExitToScene8()
	{
		PlayerPrefs.SetInt("playerMoney", 2000);
		OpenShop();
		Assert.Equal(12, items.Count(i => i.transform.localPosition.y == 1001));
		Assert.Equal(new Vector3(0, -70, 5), items[0].transform.localPosition);
		// item1 costs 50 + 100 × 0 = 50.
		Assert.Equal(("about item1", "$50", "$2000"), (description.text, price.text, money.text));

		Press(Buy);
		// Bought from the default quantity of 1, it now holds 2; 2000 − 50 = 1950.
		Assert.Equal(("item1 bought.", "$1950", 2), (message.text, money.text, items[0].quantity));
		// Back from slot 0 wraps to item4 (slot 12, 1250), so after the second purchase 1950 −
		// 1250 = 700.
		Press(Back);
		Press(Buy);
		Press(Exit);
		Host.Run(1.9f);
		// At 1.9 s neither the scene change nor the save has happened.
		Assert.Equal((0, 2000), (Application.loadedLevel, Saved("playerMoney")));
		Host.Run(0.2f);
		Assert.Equal(8, Application.loadedLevel);
		Assert.Equal(700, Saved("playerMoney"));
		// New-game defaults: slots 0, 1 (1 each), 3 (owned weapon) and 12 (2, one more bought) unlocked.
		var qt = Enumerable.Range(0, 13).Select(i => Saved("itemsQt" + i));
		var uk = Enumerable.Range(0, 13).Select(i => Saved("itemsUk" + i));
		Assert.Equal(new[] { 2, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 3 }, qt);
		Assert.Equal(new[] { 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1 }, uk);
		Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(0, Saved("playerWeaponsAmmoCount" + i)));
		Assert.NotNull(GameObject.Find("bgmShop"));
	}

	[Fact]
	public void NextAndBackWalkTheShopOrderAndShowEachSlotsPrice()
	{
		PlayerPrefs.SetInt("playerMoney", 1000);
		OpenShop();
		Press(Buy);
		var walked = new int[13];
		// The purchase message is cleared by the first Next.
		for (int i = 0; i < 13; i++) { Press(Next); walked[i] = Shown(); if (i == 0) Assert.Equal("", message.text); }
		Assert.Equal(new[] { 1, 2, 3, 5, 11, 7, 10, 8, 9, 4, 6, 12, 0 }, walked);
		for (int i = 0; i < 13; i++) { Press(Back); walked[i] = Shown(); }
		Assert.Equal(new[] { 12, 6, 4, 9, 8, 10, 7, 11, 5, 3, 2, 1, 0 }, walked);
		Assert.Equal(1, items.Count(i => i.transform.localPosition.y == -70));
		Press(Back);
		// item4 is 50 + 100 × 12 = 1250.
		Assert.Equal(("about item4", "$1250"), (description.text, price.text));
		Press(Back, 2);
		// Two more Backs reach slot 4, gun2 (450, already owned), whose ammo costs a tenth of
		// that, 45.
		Assert.Equal(("about gun2", "Ammo $45 / $450"), (description.text, price.text));
	}

	[Fact]
	public void WeaponsUnlockAtFullPriceThenSellAmmoAndTooLittleMoneyChangesNothing()
	{
		PlayerPrefs.SetInt("playerMoney", 650);
		OpenShop();
		Press(Next, 3);
		// Next × 3 walks slots 1, 2, 3; 650 − 35 = 615.
		Press(Buy); // gun1, owned: ammo for a tenth of 350 into counter 0
		Assert.Equal(("ammo for gun1 bought.", "$615"), (message.text, money.text));
		Press(Next);
		// 615 − 550 = 65.
		Press(Buy); // gun3, not owned: unlocked for 550
		Assert.Equal(("gun3 bought.", "$65"), (message.text, money.text));
		// 65 − 55 = 10.
		Press(Buy); // now ammo: 55 into counter 1
		Assert.Equal(("ammo for gun3 bought.", "$10"), (message.text, money.text));
		Press(Buy);
		Assert.Equal(("no enough money to buy gun3 ammo.", "$10"), (message.text, money.text));
		// Next from slot 5 is slot 11, gun9 at 1150.
		Press(Next);
		Press(Buy);
		Assert.Equal(("no enough money to buy the gun9", "$10"), (message.text, money.text));
		// Back × 3 from slot 11 goes 5, 3, 2, reaching item3 at 250.
		Press(Back, 3);
		Press(Buy);
		Assert.Equal(("no enough money to buy the item3", "$10", 0), (message.text, money.text, items[2].quantity));
		Press(Exit);
		Host.Run(2.1f);
		// Each ammo purchase adds 100 to its counter; no gun7 ammo was bought, so counter 7 stays
		// 0.
		Assert.Equal((10, 100, 100, 0), (Saved("playerMoney"), Saved("playerWeaponsAmmoCount0"), Saved("playerWeaponsAmmoCount1"), Saved("playerWeaponsAmmoCount7")));
		Assert.Equal((1, 0, 0), (Saved("itemsUk5"), Saved("itemsUk11"), Saved("itemsUk2")));
	}

	[Fact]
	public void SavedItemsLoadBackAndTheMoneyCheatIsNeverSaved()
	{
		PlayerPrefs.SetInt("playerMoney", 700);
		PlayerPrefs.SetInt("playerWeaponsAmmoCount1", 7);
		PlayerPrefs.SetInt("itemsQt0", 5);
		PlayerPrefs.SetInt("itemsUk0", 1);
		PlayerPrefs.SetInt("itemsUk5", 1);
		PlayerPrefs.SetInt("iwhantmoney", 1);
		OpenShop();
		// With the cheat pref set, 30000000 is shown instead of the saved 700.
		Assert.Equal("$30000000", money.text);
		Assert.Equal((2, 1), (Saved("itemsQt12"), Saved("itemsUk12"))); // slot 12 absent from the save
		// Next × 4 lands on slot 5, gun3, already unlocked by itemsUk5, so Buy sells ammo.
		Press(Next, 4);
		Press(Buy);
		Assert.Equal("ammo for gun3 bought.", message.text);
		Press(Exit);
		Host.Run(2.1f);
		// The saved money is still 700, and the ammo counter is 7 + 100 = 107.
		Assert.Equal((700, 107), (Saved("playerMoney"), Saved("playerWeaponsAmmoCount1")));
		// Loading a save skips the new-game defaults: slot 1 stays at 0 and slot 3 stays locked.
		Assert.Equal((5, 0, 0, 2), (Saved("itemsQt0"), Saved("itemsQt1"), Saved("itemsUk3"), Saved("itemsQt12")));
	}

	// The story scene: StartSkrollin (its inspector text and scroll settings), the manager and its skip button.
	StartSkrollin OpenStory(int? level)
	{
		// A null level leaves Level Index unset.
		if (level.HasValue) PlayerPrefs.SetInt("Level Index", level.Value);
		var text = new GameObject("StartSkrollin");
		text.SetActive(false);
		var scroll = text.AddComponent<StartSkrollin>();
		// The inspector text is always day 1; the manager swaps in the day that Level Index
		// selects.
		scroll.textAssetToDisplay = (TextAsset)Resources.Load("storyboard/day1");
		scroll.gSkin = new GUISkin();
		(scroll.scrollMargin, scroll.marginSpringiness, scroll.coastSpeed, scroll.touchSpeed, scroll.maxScrollSize) = (20, 1, 1, 1, 400);
		text.SetActive(true);
		var go = new GameObject("StoryBoardManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		var story = go.AddComponent<StoryBoardManager>();
		story.startSkrollinInstance = scroll;
		story.menuAccept = new AudioClip();
		var skip = new GameObject("bSkip");
		skip.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 40, 40);
		story.bSkip = skip.AddComponent<ButtonShopBuy>();
		go.SetActive(true);
		Host.Step();
		return scroll;
	}

	static string Day(int n) => ((TextAsset)Resources.Load("storyboard/day" + n)).text;
	/// <summary>
	/// Reads the private windowText field by reflection.
	/// </summary>
	static string WindowText(StartSkrollin s) => (string)typeof(StartSkrollin).GetField("windowText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s);

	[Fact]
	public void StoryShowsTheDaysTextScrollsAndSkipLoadsScene2After3Seconds()
	{
		Object.DontDestroyOnLoad(new GameObject("bgmShop"));
		Object.DontDestroyOnLoad(new GameObject("bgmMainMenu"));
		var scroll = OpenStory(5);
		Assert.Equal(Day(5), WindowText(scroll));
		Assert.True(GameObject.Find("bgmStoryBoardTheme(Clone)").audio.isPlaying);
		// Opening the story removes both kept music objects and starts its own theme.
		Assert.Null(GameObject.Find("bgmShop"));
		Assert.Null(GameObject.Find("bgmMainMenu"));
		Host.Run(1);
		var at1 = scroll.scrollVector;
		Host.Run(1);
		// The text scrolls by itself, with scrollVector going further negative over time.
		Assert.True(at1 < 0 && scroll.scrollVector < at1);

		// (10, 10) is inside the skip button's 40×40 inset at the origin; the click plays
		// menuAccept.
		Host.SetMouse(new Vector2(10, 10), true);
		Host.Step();
		Host.SetMouse(new Vector2(10, 10), false);
		Host.Step();
		var audio = GameObject.Find("StoryBoardManager").audio;
		Assert.True(audio.isPlaying && audio.clip == GameObject.Find("StoryBoardManager").GetComponent<StoryBoardManager>().menuAccept);
		Host.Run(2.9f);
		// The scene loads between 2.9 and 3.1 s after the click.
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void StoryStartsAtDay1ShowsDay47AboveDay46AndSkipsToScene5AfterDay47()
	{
		PlayerPrefs.SetInt("muteMusic", 1);
		var scroll = OpenStory(null);
		// With no level saved, the story writes Level Index 1 and shows day 1. Muted, it makes no
		// theme.
		Assert.Equal((1, Day(1)), (PlayerPrefs.GetInt("Level Index"), WindowText(scroll)));
		Assert.Null(GameObject.Find("bgmStoryBoardTheme(Clone)"));

		// Reset clears the scene and prefs between the three openings.
		Host.Reset();
		// Level 50 still gets day 47's text.
		Assert.Equal(Day(47), WindowText(OpenStory(50)));
		Host.Reset();
		OpenStory(47);
		// The mouse is held down through the run, so the skip fires. After day 47 it leads to
		// scene 5 instead of 2.
		Host.SetMouse(new Vector2(10, 10), true);
		Host.Run(3.2f);
		Assert.Equal(5, Application.loadedLevel);
	}
}
