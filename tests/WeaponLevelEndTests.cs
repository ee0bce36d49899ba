/*
 * Checks weaponManager's ammo counts and ammo text, how the end-of-level trigger saves progress
 * and changes scene, MoneyExpManager's balance and rewards, and the scores screen. Weapons builds
 * the manager with the nine gun models as children, and Active lists which models GameObject.Find
 * still sees, so a deactivated model drops out of the list. Level adds the player, the managers
 * and the exit and then runs two frames; Scores creates the scores screen inactive so its six
 * texts are wired before it starts. Submitted reads the score submissions that the Heyzap binding
 * writes to Host.Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponLevelEndTests
{
	public WeaponLevelEndTests() => Host.Reset();

	static readonly string[] Guns = { "9mmP", "desertEagleP", "flameThrowerP", "huntingRifleP", "m16P", "miniGunP", "shotGunP", "uziP", "chainsawP" };

	// weaponManagerP with its ammo text and the nine weapon models, as a level's scene has them.
	static weaponManager Weapons()
	{
		var wm = new GameObject("weaponManagerP").AddComponent<weaponManager>();
		wm.myAmmoText = new GameObject("ammoText").AddComponent<GUIText>();
		// The order matters: weapon index i in the tests maps to Guns[i - 1], so ChangeWeapon(3)
		// leaves flameThrowerP active and ChangeWeapon(9) leaves chainsawP.
		foreach (var n in Guns) new GameObject(n).transform.parent = wm.transform;
		return wm;
	}

	static string[] Active() => Guns.Where(n => GameObject.Find(n) != null).ToArray();

	// A level: the player, the managers and the exit, run until their Starts are done. The zombie
	// manager is disabled so that it spawns nothing.
	static endOfLevelTrigger Level(out player p)
	{
		p = new GameObject("player").AddComponent<player>();
		p.gameObject.AddComponent<CharacterController>();
		Weapons();
		new GameObject("zombieManagerP").AddComponent<zombieManager>().enabled = false;
		new GameObject("zMoneyExpManager").AddComponent<MoneyExpManager>();
		var exit = new GameObject("endOfLevelTrigger").AddComponent<endOfLevelTrigger>();
		exit.myInventory = new GameObject("PlayerInventoryItems").AddComponent<PlayerInventoryItems>();
		Host.Step(); Host.Step();
		return exit;
	}

	// The scores screen (scene 13): day, zombies, bosses, alive reward, no-hit reward, money.
	static GUIText[] Scores()
	{
		var go = new GameObject("LevelScoresManager");
		go.SetActive(false);
		var s = go.AddComponent<LevelScoresManager>();
		var t = Enumerable.Range(0, 6).Select(i => new GameObject("text" + i).AddComponent<GUIText>()).ToArray();
		(s.myDay, s.myZombies, s.myBosses, s.myAliveReward, s.myNoHitReward, s.myTotalMoney) = (t[0], t[1], t[2], t[3], t[4], t[5]);
		go.SetActive(true);
		return t;
	}

	/// <summary>
	/// 22 is the length of "HeyzapLib.submitScore ", so what remains is the submitted arguments.
	/// </summary>
	static string[] Submitted() => Host.Log.Where(l => l.StartsWith("HeyzapLib.submitScore ")).Select(l => l.Substring(22)).ToArray();

	[Fact]
	public void WeaponManagerMountsTheHandgunOnLevelOne()
	{
		PlayerPrefs.SetInt("Level Index", 1);
		var wm = Weapons();
		// All nine models are still active after the first frame, and only the second frame leaves
		// just the handgun mounted.
		Host.Step();
		Assert.Equal(9, Active().Length);
		Host.Step();
		Assert.Equal(new[] { "9mmP" }, Active());
		Assert.Equal("9/600 : Handgun 9 Cal", wm.myAmmoText.text);
	}

	[Fact]
	public void FiringReloadingChangingAndPickupsChangeTheCountsAndText()
	{
		var wm = Weapons();
		Host.Step(); Host.Step();
		// The handgun starts with 9 in the clip and 600 in stock; firing 9 empties the clip, and
		// the reload takes 9 from stock, giving 9/591.
		wm.FireAWeapon(1, 9);
		Assert.Equal("0/600 : Handgun 9 Cal", wm.myAmmoText.text);
		Assert.True(wm.DoWeaponNeedReload(1));
		wm.ReloadWeapon(1);
		Assert.Equal("9/591 : Handgun 9 Cal", wm.myAmmoText.text);
		// Firing 5 leaves 4 in the clip and the stock is set to 4; the first reload fills the clip
		// to 8 and empties the stock, and the second has nothing left to move, which gives 8/0.
		wm.FireAWeapon(1, 5);
		wm.SetWeaponAmmoCount(1, 4);
		wm.ReloadWeapon(1);
		wm.ReloadWeapon(1);
		Assert.Equal("8/0", wm.GetWeaponStock(1));
		wm.ChangeWeapon(3);
		Assert.Equal(new[] { "flameThrowerP" }, Active());
		// The flame-thrower shows a single count: 2400 minus 100 fired is 2300, so the 2780 shown
		// means the pickup added 480.
		wm.FireAWeapon(3, 100);
		wm.AddAmmoToMountedWeapon();
		Assert.Equal("2780 : Flame-Thrower", wm.myAmmoText.text);
		// Adding ammo to weapon 5 changes only that weapon's stock and leaves the mounted
		// flame-thrower's text unchanged.
		wm.AddAmmoToThisWeapon(5);
		Assert.Equal("2780 : Flame-Thrower", wm.myAmmoText.text);
		Assert.Equal("30/960", wm.GetWeaponStock(5));
		wm.ChangeWeapon(9);
		Assert.Equal(new[] { "chainsawP" }, Active());
		Assert.Equal("1200 : Chainsaw", wm.myAmmoText.text);
		wm.FireAWeapon(9, 1200);
		// Using all 1200 chainsaw charges sets the no-ammo flag without asking for a reload, and a
		// pickup clears the flag.
		Assert.False(wm.DoWeaponNeedReload(9) || !wm.GetNoMoreAmmoLeft());
		wm.AddAmmoToMountedWeapon();
		Assert.False(wm.DoWeaponNeedReload(9) || wm.GetNoMoreAmmoLeft());
		wm.ChangeWeapon(2);
		wm.AddAmmoToMountedWeapon();
		wm.AddAmmoToThisWeapon(2);
		Assert.Equal("12/1060 : Handgun 41 Cal", wm.myAmmoText.text);
	}

	[Fact]
	public void WithNoReloadCheatFiringTakesNothing()
	{
		// With this key set, firing takes nothing, and both weapons keep their starting counts.
		PlayerPrefs.SetInt("idontreload", 1);
		var wm = Weapons();
		Host.Step(); Host.Step();
		wm.FireAWeapon(1, 5);
		wm.ChangeWeapon(3);
		wm.FireAWeapon(3, 5);
		Assert.Equal("9/600", wm.GetWeaponStock(1));
		Assert.Equal("2400", wm.GetWeaponStock(3));
	}

	[Fact]
	public void SavedWeaponsComeBackOnLevelTwoUnlessTheResetFlagIsSet()
	{
		PlayerPrefs.SetInt("Level Index", 1);
		var wm = Weapons();
		Host.Step(); Host.Step();
		wm.ChangeWeapon(5);
		wm.FireAWeapon(5, 3);
		// AddAmmoToThisWeapon(3) adds 480 to the flame-thrower, so the restored stock is 2880
		// against the default of 2400.
		wm.AddAmmoToThisWeapon(3);
		wm.SaveWeaponStates();
		PlayerPrefs.SetInt("Level Index", 2);
		// Flag 0 brings back the saved m16 and flame-thrower counts, while flag 1 gives the
		// defaults; afterwards the flag reads 0.
		foreach (var (flag, gun, text, flames) in new[] { (0, "m16P", "27/600 : Assault-Rifle", "2880"), (1, "9mmP", "9/600 : Handgun 9 Cal", "2400") })
		{
			Application.LoadLevel(7);
			Host.Step();
			PlayerPrefs.SetInt("weaponsToDefaultValues", flag);
			wm = Weapons();
			Host.Step(); Host.Step();
			Assert.Equal(new[] { gun }, Active());
			Assert.Equal(text, wm.myAmmoText.text);
			Assert.Equal(flames, wm.GetWeaponStock(3));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("weaponsToDefaultValues"));
	}

	[Fact]
	public void PlayerAtTheExitSavesTheLevelAndTheScoresScreenShowsIt()
	{
		PlayerPrefs.SetInt("Level Index", 1);
		PlayerPrefs.SetInt("playerMoney", 2000);
		PlayerPrefs.SetInt("itemsQt12", 3);
		var exit = Level(out var p);
		var zm = GameObject.Find("zombieManagerP").GetComponent<zombieManager>();
		zm.SetZombieKilled(7);
		zm.SetBossKilled(1);
		// Taking 30 damage and firing 2 of the handgun's 9 rounds is what the exit should save as
		// energy 70 and clip 7.
		p.DamagePlayer(30);
		p.myWeaponM.FireAWeapon(1, 2);
		exit.OnTriggerEnter(p.collider);
		Host.Step();
		Assert.Equal(13, Application.loadedLevel);
		Assert.Equal(70, PlayerPrefs.GetInt("playerEnergy"));
		Assert.Equal(7, PlayerPrefs.GetInt("playerWeaponsClipIndex0"));
		Assert.Equal(3, PlayerPrefs.GetInt("itemsQt12"));
		// The saved item count at slot 12 is kept, and slot 0 is written too.
		Assert.True(PlayerPrefs.HasKey("itemsQt0"));
		Assert.Equal(2, PlayerPrefs.GetInt("Total Days Survived"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level Index"));
		var t = Scores();
		// Because the player was hit, the no-hit reward is blank, and the total of $7000 is the
		// starting 2000 plus the $5000 alive reward.
		Assert.Equal(new[] { "1", "7", "1", "$5000", "", "$7000" }, t.Select(x => x.text));
		Assert.Equal(new[] { "7 | 7 kills | tvR", "2 | 2 Days | tv8", "1 | 1 kills | tv9", "5000 | $5000 | tv7" }, Submitted());
	}

	[Fact]
	public void ExitTakesThePlayerOnceToTheNextSceneByLevelAndDemo()
	{
		// Levels 45 and 46 go to scenes 10 and 5 and advance Level Index, while demo level 9 goes
		// to scene 1 with Level Index back at 1; in all three cases maxLevelReached becomes level
		// + 1.
		foreach (var (level, demo, scene, next) in new[] { (45, 0, 10, 46), (46, 0, 5, 47), (9, 1, 1, 1) })
		{
			Host.Reset();
			PlayerPrefs.SetInt("Level Index", level);
			PlayerPrefs.SetInt("demoMode", demo);
			PlayerPrefs.SetInt("playerIndex", 2);
			PlayerPrefs.SetInt("weaponsToDefaultValues", 1);
			var exit = Level(out var p);
			// A zombie entering the exit changes nothing, and entering twice with the player
			// counts once: the money of 30000 (player 2, not hit) and Total Days Survived of 2
			// show no doubling.
			exit.OnTriggerEnter(new GameObject("zombie").AddComponent<CharacterController>());
			Assert.Equal(level, PlayerPrefs.GetInt("Level Index"));
			exit.OnTriggerEnter(p.collider);
			exit.OnTriggerEnter(p.collider);
			Host.Step();
			Assert.Equal(scene, Application.loadedLevel);
			Assert.Equal(next, PlayerPrefs.GetInt("Level Index"));
			Assert.Equal(level + 1, PlayerPrefs.GetInt("maxLevelReached"));
			Assert.Equal(30000, PlayerPrefs.GetInt("playerMoney"));
			Assert.Equal(2, PlayerPrefs.GetInt("Total Days Survived"));
		}
	}

	[Fact]
	public void WithACheatOnTheExitSavesNothingAndAddsNoTotal()
	{
		PlayerPrefs.SetInt("Level Index", 1);
		// With this key at 2, the exit still loads scene 13, but none of these keys are written
		// and no score is submitted.
		PlayerPrefs.SetInt("iwhanteverything", 2);
		var exit = Level(out var p);
		exit.OnTriggerEnter(p.collider);
		Host.Step();
		Assert.Equal(13, Application.loadedLevel);
		foreach (var key in new[] { "playerEnergy", "zombieKilled", "playerMoney", "playerWeaponsAmmoCount0", "itemsQt0", "Total Days Survived", "Total Money Earned", "Zombie Kill Count" })
			Assert.False(PlayerPrefs.HasKey(key), key);
		Scores();
		Assert.Empty(Submitted());
	}

	[Fact]
	public void MoneyLoadsOnceSavedAndRewardsFollowHitAndPlayer()
	{
		var m = new GameObject("zMoneyExpManager").AddComponent<MoneyExpManager>();
		// With no saved money, the balance is 0 and no ad is shown; a new manager created after
		// playerMoney is saved loads it and shows an ad.
		Assert.Equal(0, m.GetPlayerMoney());
		Assert.DoesNotContain("HeyzapLib.showAd", Host.Log);
		PlayerPrefs.SetInt("playerMoney", 1200);
		PlayerPrefs.SetInt("playerExp", 40);
		m = new GameObject("zMoneyExpManager").AddComponent<MoneyExpManager>();
		Assert.Equal((1200, 40), (m.GetPlayerMoney(), m.GetPlayerExp()));
		Assert.Contains("HeyzapLib.showAd", Host.Log);
		// RevMoney(1201) is refused because it exceeds the 1200 balance, and the 200 taken comes
		// off only in memory until AddMoney saves 1050.
		m.RevMoney(1201);
		m.RevMoney(200);
		Assert.Equal(1000, m.GetPlayerMoney());
		Assert.Equal(1200, PlayerPrefs.GetInt("playerMoney"));
		m.AddMoney(50);
		m.AddExp(15);
		Assert.Equal(1050, PlayerPrefs.GetInt("playerMoney"));
		// Rewards by player index and hit: index 1 hit pays 5000, index 3 unhit 15000, index 2 hit
		// 10000, index 2 unhit 30000, and PlayerReward is 1 only when the player was not hit.
		foreach (var (index, hit, reward, flag) in new[] { (1, true, 5000, 0), (3, false, 15000, 1), (2, true, 10000, 0), (2, false, 30000, 1) })
		{
			int before = m.GetPlayerMoney();
			m.SaveMoneyExpState(index, hit);
			Assert.Equal(before + reward, PlayerPrefs.GetInt("playerMoney"));
			Assert.Equal(flag, PlayerPrefs.GetInt("PlayerReward"));
		}
		// The totals take what the balance gained since it was loaded: -200 + 50 + the rewards.
		Assert.Equal(m.GetPlayerMoney() - 1200, PlayerPrefs.GetInt("Total Money Earned"));
		Assert.Equal(15, PlayerPrefs.GetInt("Total EXP Earned"));
		PlayerPrefs.SetInt("demoMode", 1);
		// Demo mode loads 8000, and the iwhantmoney key loads 30000000 whatever is saved.
		Assert.Equal(8000, new GameObject("m").AddComponent<MoneyExpManager>().GetPlayerMoney());
		PlayerPrefs.SetInt("iwhantmoney", 1);
		Assert.Equal(30000000, new GameObject("m").AddComponent<MoneyExpManager>().GetPlayerMoney());
	}

	[Fact]
	public void ScoresShowTheRewardByPlayerAndHit()
	{
		// PlayerReward 1 fills the no-hit text and 0 fills the alive text, each with the amount
		// for that player index.
		foreach (var (index, reward, alive, noHit) in new[] { (2, 1, "", "$30000"), (2, 0, "$10000", ""), (1, 1, "", "$15000") })
		{
			PlayerPrefs.SetInt("playerIndex", index);
			PlayerPrefs.SetInt("PlayerReward", reward);
			var t = Scores();
			Assert.Equal((alive, noHit), (t[3].text, t[4].text));
		}
	}
}
