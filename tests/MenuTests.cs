/*
 * Exercises the menu scripts by building their objects by hand, filling the fields an inspector
 * would, and stepping frames through Host with simulated mouse, keyboard, named buttons and screen
 * sizes. Results are read back from PlayerPrefs, GUIText labels, GUITexture insets and GUIQuadObj
 * fields. Host.Reset in the constructor gives each test fresh prefs and scene state. The input
 * helpers share one pattern: set the input, step, undo it, step again.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	public MenuTests() => Host.Reset();

	// A script set up as the inspector would before it wakes: added to an inactive object, then activated.
	static T Wake<T>(GameObject go, System.Action<T> set) where T : Component
	{
		// Without this, Unity-style activation would wake the component inside AddComponent,
		// before set has filled its fields; with the object inactive, waking waits for
		// SetActive(true).
		go.SetActive(false);
		var c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	static GUIText Text() => new GameObject("text").AddComponent<GUIText>();

	/// <summary>
	/// Each button is a 40×40 GUITexture inset at (x, 0). A click at x + 5, y 5 lands inside it,
	/// and the x values used below (0, 50, 100, 300, 400) keep the buttons from overlapping.
	/// </summary>
	static T Button<T>(float x) where T : ButtonStates
	{
		var b = new GameObject("button").AddComponent<T>();
		b.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(x, 0, 40, 40);
		return b;
	}

	/// <summary>
	/// The press and the release each get their own frame, so scripts see the button go down and
	/// then come up.
	/// </summary>
	static void Click(float x, float y)
	{
		Host.SetMouse(new Vector2(x, y), true); Host.Step();
		Host.SetMouse(new Vector2(x, y), false); Host.Step();
	}

	/// <summary>
	/// The mouse stays up here. Its position only chooses which text box takes the typed text, and
	/// the text is delivered on the one step.
	/// </summary>
	static void TypeAt(float x, float y, string text)
	{
		Host.SetMouse(new Vector2(x, y), false);
		Host.Type(text);
		Host.Step();
	}

	/// <summary>
	/// The same down-frame, up-frame pattern as Click, for a named input button.
	/// </summary>
	static void Release(string button)
	{
		Host.SetButton(button, true); Host.Step();
		Host.SetButton(button, false); Host.Step();
	}

	[Fact]
	public void AudioVolumeStartsTheAmbientAndTheMuteButtonTogglesIt()
	{
		var path = "prefabs/sounds/bgm/mainTheme";
		Wake<AudioVolume>(new GameObject("audio"), a => a.audioSource = path);
		var first = GameObject.Find("mainTheme(Clone)");
		Assert.True(first.audio.isPlaying);
		Release("Mute");
		// The == here is UnityEngine.Object's, which reports a destroyed object as null.
		// Assert.Null would test the plain reference, which first still holds.
		Assert.True(first == null);
		Assert.Equal(1, PlayerPrefs.GetInt("muteMusic"));
		Release("Mute");
		var second = GameObject.Find("mainTheme(Clone)");
		// Unmuting makes a fresh theme object rather than bringing back the destroyed one.
		Assert.True(second != null && second != first);
		Assert.Equal(0, PlayerPrefs.GetInt("muteMusic"));
		// The third press mutes again, so muteMusic is 1 when the second AudioVolume wakes.
		Release("Mute");
		// Muted, a new AudioVolume makes none.
		Wake<AudioVolume>(new GameObject("audio2"), a => a.audioSource = path);
		Host.Step();
		Assert.Null(GameObject.Find("mainTheme(Clone)"));
	}

	[Fact]
	public void PreShopThemeSwapsTheMainThemeForOneKeptShopThemeAndNoneWhenMuted()
	{
		new GameObject("bgmMainMenu");
		new GameObject("shop").AddComponent<PreShopTheme>();
		Host.Step();
		Assert.Null(GameObject.Find("bgmMainMenu"));
		var shop = GameObject.Find("bgmShop");
		Assert.True(shop.audio.isPlaying);
		// The shop theme outlives a level load, as the same instance.
		Application.LoadLevel(6);
		Host.Step();
		Assert.Same(shop, GameObject.Find("bgmShop"));
		// A second PreShopTheme arrives while bgmShop exists. Once the kept copy is destroyed,
		// nothing is left, so the newcomer made no copy of its own.
		new GameObject("shop").AddComponent<PreShopTheme>();
		Object.Destroy(shop);
		Host.Step();
		Assert.Null(GameObject.Find("bgmShop"));

		PlayerPrefs.SetInt("muteMusic", 1);
		new GameObject("bgmMainMenu");
		new GameObject("shop").AddComponent<PreShopTheme>();
		Host.Step();
		Assert.Null(GameObject.Find("bgmMainMenu"));
		Assert.Null(GameObject.Find("bgmShop"));
	}

	/// <summary>
	/// The AudioSource is added before the controller with playOnAwake off, so only the accept clip
	/// makes it play. The three keyboard buttons sit at x 0, 50 and 100, Back at 300 and Next at
	/// 400.
	/// </summary>
	static ProfileButtonController Profile(AudioClip accept = null)
	{
		var go = new GameObject("profile");
		go.SetActive(false);
		go.AddComponent<AudioSource>().playOnAwake = false;
		return Wake<ProfileButtonController>(go, p =>
		{
			p.nameText = Text(); p.emailText = Text(); p.zipText = Text();
			p.nameButton = Button<ButtonCheatMenuOpenKeyboard>(0);
			p.emailButton = Button<ButtonCheatMenuOpenKeyboard>(50);
			p.zipButton = Button<ButtonCheatMenuOpenKeyboard>(100);
			p.backButton = Button<ButtonCharacterMenuBack>(300);
			p.nextButton = Button<ButtonCharacterMenuBack>(400);
			p.menuAccept = accept;
		});
	}

	[Fact]
	public void ProfileShowsTheSavedOneSavesATypedLineNextSavesAndBackRestores()
	{
		PlayerPrefs.SetString("Profile Name", "Ann");
		PlayerPrefs.SetString("Profile Email", "a@b.c");
		PlayerPrefs.SetString("Profile Zip", "123");
		var p = Profile();
		Assert.Equal("Name: Ann", p.nameText.text);
		Assert.Equal("Email: a@b.c", p.emailText.text);
		Assert.Equal("\n\n*Name (Handle) is Required", p.zipText.text);
		// 480×320: the name box spans y 211..240 from the bottom, the e-mail box 163..192.
		TypeAt(200, 230, "Bo\nb");
		Assert.Equal("AnnBob", PlayerPrefs.GetString("Profile Name"));
		Assert.Equal("Saved Name as: AnnBob", p.nameText.text);
		// An e-mail edit is not saved until Next is clicked; (405, 5) falls inside Next's 400..440
		// inset.
		TypeAt(200, 180, "x");
		Assert.Equal("a@b.c", PlayerPrefs.GetString("Profile Email"));
		Click(405, 5);
		Assert.Equal("a@b.cx", PlayerPrefs.GetString("Profile Email"));
		Assert.Equal("Saved Zip as: 123", p.zipText.text);
		// Back, at 300..340, restores the values the screen opened with.
		Click(305, 5);
		Assert.Equal("Ann", PlayerPrefs.GetString("Profile Name"));
		Assert.Equal("a@b.c", PlayerPrefs.GetString("Profile Email"));
		// Back's press ends with the tap: an edit after it is saved by Next.
		TypeAt(200, 180, "y");
		Click(405, 5);
		Assert.Equal("a@b.cxy", PlayerPrefs.GetString("Profile Email"));
	}

	[Fact]
	public void ProfileKeyboardButtonPlaysTheAcceptSoundNothingTypedSavesNothingAndReturnSavesAll()
	{
		Host.SetScreen(800, 600);
		var accept = new AudioClip();
		var p = Profile(accept);
		Assert.Equal("Zip: \n\n*Name (Handle) is Required", p.zipText.text);
		// (55, 5) hits the e-mail button at 50..90. The button does not stay pressed, and the
		// profile's own AudioSource plays the accept clip.
		Click(55, 5);
		Assert.False(p.emailButton.GetIsPressed());
		Assert.Same(accept, p.audio.clip);
		Assert.True(p.audio.isPlaying);
		// Typing nothing and waiting a second writes none of the three keys.
		TypeAt(400, 430, "");
		Host.Run(1);
		Assert.False(PlayerPrefs.HasKey("Profile Name") || PlayerPrefs.HasKey("Profile Email") || PlayerPrefs.HasKey("Profile Zip"));
		// 800×600: the zip box spans y 216..264 from the bottom.
		TypeAt(400, 240, "9");
		Host.SetKey(KeyCode.Return, true); Host.Step();
		Host.SetKey(KeyCode.Return, false); Host.Step();
		// A null default tells a saved empty string apart from a missing key: Return wrote all
		// three keys, and name and e-mail are "".
		Assert.Equal("", PlayerPrefs.GetString("Profile Name", null));
		Assert.Equal("", PlayerPrefs.GetString("Profile Email", null));
		Assert.Equal("9", PlayerPrefs.GetString("Profile Zip"));
		Assert.Equal("Saved Zip as: 9", p.zipText.text);
	}

	[Fact]
	public void AutoUploadButtonsSetThePrefAndTheLabelReadsItOnLoad()
	{
		var off = Text();
		// With no Auto Upload pref yet, the label reads Off.
		off.gameObject.AddComponent<AutoUploadTextController>();
		Assert.Equal("Auto Upload Off", off.text);
		var m = new GameObject("autoUpload").AddComponent<AutoUploadManager>();
		m.yesButton = Button<ButtonCharacterMenuBack>(0);
		m.noButton = Button<ButtonCharacterMenuBack>(50);
		// Yes is at x 0 and No at 50.
		Click(5, 5);
		Assert.Equal(1, PlayerPrefs.GetInt("Auto Upload"));
		Assert.Equal(new Vector2(-365, 20), off.pixelOffset);
		var on = Text();
		on.gameObject.AddComponent<AutoUploadTextController>();
		Assert.Equal("Auto Upload On", on.text);
		Click(55, 5);
		// The default of 1 makes the 0 prove that No wrote the key.
		Assert.Equal(0, PlayerPrefs.GetInt("Auto Upload", 1));
		// No's press ended with its tap, so Yes wins again.
		Click(5, 5);
		Assert.Equal(1, PlayerPrefs.GetInt("Auto Upload"));
	}

	[Fact]
	public void CheatsInfoAndRandomTipFillTheirTexts()
	{
		var info = Text();
		info.text = "Info\n";
		info.gameObject.AddComponent<menuLayoutCheatsInfo>();
		var tip = Text();
		Wake<RandomTip>(new GameObject("tips"), r => r.tipText = tip);
		Host.Step();
		// The notice is appended after the label's existing "Info\n".
		Assert.StartsWith("Info\nThis game will upload your name, scores,\n", info.text);
		Assert.EndsWith("select AutoUpload OFF.", info.text);
		Assert.Equal(new Vector2(-192, -192), info.pixelOffset);
		Assert.StartsWith("TIPS\nDirection:", tip.text);
		Assert.EndsWith("and strafe left-right.\n", tip.text);
	}

	/// <summary>
	/// The part components are added while the object is inactive, so they already exist when T
	/// wakes. dynamic sets sizeScale and positionScale on whichever layout type T is.
	/// </summary>
	static GameObject Layout<T>(float sx, float sy, float px, float py, params System.Type[] parts) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		foreach (var t in parts) go.AddComponent(t);
		return Wake<T>(go, l => { dynamic d = l; d.sizeScale = new Vector2(sx, sy); d.positionScale = new Vector2(px, py); }).gameObject;
	}

	/// <summary>
	/// Compares the printed forms, so values that print alike pass even if their floats differ in
	/// the last bits.
	/// </summary>
	static void Same(object expected, object actual) => Assert.Equal(expected.ToString(), actual.ToString());

	[Fact]
	public void MenuLayoutsPlaceTheirPiecesFromTheScreenSize()
	{
		// On the default 480×320 screen the size is 0.5 × 480 = 240 by 0.25 × 320 = 80, and the
		// position scale (10, 20) is used as pixels directly.
		var l1 = Layout<menuSetMenuLayout>(0.5f, 0.25f, 10, 20, typeof(GUITexture), typeof(GUIQuadObj));
		Same(new Rect(10, 20, 240, 80), l1.GetComponent<GUITexture>().pixelInset);
		var q1 = l1.GetComponent<GUIQuadObj>();
		Assert.Equal((new Vector2(240, 80), new Vector2(10, 20)), (q1.mLocation, q1.mScale));
		// menuSetMenuLayout2 takes position as screen fractions: 0.25 × 480 = 120 and 0.5 × 320 =
		// 160.
		var l2 = Layout<menuSetMenuLayout2>(0.5f, 0.25f, 0.25f, 0.5f, typeof(GUIText), typeof(GUIQuadObj));
		Assert.Equal(new Vector2(120, 160), l2.GetComponent<GUIText>().pixelOffset);
		Assert.Equal(new Vector2(240, 80), l2.GetComponent<GUIQuadObj>().mLocation);
		var l3 = Layout<menuSetMenuLayout3>(1, 1, 10, 0.5f, typeof(GUIText)).GetComponent<GUIText>();
		// Each axis comes out as minus the screen width minus that axis's position scale: −(480 +
		// 10) = −490 and −(480 + 0.5) = −480.5.
		Assert.Equal(new Vector2(-490, -480.5f), l3.pixelOffset);
		var c = Layout<menuSetMenuLayoutContinue>(0.5f, 0.25f, 2, 3, typeof(GUIQuadObj)).GetComponent<GUIQuadObj>();
		// At 480 wide the continue button's y is 300 rather than 0.25 × 320 = 80.
		Assert.Equal((new Vector2(240, 300), new Vector2(2, 3)), (c.mLocation, c.mScale));
		Host.Step();
		Assert.Equal(new Vector2(-490, -480.5f), l3.pixelOffset);

		// Other widths: menuSetMenuLayout3 waits for OnGUI, the continue button is not raised.
		Host.SetScreen(1000, 600);
		var w3 = Layout<menuSetMenuLayout3>(1, 1, 10, 0.5f, typeof(GUIText)).GetComponent<GUIText>();
		Assert.Equal(Vector2.zero, w3.pixelOffset);
		c = Layout<menuSetMenuLayoutContinue>(0.5f, 0.25f, 2, 3, typeof(GUIQuadObj)).GetComponent<GUIQuadObj>();
		// At 1000×600 it is the plain fraction: 0.5 × 1000 = 500 and 0.25 × 600 = 150.
		Assert.Equal(new Vector2(500, 150), c.mLocation);
		Host.Step();
		// The offset only appears after a frame, and it follows the same rule: −(1000 + 10) and
		// −(1000 + 0.5).
		Assert.Equal(new Vector2(-1010, -1000.5f), w3.pixelOffset);
	}

	[Fact]
	public void CharacterSelectLayoutsAndTheGameMenuButtonFollowTheScreen()
	{
		Host.SetScreen(1000, 600);
		GUITexture Piece<T>() where T : Component
		{
			var t = new GameObject(typeof(T).Name).AddComponent<GUITexture>();
			t.gameObject.AddComponent<T>();
			return t;
		}
		var select = Piece<menuLayoutSelectCharacter>();
		var background = Piece<menuLayoutSelectCharacterBackground>();
		var bio = Piece<menuLayoutSelectCharacterBio>();
		var bob = Piece<menuLayoutSelectCharacterBob>();
		var quad = new GameObject("menu").AddComponent<GUIQuadObj>();
		quad.mLocation.y = 5;
		quad.gameObject.AddComponent<gamePlayMenuButton>();
		// gamePlayMenuButton sets x to 70 and the scale to 0.45 as soon as it is added, and keeps
		// the y of 5 set beforehand.
		Assert.Equal((new Vector2(70, 5), new Vector2(0.45f, 0.45f)), (quad.mLocation, quad.mScale));
		Host.Step();
		// The select screen and its background fill the whole 1000×600 screen, while the bio and
		// bob pieces get a 400×400 box at (550, 90).
		Same(new Rect(0, 0, 1000, 600), select.pixelInset);
		Same(new Rect(0, 0, 1000, 600), background.pixelInset);
		Same(new Rect(550, 90, 400, 400), bio.pixelInset);
		Same(new Rect(550, 90, 400, 400), bob.pixelInset);
	}

	[Theory]
	[InlineData(0, "samBio", "9/10 3/10 2/10")]
	[InlineData(1, "bobBio", "6/10 4/10 4/10")]
	[InlineData(2, "johnBio", "3/10 9/10 2/10")]
	[InlineData(3, "evaBio", "2/10 2/10 10/10")]
	public void CharacterMenuShowsTheChosenBioMoneyEnergyAndRatings(int index, string bio, string ratings)
	{
		PlayerPrefs.SetInt("playerIndex", index);
		PlayerPrefs.SetInt("playerMoney", 1234);
		PlayerPrefs.SetInt("Level Index", 3);
		PlayerPrefs.SetInt("playerEnergy", 40);
		new GameObject("player").AddComponent<player>();
		var money = new GameObject("MoneyExpManager").AddComponent<MoneyExpManager>();
		var bioSwitch = new GameObject("bioSwitch").transform;
		var texts = Wake<PlayerMenuCharacterTexts>(new GameObject("texts"), t =>
		{
			t.moneyText = Text(); t.energyText = Text(); t.firingText = Text(); t.stealthText = Text(); t.healingText = Text();
			t.moneyExperienceRef = money;
			t.bioTextureSwitchTrans = bioSwitch;
		});
		var updater = Wake<PlayerMenuInfoUpdater>(new GameObject("updater"), u => u.PlayerMCTexts = texts);
		Host.Step();
		// The chosen character's bio prefab is spawned as a child of bioSwitch, on layer 8.
		Assert.Equal(8, bioSwitch.Find(bio + "(Clone)").gameObject.layer);
		updater.SendMessage("UpdatePlayerCharacterMenu");
		// Money gets a leading $ and energy is shown out of 100. The three ratings are fixed per
		// player index, as the InlineData rows list.
		Assert.Equal("$1234 40/100 " + ratings, string.Join(" ", texts.moneyText.text, texts.energyText.text,
			texts.firingText.text, texts.stealthText.text, texts.healingText.text));
	}

	[Fact]
	public void RenderSettingsMenuChangeStoresSetsTheGreyMenuLookAndRestores()
	{
		var fog = new Color(0.1f, 0.2f, 0.3f, 0.4f);
		var ambient = new Color(0.5f, 0.6f, 0.7f, 0.8f);
		RenderSettings.fogColor = fog;
		RenderSettings.ambientLight = ambient;
		RenderSettings.fog = true;
		var r = new GameObject("renderSettings").AddComponent<RenderSettingsMenuChange>();
		r.StoreRenderSettings();
		r.SetRenderSettings();
		Assert.False(RenderSettings.fog);
		// The menu look keeps each colour's alpha (0.4, 0.8) and sets red, green and blue to 0.75,
		// and it turns fog off.
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.4f), RenderSettings.fogColor);
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 0.8f), RenderSettings.ambientLight);
		r.RestoreRenderSettings();
		Assert.True(RenderSettings.fog);
		Assert.Equal(fog, RenderSettings.fogColor);
		Assert.Equal(ambient, RenderSettings.ambientLight);
	}
}
