/*
 * Checks how StreetBuilder lays out a level's streets and intersections, that the saved level
 * number alone fixes the layout, how street triggers set the zombie respawn direction, and how a
 * saved level number outside the allowed range, or one in demo mode, sends the game to another
 * scene. Build saves Level Index and creates the builder inactive, so the end-of-level and
 * boss-horde transforms are assigned before it starts; a Host.Step then runs the build. At and Row
 * read anchor children of the built pieces so the tests can compare positions.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StreetTests
{
	public StreetTests() => Host.Reset();

	static readonly string[] Streets = { "Street", "StreetA", "StreetB" };

	// The level's street builder as the scene has it, wired to the end-of-level and boss-horde triggers.
	static StreetBuilder Build(int level = 0)
	{
		// Level 0 leaves Level Index unset, which the last test uses to see the saved value
		// corrected to 1.
		if (level > 0) PlayerPrefs.SetInt("Level Index", level);
		var go = new GameObject("streetBuilder");
		// Activation comes only after both trigger fields are set, so the builder sees them when
		// it starts.
		go.SetActive(false);
		var builder = go.AddComponent<StreetBuilder>();
		builder.endOfLevelTrans = new GameObject("endOfLevelTrigger").transform;
		builder.bossHordeTriggerTrans = new GameObject("bossHordeTrigger").transform;
		go.SetActive(true);
		return builder;
	}

	static Transform T(string name) => GameObject.Find(name).transform;
	static Vector3 At(string name, string anchor) => T(name).Find(anchor).position;

	// Buildings (the copies of the building prefabs) standing on the side line of a street through an anchor.
	static int Row(Transform street, string anchor)
	{
		// line is the anchor's position across the street in the street's local space; length is
		// the distance from the street's origin to its right end.
		float line = street.Find(anchor).localPosition.z, length = Vector3.Distance(street.position, street.Find("right").position);
		return Host.Objects.Count(g =>
		{
			// Rotating by the inverse street rotation gives each object's position in street
			// space, with x along the street and z across it. An object counts when it is within
			// 0.01 of the anchor line and x runs from 5 before the start to the street's end.
			var p = Quaternion.Inverse(street.rotation) * (g.transform.position - street.position);
			return g.name.Contains("p(Clone)") && g.transform.Find("right") != null && Mathf.Abs(p.z - line) < 0.01f && p.x > -5 && p.x < length + 0.01f;
		});
	}

	[Fact]
	public void TheStreetBuilderLaysOutTheLevel()
	{
		var builder = Build(5);
		Host.Step();
		Assert.All(new[] { "StreetEmpty1", "IntersectA1", "IntersectLevelEnd", "IntersectCrater1", "Barrage1" }.Concat(Streets), n => Assert.NotNull(GameObject.Find(n)));
		Assert.Equal(At("Street", "right"), T("IntersectA1").position);
		// GetRandomStreetBarrage names the blocked spot, 1 to 3, and the two open spots take
		// StreetA and StreetB in order; for example, blocked 2 leaves {1, 3}, so StreetA sits at
		// spot1 and StreetB at spot3.
		int blocked = builder.GetRandomStreetBarrage();
		var open = new[] { 1, 2, 3 }.Where(s => s != blocked).ToArray();
		Assert.Equal(At("IntersectA1", "spot" + blocked), T("Barrage1").position);
		Assert.Equal(At("IntersectA1", "spot" + blocked), T("StreetEmpty1").position);
		Assert.Equal(At("IntersectA1", "spot" + open[0]), T("StreetA").position);
		Assert.Equal(At("IntersectA1", "spot" + open[1]), T("StreetB").position);
		// The level end may sit at the far end of either side street, and the crater intersection
		// takes the other one.
		var exit = T("IntersectLevelEnd").position == At("StreetA", "right") ? "StreetA" : "StreetB";
		Assert.Equal(At(exit, "right"), T("IntersectLevelEnd").position);
		Assert.Equal(At(exit == "StreetA" ? "StreetB" : "StreetA", "right"), T("IntersectCrater1").position);
		var helper = T("IntersectLevelEnd").Find("endOfLevelHelper");
		Assert.Same(helper, builder.endOfLevelTrans.parent);
		Assert.Equal(helper.position, builder.endOfLevelTrans.position);
		// Range(2, 5) gives carPos2 to carPos6, so the boss-horde trigger must stand at one of
		// those five spots on the exit street.
		Assert.Contains(builder.bossHordeTriggerTrans.position, Enumerable.Range(2, 5).Select(i => At(exit, "carPos" + i)));
		foreach (var street in Streets.Select(T))
		{
			Assert.True(Row(street, "left1") >= 2 && Row(street, "right2") >= 2, street.name + " has a row on each side");
			for (int i = 1; i <= 8; i++)
				Assert.StartsWith("carP", Assert.Single(street.Find("carPos" + i).Cast<Transform>()).name);
		}
		Assert.All(new[] { "Ammo", "Bandage", "Energy", "MedKit", "Adrenaline" }, p => Assert.Null(GameObject.Find("trigger" + p + "P(Clone)")));
		Assert.Single(T("IntersectCrater1").Find("streetCraterItem1").Cast<Transform>());
	}

	[Fact]
	public void TheLevelNumberAloneFixesTheLayoutAndTheStreetsNumberTheirTriggers()
	{
		string[] Layout(int level)
		{
			Host.Reset();
			Build(level);
			Host.Step();
			// Each object becomes one string holding its name and position, so comparing the
			// arrays compares the whole scene in order.
			return Host.Objects.Select(g => $"{g.name} {g.transform.position.x} {g.transform.position.y} {g.transform.position.z}").ToArray();
		}
		var first = Layout(7);
		// Building level 7 twice gives the same layout and level 8 gives a different one, so any
		// randomness depends only on the level number.
		Assert.Equal(first, Layout(7));
		var index = typeof(ZombieTriggerStreet).GetField("streetIndex", BindingFlags.NonPublic | BindingFlags.Instance);
		// streetIndex is private, so it is read by reflection; the three streets must be numbered
		// 0, 1 and 2 in order.
		Assert.Equal(new object[] { 0, 1, 2 }, Streets.Select(s => index.GetValue(T(s).Find("zombieStreetTriggers").GetComponent<ZombieTriggerStreet>())));
		Assert.NotEqual(first, Layout(8));
	}

	[Fact]
	public void ThePlayerEnteringAStreetSetsTheRespawnDirectionItRuns()
	{
		// Levels 1, 3 and 2 block spot 1, 2 and 3 of the intersection.
		foreach (var level in new[] { 1, 3, 2 })
		{
			Host.Reset();
			var managerObject = new GameObject("zombieManagerP");
			managerObject.SetActive(false);
			var manager = managerObject.AddComponent<zombieManager>();
			manager.enabled = false; // its Start spawns zombies, which this test leaves out
			managerObject.SetActive(true);
			var player = new GameObject("player").AddComponent<CharacterController>();
			var zombie = new GameObject("zombie1R").AddComponent<CharacterController>();
			int blocked = Build(level).GetRandomStreetBarrage();
			// Main street along +x; StreetA straight on (+x) or to the left (+z); StreetB to the right (-z) or straight on.
			var expected = new[] { 1, blocked == 1 ? 1 : 2, blocked == 3 ? 1 : 3 };
			for (int i = 0; i < 3; i++)
			{
				var trigger = T(Streets[i]).Find("zombieStreetTriggers").GetComponent<ZombieTriggerStreet>();
				// Setting the direction to 0 before each street shows that a zombie entering
				// changes nothing and that only the player sets the direction.
				manager.SetZombieRespawnDir(0);
				trigger.OnTriggerEnter(zombie);
				Assert.Equal(0, manager.GetZombieRespawnDir());
				trigger.OnTriggerEnter(player);
				Assert.Equal(expected[i], manager.GetZombieRespawnDir());
			}
		}
	}

	[Fact]
	public void TheSavedLevelNumberIsCheckedBeforeBuilding()
	{
		Build();
		Host.Step();
		// With no saved level, the builder stores 1 and the game stays in scene 0.
		Assert.Equal(1, PlayerPrefs.GetInt("Level Index"));
		Assert.Equal(0, Application.loadedLevel);

		Host.Reset();
		Build(47);
		Host.Step();
		// A saved level of 47 sends the game to scene 5.
		Assert.Equal(5, Application.loadedLevel);

		Host.Reset();
		PlayerPrefs.SetInt("demoMode", 1);
		Build(2);
		Host.Step();
		// In demo mode, level 2 stays in scene 0 while level 3 goes to scene 1.
		Assert.Equal(0, Application.loadedLevel);
		Build(3);
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
	}
}
