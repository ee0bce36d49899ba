/*
 * Checks zombie spawning, sight, chasing and attacks, kill pay and saved stats, pausing, alerts
 * and the boss fight, by building a level's named objects by hand and running frames. Level saves
 * the level and mounted weapon and creates the objects the scripts find by name, and Started adds
 * the three frames in which the manager starts, spawns, and its zombies start. Near moves the
 * first zombie relative to the player, while HitsAgainAfterAPause and Boss hold the timing that
 * several tests share.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests
{
	public ZombieTests() => Host.Reset();

	// The level's objects that the zombies, the boss and the theme manager find, as the scene has them.
	static player Level(int level)
	{
		PlayerPrefs.SetInt("Level Index", level);
		PlayerPrefs.SetInt("mountedWeapon", 1);
		var p = new GameObject("player");
		p.AddComponent<CharacterController>();
		// Spawn ranges in the first test are measured from this x of 10.
		p.transform.position = new Vector3(10, 0, 3);
		foreach (var n in "9mmP desertEagleP flameThrowerP huntingRifleP m16P miniGunP shotGunP uziP chainsawP".Split(' ')) new GameObject(n);
		var w = new GameObject("weaponManagerP");
		// The manager stays inactive until its ammo text is set, so it has one when it starts.
		w.SetActive(false);
		w.AddComponent<weaponManager>().myAmmoText = w.AddComponent<GUIText>();
		w.SetActive(true);
		new GameObject("zMoneyExpManager").AddComponent<MoneyExpManager>();
		new GameObject("zAudioSourceWooshsObj").AddComponent<AudioSource>();
		var i = new GameObject("IntersectA1");
		new GameObject("intersection").transform.parent = i.transform;
		// The last test expects the boss to come in near this intersection, at x between 250 and
		// 350.
		i.transform.position = new Vector3(300, 0, 0);
		new GameObject("zombieManagerP").AddComponent<zombieManager>();
		new GameObject("zThemeManagerBossHordeTrigger").AddComponent<themeManager>();
		return p.AddComponent<player>();
	}

	// The level after the frames in which the manager starts, spawns, and its zombies start.
	static player Started(int level)
	{
		var p = Level(level);
		Host.Step(); Host.Step(); Host.Step();
		return p;
	}

	static zombie[] Zombies() => Host.Objects.Select(g => g.GetComponent<zombie>()).Where(z => z != null).ToArray();
	static zombieManager Manager => GameObject.Find("zombieManagerP").GetComponent<zombieManager>();
	static int Money => GameObject.Find("zMoneyExpManager").GetComponent<MoneyExpManager>().GetPlayerMoney();
	static float Dist(Component a, Component b) => Vector3.Distance(a.transform.position, b.transform.position);

	// The first zombie, put at that offset from the player, facing it (or facing away).
	static zombie Near(player p, Vector3 offset, bool facing = true)
	{
		var z = Zombies()[0];
		z.transform.position = p.transform.position + offset;
		// LookRotation(-offset) turns the zombie toward the player, and LookRotation(offset) turns
		// it away.
		z.transform.rotation = Quaternion.LookRotation(facing ? -offset : offset);
		return z;
	}

	static bool Attacking(zombie z) => new[] { "hit_left", "hit_right", "hit_right_left", "rightkick" }.Any(z.animation.IsPlaying);

	// A swing that starts while paused lands nothing but leaves the attacker able to hit.
	static void HitsAgainAfterAPause(player p)
	{
		Manager.PauseAllZombies();
		// The zombies stay paused for 1.5 s; after unpausing, a blow must land within 150 frames.
		Host.Run(1.5f);
		Manager.UnPauseAllZombies();
		int energy = p.GetPlayerEnergy();
		for (int i = 0; i < 150 && p.GetPlayerEnergy() == energy; i++) Host.Step();
		Assert.True(p.GetPlayerEnergy() < energy);
	}

	static BossFinalFightTrigger Trigger()
	{
		var t = new GameObject("BossFinalFightTrigger").AddComponent<BossFinalFightTrigger>();
		t.themeManagerHordeFightTrigger = GameObject.Find("zThemeManagerBossHordeTrigger").GetComponent<themeManager>();
		return t;
	}

	// The boss, in the frame after it comes in, 2 s after the trigger, before it moves.
	static boss Boss()
	{
		// 1.9 s is just short of the boss's two seconds, so it must still be absent; up to six
		// more frames bring it in, and one further frame lets it run its first update.
		Host.Run(1.9f);
		Assert.Null(GameObject.Find("zbossR(Clone)"));
		for (int i = 0; i < 6 && GameObject.Find("zbossR(Clone)") == null; i++) Host.Step();
		Host.Step();
		return GameObject.Find("zbossR(Clone)").GetComponent<boss>();
	}

	[Fact]
	public void ZombiesSpawnAheadOfThePlayerAndOneThatSeesItChasesAndHitsIt()
	{
		var p = Level(1);
		Host.Step();
		Assert.Empty(Zombies());
		Host.Step();
		// Nothing spawns on the first frame, and the second frame brings four zombies named
		// zombie1R to zombie12R.
		Assert.Equal(4, Zombies().Length);
		foreach (var z in Zombies())
		{
			Assert.Matches(@"^zombie([1-9]|1[0-2])R\(Clone\)$", z.name);
			var at = z.transform.position;
			Assert.Equal(21, at.y);
			// At height 21, 135 to 149 along x ahead of the player, and within 55 of z = 0.
			Assert.InRange(at.x - 10, 135, 149);
			Assert.InRange(at.z, -55, 55);
		}
		Host.Step();
		var near = Near(p, new Vector3(15, 0, 0));
		// It looks every 0.5 s, then closes in.
		Host.Run(0.6f);
		Assert.True(near.playerSpotted);
		Host.Run(0.3f);
		Assert.True(Dist(near, p) < 15);
		for (int i = 0; i < 150 && !Attacking(near); i++) Host.Step();
		Assert.True(Attacking(near));
		Assert.Equal(100, p.GetPlayerEnergy());
		Host.Run(1.1f);
		Assert.True(p.GetPlayerEnergy() < 100);
		HitsAgainAfterAPause(p);
	}

	[Fact]
	public void Level46HasNoZombiesAndPausingThereIsHarmless()
	{
		Started(46);
		Assert.Empty(Zombies());
		Manager.PauseAllZombies();
		Manager.UnPauseAllZombies();
		Host.Run(1);
	}

	[Fact]
	public void AZombieSpotsOnlyAheadOrCloseBehind()
	{
		var p = Started(1);
		// Facing away, a zombie 20 behind does not see the player in half a second, but one 5
		// behind does.
		var z = Near(p, new Vector3(20, 0, 0), facing: false);
		Host.Run(0.5f);
		Assert.False(z.playerSpotted);
		z = Near(p, new Vector3(5, 0, 0), facing: false);
		Host.Run(0.6f);
		Assert.True(z.playerSpotted);
	}

	[Fact]
	public void AKillPaysForLevelAndClassIsCountedAndTheZombieComesBackAhead()
	{
		PlayerPrefs.SetInt("Zombie Kill Count", 5);
		var p = Started(3);
		var z = Near(p, new Vector3(20, 0, 0));
		int money = Money, energy = z.GetZombieEnergy();
		// Damage equal to its energy leaves the zombie alive, and one more point kills it. Pay is
		// 15 per level (45 on level 3) plus its energy less 6, so, for example, energy 66 pays
		// 105.
		z.DamageZombie(energy);
		Host.Step(); Host.Step();
		Assert.Equal(money, Money);
		Assert.True(z.gameObject.active);
		z.DamageZombie(1);
		Host.Step(); Host.Step();
		Assert.Contains(energy - 2 * 3, new[] { 30, 60, 100 });
		Assert.Equal(money + 15 * 3 + energy - 2 * 3, Money);
		Assert.False(z.gameObject.active);
		// SaveStats adds the kill once, taking the count from 5 to 6; a second call adds nothing,
		// and neither does one made with iamgod set.
		Manager.SaveStats();
		Assert.Equal(1, PlayerPrefs.GetInt("zombieKilled"));
		Assert.Equal(6, PlayerPrefs.GetInt("Zombie Kill Count"));
		Manager.SaveStats();
		Assert.Equal(6, PlayerPrefs.GetInt("Zombie Kill Count"));
		PlayerPrefs.SetInt("iamgod", 1);
		Manager.SaveStats();
		Assert.Equal(6, PlayerPrefs.GetInt("Zombie Kill Count"));

		// After 8 s and a 300 move by the player along x, the killed zombie is active again, ahead
		// of the player, with energy.
		Host.Run(8);
		p.transform.position += new Vector3(300, 0, 0);
		Host.Run(0.5f);
		Assert.True(z.gameObject.active);
		Assert.True(z.transform.position.x > p.transform.position.x);
		Assert.True(z.GetZombieEnergy() > 0);
	}

	[Fact]
	public void GodModeTakesNoBlowsAndInvisibilityIsNotChased()
	{
		PlayerPrefs.SetInt("iamgod", 1);
		var p = Started(1);
		var z = Near(p, new Vector3(15, 0, 0));
		// In god mode the zombie closes to under 10 but the player's energy stays at 100; when
		// invisible, the zombie spots the player but stays more than 8 away.
		Host.Run(4);
		Assert.True(z.playerSpotted && Dist(z, p) < 10);
		Assert.Equal(100, p.GetPlayerEnergy());

		Host.Reset();
		PlayerPrefs.SetInt("iaminvisible", 1);
		p = Started(1);
		z = Near(p, new Vector3(15, 0, 0));
		Host.Run(3);
		Assert.True(z.playerSpotted && Dist(z, p) > 8);
	}

	[Fact]
	public void PausedZombiesStandStillUntilUnpaused()
	{
		var p = Started(1);
		var z = Near(p, new Vector3(30, 0, 0));
		Host.Run(0.5f);
		Manager.PauseAllZombies();
		var at = z.transform.position;
		Host.Run(1);
		Assert.Equal(at, z.transform.position);
		Manager.UnPauseAllZombies();
		Host.Run(0.5f);
		Assert.True(Dist(z, p) < Vector3.Distance(at, p.transform.position));
	}

	[Fact]
	public void AnAlertReachesEveryZombieOnTheManagersNextPoll()
	{
		Started(1);
		// The flag is read and cleared within 0.5 s, and every zombie ends up alerted.
		Manager.zombieAlertThemAll = true;
		Assert.DoesNotContain(Zombies(), z => z.playerSpotted);
		Host.Run(0.5f);
		Assert.All(Zombies(), z => Assert.True(z.playerSpotted && z.zombieAlertThemAll));
		Assert.False(Manager.zombieAlertThemAll);
	}

	[Fact]
	public void ThePlayerAtTheBossTriggerBringsTheBossThatHuntsAndDiesForMoney()
	{
		var p = Started(2);
		// The trigger starts both the horde fight and the big fight at once.
		Trigger().OnTriggerEnter(p.GetComponent<CharacterController>());
		Assert.True(Manager.GetHordeFight() && Manager.GetZombieBigFight());
		var b = Boss();
		var d = b.transform.position - p.transform.position;
		Assert.InRange(d.x, 5, 87);
		Assert.InRange(d.y, 21, 40);
		Assert.InRange(b.transform.position.z, -50, 50);
		float far = Dist(b, p);
		Host.Run(1);
		Assert.True(Dist(b, p) < far - 5);
		// It hits, and hits again after a pause.
		foreach (var z in Zombies()) z.DamageZombie(1000);
		for (int i = 0; i < 300 && p.GetPlayerEnergy() == 100; i++) Host.Step();
		HitsAgainAfterAPause(p);

		int money = Money;
		// The boss pays 500 per level, 1000 on level 2, and the horde fight ends between 1.9 and
		// 2.1 s later.
		b.DamageZombie(b.GetZombieEnergy() + 1);
		Host.Step(); Host.Step();
		Assert.Equal(money + 500 * 2, Money);
		Manager.SaveStats();
		Assert.Equal(1, PlayerPrefs.GetInt("bossKilled"));
		Host.Run(1.9f);
		Assert.True(Manager.GetHordeFight());
		Host.Run(0.2f);
		Assert.False(Manager.GetHordeFight() || Manager.GetZombieBigFight());
	}

	[Fact]
	public void TheBossComesOnlyForThePlayerEvenAfterAnotherEntersAndAlongTheStreetsWay()
	{
		var p = Started(1);
		var t = Trigger();
		// With respawn direction 3, the boss comes in on the side of lower z, more than 4 from the
		// player, near the intersection; a zombie entering the trigger first brings nothing.
		Manager.SetZombieRespawnDir(3);
		t.OnTriggerEnter(Zombies()[0].GetComponent<CharacterController>());
		Host.Run(3);
		Assert.Null(GameObject.Find("zbossR(Clone)"));
		Assert.False(Manager.GetHordeFight());

		t.OnTriggerEnter(p.GetComponent<CharacterController>());
		var at = Boss().transform.position;
		Assert.True(at.z < p.transform.position.z - 4);
		Assert.InRange(at.x, 250, 350);
	}
}
