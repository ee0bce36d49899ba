/*
 * Drives movement and effect scripts frame by frame through Host with simulated touches, axes and
 * buttons, then checks transforms, stick speeds, animation state and log lines. Sticks builds the
 * touch scene once per test: a player turned 90° about y, so walking forward raises x, a look
 * camera, the visible pad quad, and iPhoneAnalogSticks wired to both. The other tests each build
 * one script on a bare GameObject, run it for a set time and compare the result within Near's and
 * Turned's tolerances.
 */
using UnityEngine;
using Xunit;

public class MovementTests
{
	public MovementTests() => Host.Reset();

	/// <summary>
	/// dx and dy fill deltaPosition, which the look stick turns by. In the tests below, 20 px gives
	/// 5° of yaw and 8 px gives −2° of pitch, so 0.25° per pixel.
	/// </summary>
	static void Touch(int id, TouchPhase phase, float x, float y, float dx = 0, float dy = 0) =>
		Host.Touches.Add(new Touch { fingerId = id, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) });

	static Transform Child(Transform parent, string name)
	{
		var t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	/// <summary>
	/// Passes when the two points are less than 0.01 apart.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}");
	/// <summary>
	/// Compares rotations by the angle between them, within 0.2°, and prints the local Euler angles
	/// on failure.
	/// </summary>
	static void Turned(Vector3 euler, Transform t) =>
		Assert.True(Quaternion.Angle(Quaternion.Euler(euler), t.localRotation) < 0.2f, t.localEulerAngles.ToString());

	// The scene's sticks: the player walks (turned 90°, so forward is +x), the camera looks, bPadStick shows the pad.
	static (FPSWalkeriPhone, MouseLookiPhone, GUIQuadObj) Sticks()
	{
		var player = new GameObject("player");
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		var walker = player.AddComponent<FPSWalkeriPhone>();
		var look = new GameObject("Main Camera").AddComponent<MouseLookiPhone>();
		// Adding ButtonStatesStick leaves a GUIQuadObj on the same object, which is what is
		// returned.
		var pad = new GameObject("bPadStick").AddComponent<ButtonStatesStick>().GetComponent<GUIQuadObj>();
		var sticks = new GameObject("iPhoneAnalogSticks").AddComponent<iPhoneAnalogSticks>();
		sticks.fpsWalkeriPhone = walker;
		sticks.look2 = look;
		return (walker, look, pad);
	}

	[Fact]
	public void TouchSticksWalkThePlayerAndTurnTheLook()
	{
		var (walker, look, pad) = Sticks();
		var player = walker.transform;
		// On 480×320 the move zone is 228×152 from the lower left, its centre (114, 76).
		Touch(0, TouchPhase.Began, 114, 76); Touch(1, TouchPhase.Began, 400, 200);
		Host.Step();
		// Finger 0 moves 40 px up and finger 1 moves by (20, 8). The player walks along +x, and
		// the pad is drawn at y = 320 − 116 = 204.
		Touch(0, TouchPhase.Moved, 114, 116); Touch(1, TouchPhase.Moved, 420, 208, 20, 8);
		Host.Step();
		var p = player.position;
		Assert.True(p.x > 0.4f && Mathf.Abs(p.z) < 1e-3f, p.ToString());
		Assert.Equal(new Vector2(114, 204), pad.mLocation);
		Turned(new Vector3(-2, 5, 0), look.transform);

		// Holding still keeps walking, but with a zero delta the look does not turn further.
		Touch(0, TouchPhase.Stationary, 114, 116); Touch(1, TouchPhase.Stationary, 420, 208);
		Host.Step();
		Assert.True(player.position.x > p.x);
		Turned(new Vector3(-2, 5, 0), look.transform);

		Touch(0, TouchPhase.Ended, 114, 116); Touch(1, TouchPhase.Ended, 420, 208);
		Host.Step();
		p = player.position;
		// Once both fingers end, the pad returns to its rest spot at (75, 245).
		Assert.Equal(new Vector2(75, 245), pad.mLocation);
		// A Moved touch with no new Began neither walks nor looks.
		Touch(1, TouchPhase.Moved, 440, 216, 20, 8);
		Host.Run(0.5f);
		Assert.Equal(p, player.position);
		Turned(new Vector3(-2, 5, 0), look.transform);
	}

	[Fact]
	public void SticksKeepDeadZonesABackStepLimitsTheirFirstFingerAndAPitchClamp()
	{
		var (walker, look, _) = Sticks();
		Touch(0, TouchPhase.Began, 114, 76); Touch(1, TouchPhase.Began, 10, 10);
		Host.Step();
		Vector2 Move(float dx, float dy)
		{
			Touch(0, TouchPhase.Moved, 114 + dx, 76 + dy);
			Host.Step();
			return new Vector2(walker.GetMoveStrafeSpeed(), walker.GetMoveDirectionSpeed());
		}
		// Strafe follows dx: ±4 falls in the dead zone and gives 0, ±30 passes unchanged, and ±100
		// is capped at ±70. Direction, by contrast, stops at −70 going back but reaches 115.625
		// going forward.
		Assert.Equal(new Vector2(0, 0), Move(4, -4));
		Assert.Equal(new Vector2(30, 37.5f), Move(30, 20));
		Assert.Equal(new Vector2(-30, -64), Move(-30, -5));
		Assert.Equal(new Vector2(70, 115.625f), Move(100, 100));
		Assert.Equal(new Vector2(-70, -70), Move(-100, -100));
		// A second finger landing in the move zone while it is held drives neither stick.
		Touch(1, TouchPhase.Moved, 114, 106, 20, 0);
		Host.Step();
		Turned(Vector3.zero, look.transform);
		Assert.Equal(new Vector2(-70, -70), new Vector2(walker.GetMoveStrafeSpeed(), walker.GetMoveDirectionSpeed()));
		// The look's pitch stops at 60°.
		Touch(2, TouchPhase.Began, 400, 200);
		Host.Step();
		Touch(2, TouchPhase.Moved, 400, 300, 0, 400);
		Host.Step();
		Turned(new Vector3(-60, 0, 0), look.transform);
	}

	[Fact]
	public void GravityDropsToTheGroundThenWalksAlongItsFacingAndJumps()
	{
		var go = new GameObject("zombie");
		go.transform.position = new Vector3(0, 5, 0);
		go.transform.eulerAngles = new Vector3(0, 90, 0);
		// The object starts 5 up, facing +x, with Vertical held at 1.
		go.AddComponent<gravity>();
		Host.SetAxis("Vertical", 1);
		Host.Run(0.3f);
		var p = go.transform.position;
		// Mid-fall after 0.3 s it has not moved along x yet.
		Assert.True(p.y > 0 && p.y < 5 && p.x == 0, p.ToString());
		Host.Run(1);
		p = go.transform.position;
		// Landed at y 0, it then walks along its facing.
		Assert.True(p.y == 0 && p.x > 0.4f && Mathf.Abs(p.z) < 1e-3f, p.ToString());
		Host.SetAxis("Vertical", 0);
		// The jump is held for one frame and released on the next; Vertical is 0, so x stays put.
		Host.SetButton("Jump", true);
		Host.Step();
		Host.SetButton("Jump", false);
		Host.Step();
		Assert.True(go.transform.position.y > 0.5f);
		Assert.Equal(p.x, go.transform.position.x);
	}

	[Fact]
	public void SmoothFollowKeepsItsDistanceEasesToItsHeightAndLooksAtTheTarget()
	{
		var target = new GameObject("thirdPersonCamTarget").transform;
		target.position = new Vector3(3, 1, 4);
		new GameObject("player");
		// The camera keeps 10 behind the target, 4 − 10 = −6 in z, and eases its height toward 1 +
		// 5 = 6.
		var cam = new GameObject("camera").AddComponent<SmoothFollow>().transform;
		Host.Step();
		Host.Step();
		Assert.Equal(3, cam.position.x, 3);
		Assert.Equal(-6, cam.position.z, 3);
		Assert.True(cam.position.y > 0 && cam.position.y < 1);
		Host.Run(5);
		Near(new Vector3(3, 6, -6), cam.position);
		// Its forward points at the target.
		Near((target.position - cam.position).normalized, cam.forward);
		// Turned 90°, the target swings the camera around it on a circle of radius 10, partway
		// after one step. It ends at x 3 − 10 = −7.
		target.eulerAngles = new Vector3(0, 90, 0);
		Host.Step();
		Assert.Equal(10, new Vector2(cam.position.x - 3, cam.position.z - 4).magnitude, 3);
		Assert.True(cam.position.z > -6);
		Host.Run(3);
		Near(new Vector3(-7, 6, 4), cam.position);
	}

	[Fact]
	public void WeatherRidesAboveItsCameraAndRotatorsTurn()
	{
		var cam = new GameObject("camera").transform;
		cam.position = new Vector3(1, 2, 3);
		var rain = new GameObject("rain").AddComponent<weather>();
		rain.myCamTrans = cam;
		var spinner = new GameObject("spinner").AddComponent<Rotate>();
		spinner.speed = new Vector3(0, 90, 0);
		var simple = new GameObject("simple").AddComponent<SimpleRotate>();
		Host.Run(1);
		// The rain sits 6 above the camera, at 2 + 6 = 8.
		Near(new Vector3(1, 8, 3), rain.transform.position);
		// A 90°/s spin for one second turns forward from +z to +x.
		Near(Vector3.right, spinner.transform.forward);
		Turned(new Vector3(20, 15, 5) * Time.time, simple.transform);
		// Turned 90° from the effect, the camera shifts it 30 along x.
		cam.eulerAngles = new Vector3(0, 90, 0);
		Host.Step();
		Near(new Vector3(31, 8, 3), rain.transform.position);
	}

	[Fact]
	public void AnimationMixingCrossfadeRunsFromTheAxisAndShootsUpperBodyOnlyWhileRunning()
	{
		var go = new GameObject("soldier");
		// The hierarchy is soldier/mover/gun plus mover/roothandle/spine1, so the upper-body mix
		// can reach gun and spine1.
		var gun = Child(Child(go.transform, "mover"), "gun");
		var spine = Child(Child(gun.parent, "roothandle"), "spine1");
		var anim = go.AddComponent<Animation>();
		go.AddComponent<AnimationMixingCrossfade>();
		Host.SetButton("Fire1", true);
		Host.Step();
		// Firing while idle plays the full-body shoot on top of idle.
		Assert.True(anim.IsPlaying("idle") && anim.IsPlaying("shoot") && !anim.IsPlaying("run"));
		Host.SetButton("Fire1", false);
		Host.SetAxis("Vertical", -0.5f);
		Host.Step();
		Assert.True(anim.IsPlaying("run") && !anim.IsPlaying("idle"));
		// A negative Vertical runs the clip backwards, at speed −1.
		Assert.Equal(-1, anim["run"].speed);
		Host.SetButton("Fire1", true);
		Host.Step();
		// Firing while running switches to shootUpperBody, mixed on gun and spine1 only.
		Assert.True(anim.IsPlaying("shootUpperBody") && anim.IsPlaying("run") && !anim.IsPlaying("shoot"));
		Assert.Equal(new[] { gun, spine }, anim["shootUpperBody"].mixingTransforms);
		Host.SetButton("Jump", true);
		Host.Step();
		Assert.True(anim.IsPlaying("jump"));
	}

	[Fact]
	public void ConveyorBeltLoopsItsClipAndOnlyDisplayOnMobileHidesItsPartsOffAPhone()
	{
		var belt = new GameObject("belt");
		belt.AddComponent<MeshRenderer>();
		var conveyor = new GameObject("conveyor").AddComponent<conveyorBelt>();
		conveyor.du = belt;
		// A scroll speed of 0.5 gives a looping clip 1 / 0.5 = 2 long.
		conveyor.scrollSpeed = 0.5f;
		Component[] Hud()
		{
			var hud = new GameObject("hud");
			var parts = new Component[] { hud.AddComponent<GUIText>(), Child(hud.transform, "icon").gameObject.AddComponent<MeshRenderer>(), Child(hud.transform, "label").gameObject.AddComponent<GUIText>() };
			hud.AddComponent<OnlyDisplayOnMobile>();
			// One step lets OnlyDisplayOnMobile start.
			Host.Step();
			return parts;
		}
		var shown = Hud();
		Assert.True(belt.animation.IsPlaying("test"));
		Assert.Equal(WrapMode.Loop, belt.animation.wrapMode);
		Assert.Equal(2, belt.animation["test"].clip.length);
		// Off a phone it logs "ENABLED:False" and then one "   Disabled" line for each of the
		// three parts.
		Assert.Equal(new[] { "ENABLED:False", "   Disabled", "   Disabled", "   Disabled" }, Host.Log.GetRange(Host.Log.Count - 4, 4));
		Assert.All(shown, c => Assert.False(c is Renderer r ? r.enabled : ((Behaviour)c).enabled));
		// On Android a new hud keeps every part enabled.
		Application.platform = RuntimePlatform.Android;
		Assert.All(Hud(), c => Assert.True(c is Renderer r ? r.enabled : ((Behaviour)c).enabled));
	}

	[Fact]
	public void NoGoBackWallMovesToTheStreetAndShowsItsTextOnlyWhileThePlayerIsInside()
	{
		var street = new GameObject("Street").transform;
		street.position = new Vector3(0, 0, 50);
		Child(street, "carPos1").localPosition = new Vector3(2, 0, 3);
		var text = new GameObject("noGoBackText");
		var go = new GameObject("noGoBackWall");
		go.SetActive(false);
		var wall = go.AddComponent<noGoBackWall>();
		wall.textObject = text;
		go.SetActive(true);
		// The text is hidden as soon as the wall wakes.
		Assert.False(text.active);
		Host.Run(0.9f);
		Assert.Equal(Vector3.zero, go.transform.position);
		Host.Run(0.2f);
		// Just after 1 s the wall jumps to Street/carPos1's world position: (0, 0, 50) + (2, 0, 3)
		// = (2, 0, 53).
		Assert.Equal(new Vector3(2, 0, 53), go.transform.position);
		var player = new GameObject("player").AddComponent<CharacterController>();
		var zombie = new GameObject("zombie").AddComponent<CharacterController>();
		// Only the collider named player changes the text; the zombie's enter and exit are
		// ignored.
		wall.OnTriggerEnter(zombie);
		Assert.False(text.active);
		wall.OnTriggerEnter(player);
		wall.OnTriggerExit(zombie);
		Assert.True(text.active);
		wall.OnTriggerExit(player);
		Assert.False(text.active);
	}
}
