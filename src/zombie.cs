/*
 * Drives one zombie enemy in a Unity scene. It rolls a random class with level-scaled stats, idles
 * or wanders, spots and chases the player, attacks on a timer, dies into a physics ragdoll, and is
 * later teleported near the player and reused. Update handles per-frame movement, death and spot
 * sounds, and LateUpdate adds a hit wobble to the spine bone. SetZombieState (every 0.5 s),
 * SetAnimationState and DistanceToWander run on InvokeRepeating timers that Main starts. Those
 * timers write zombieState, playerSpotted, playerDistance and playerDirection, which the per-frame
 * code reads, so frame code acts on values up to half a second old. Everything depends on the
 * references Start looks up by name.
 */
using System;

[Serializable]
public class zombie : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// 1, 2 or 3, rolled in Start and on every respawn. It selects speed, energy, damage, body
	/// scale, death clip and moan set, and for class 2 the walk2 chase animation instead of sprint.
	/// </summary>
	private int zombieClass;
	/// <summary>
	/// Positive values mean alive: 1 idle, 2 wandering, 3 chasing, 4 in attack range. 0 marks
	/// energy gone, -1 means the death handling has run, and -2 means stopped and ready for
	/// ReinitializeZombie.
	/// </summary>
	private int zombieState;
	private int zombieCState;
	private bool zombieRagdoll;
	private bool zombieRagdollOn;
	private bool zombieBigFight;
	/// <summary>
	/// Rotation speeds are multiplied by deltaTime and used as Lerp weights: 3 while chasing, 1
	/// while wandering.
	/// </summary>
	private int zombieRotateSpeed;
	private int zombieHalfRotateSpeed;
	private int zombieWalkSpeed;
	/// <summary>
	/// Wander speed, recomputed as an eighth of zombieWalkSpeed truncated to int.
	/// </summary>
	private int zombieHalfWalkSpeed;
	/// <summary>
	/// Hit points. DamageZombie may push this below zero, and only a value under zero, not exactly
	/// zero, starts death in Update.
	/// </summary>
	private int zombieEnergy;
	private int zombieDamage;
	/// <summary>
	/// Level read from PlayerPrefs. It raises speed, energy and damage and scales the kill reward.
	/// </summary>
	private int zombieLevelIndex;
	/// <summary>
	/// Spotting range in units, halved for player index 2. Inside it, or whenever the player fires,
	/// the zombie notices a player in its front half.
	/// </summary>
	private float zombieVisibility;
	/// <summary>
	/// Distance under which the zombie notices the player whatever its facing: 9, or 4.5 for player
	/// index 2.
	/// </summary>
	private float zombieBackDistance;
	private UnityEngine.Vector3 zombieTarget;
	private UnityEngine.Vector3 zombieTargetDir;
	private UnityEngine.Vector3 zombieInitialScale;
	private float zombieTargetDistance;
	private float zombiePlayerAngle;
	private UnityEngine.Quaternion zombieWantedRot;
	private UnityEngine.Quaternion zombieRot;
	private UnityEngine.CharacterController zombieController;
	private bool zombieSleep;
	public  bool zombieAlertThemAll;
	private int zombieAnimIndex;
	private bool zombieWandering;
	private float zombieWanderingTime;
	/// <summary>
	/// Range under which Update switches to attack state 4. Every class sets it to 6.
	/// </summary>
	private int zombiePunchDistance;
	/// <summary>
	/// Attack variant 1 to 4 used by SetAnimationState. It starts in 1..3, so the kick (4) only
	/// appears after a re-roll.
	/// </summary>
	private int zombiePunchRandom;
	private bool zombieToBeDestroyed;
	/// <summary>
	/// zombieHitted and zombieHittedLerpAmount drive the spine wobble in LateUpdate: the weight
	/// rises while hitted, then decays back to zero.
	/// </summary>
	private bool zombieHitted;
	private float zombieHittedLerpAmount;
	private UnityEngine.Quaternion zombieHittedAngle;
	private UnityEngine.Quaternion zombieHittedDestination;
	/// <summary>
	/// Passed to InvokeRepeating in Main as the SetAnimationState interval. The rate is read once
	/// there, so Update later setting 0.5 does not change a timer that is already running.
	/// </summary>
	private float zombieInvokeSpeed;
	private UnityEngine.GameObject zombieManagerRef;
	/// <summary>
	/// Class base stats before level scaling; the scaled values are rebuilt from these on every
	/// class roll.
	/// </summary>
	private int zombieInitialWalkSpeed;
	private int zombieInitialEnergy;
	private int zombieInitialDamage;
	private int zombieInitialPunchDistance;
	private UnityEngine.GameObject zombieObject;
	/// <summary>
	/// Spine1 and pelvis bones, exposed through the getters below. The spine bone also receives the
	/// hit wobble.
	/// </summary>
	private UnityEngine.Transform zombieAttachHitZone;
	private UnityEngine.Transform zombieAttachHitZoneFire;
	private bool zombieCanBloodSplat;
	private bool zombieIsMeleeTarget;
	private bool zombieSpotingScream;
	/// <summary>
	/// Gates that allow one pending moan coroutine, one spot sound per life and one damage
	/// coroutine at a time.
	/// </summary>
	private bool allowMoan;
	private bool allowSpot;
	private int randomMoan;
	private int randomWoosh;
	private int randomSpot;
	private int randomSpawn;
	/// <summary>
	/// Set from outside and only read here. While true, Update and LateUpdate do nothing, and moan
	/// or damage coroutines that start skip their work.
	/// </summary>
	public  bool gamePaused;
	/// <summary>
	/// Once true, the zombie chases in Update. It is set by spotting, by close range, by taking
	/// damage and by some respawns, and cleared on respawn or when the player's energy drops below
	/// zero.
	/// </summary>
	public  bool playerSpotted;
	/// <summary>
	/// Refreshed only in SetZombieState, so Update, SetAnimationState and RagdollOn all use a value
	/// up to 0.5 s old.
	/// </summary>
	private float playerDistance;
	private float playerZombieAngle;
	private float playerZombieDistance;
	/// <summary>
	/// Normalized direction from zombie to player, refreshed with playerDistance.
	/// </summary>
	private UnityEngine.Vector3 playerDirection;
	private UnityEngine.Transform playerTransform;
	private UnityEngine.GameObject currentPlayer;
	private UnityEngine.Vector3 velocity1;
	private UnityEngine.Transform cachedTransform;
	private UnityEngine.Animation cachedAnimation;
	private UnityEngine.Quaternion myQuaternion;
	private UnityEngine.Time myTime;
	private zombieManager myZombieManager;
	private MoneyExpManager myMoneyExpManager;
	private player myPlayer;
	private bool allowDamage;
	/// <summary>
	/// Distance beyond which a zombie the player has passed is respawned; it is also the offset for
	/// far spawns. It is 140..149 after Start and 240 after each respawn.
	/// </summary>
	private int zombieRandomSpawnDistance;
	/// <summary>
	/// Cheat flags, read once by CheckForCheats.
	/// </summary>
	private bool playerGodMode;
	private bool playerInvisible;
	/// <summary>
	/// World position of the intersection object. Respawn directions 2 and 3 centre the sideways x
	/// offset on it.
	/// </summary>
	private UnityEngine.Vector3 intersectionPos;
	private UnityEngine.AudioSource audioSourceSpeech;
	/// <summary>
	/// Source on a cloned child object, used for spot and attack sounds. Moans, deaths and window
	/// breaks use the zombie's own source.
	/// </summary>
	private UnityEngine.AudioSource audioSourceWooshs;
	private UnityEngine.GameObject myAudioSourceWooshs;
	public  UnityEngine.AudioClip zombieDie1;
	public  UnityEngine.AudioClip zombieDie2;
	public  UnityEngine.AudioClip zombieDie3;
	public  UnityEngine.AudioClip zombie_grunt1_1;
	public  UnityEngine.AudioClip zombie_grunt1_2;
	public  UnityEngine.AudioClip zombie_grunt1_3;
	public  UnityEngine.AudioClip zombie_grunt2_1;
	public  UnityEngine.AudioClip zombie_grunt2_2;
	public  UnityEngine.AudioClip zombie_grunt2_3;
	public  UnityEngine.AudioClip zombie_grunt3_1;
	public  UnityEngine.AudioClip zombie_grunt3_2;
	public  UnityEngine.AudioClip zombie_grunt3_3;
	public  UnityEngine.AudioClip zombie_spot1;
	public  UnityEngine.AudioClip zombie_spot2;
	public  UnityEngine.AudioClip zombie_spot3;
	public  UnityEngine.AudioClip zombie_woosh1;
	public  UnityEngine.AudioClip zombie_woosh2;
	public  UnityEngine.AudioClip zombie_woosh3;
	public  UnityEngine.AudioClip zombie_woosh4;
	public  UnityEngine.AudioClip windowBreak;
	public  UnityEngine.AudioClip windowBreak2;
	/// <summary>
	/// Rigidbodies on the biped bones, found in RagdollSetup. They are kinematic while animated and
	/// released to physics in RagdollOn.
	/// </summary>
	private UnityEngine.Rigidbody root;
	private UnityEngine.Rigidbody lhips;
	private UnityEngine.Rigidbody lknee;
	private UnityEngine.Rigidbody lfoot;
	private UnityEngine.Rigidbody rhips;
	private UnityEngine.Rigidbody rknee;
	private UnityEngine.Rigidbody rfoot;
	private UnityEngine.Rigidbody larm;
	private UnityEngine.Rigidbody lelbow;
	private UnityEngine.Rigidbody rarm;
	private UnityEngine.Rigidbody relbow;
	private UnityEngine.Rigidbody mspine;
	private UnityEngine.Rigidbody head;
	/// <summary>
	/// Public and not set in this class. On death it is hung under the bone root so the visible
	/// mesh follows the ragdoll, and on respawn it is moved back under the zombie.
	/// </summary>
	public  UnityEngine.Transform meshTransform;
	/// <summary>
	/// Field defaults; Start overwrites most stats. Unity's int Random.Range excludes the upper
	/// bound, so visibility starts at 35..49, wandering time at 7..13 seconds and the punch variant
	/// at 1..3.
	/// </summary>
	public zombie()
	{
		zombieClass = 1;
		zombieState = 1;
		zombieCState = -10;
		zombieRotateSpeed = 3;
		zombieHalfRotateSpeed = 1;
		zombieWalkSpeed = 6;
		zombieHalfWalkSpeed = 3;
		zombieEnergy = 10;
		zombieDamage = 5;
		zombieLevelIndex = 1;
		zombieVisibility = UnityEngine.Mathf.Round(UnityEngine.Random.Range(35, 50));
		zombieBackDistance = 9f;
		zombieTarget = new UnityEngine.Vector3(0, 0, 0);
		zombieTargetDir = new UnityEngine.Vector3(0, 0, 0);
		zombieInitialScale = new UnityEngine.Vector3(0, 0, 0);
		zombieAnimIndex = 1;
		zombieWanderingTime = UnityEngine.Mathf.Round(UnityEngine.Random.Range(7, 14));
		zombiePunchDistance = 10;
		zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
		zombieHittedAngle = UnityEngine.Quaternion.identity;
		zombieHittedDestination = UnityEngine.Quaternion.identity;
		zombieInvokeSpeed = 0.1f;
		zombieInitialWalkSpeed = 5;
		zombieInitialEnergy = 100;
		zombieInitialDamage = 20;
		zombieInitialPunchDistance = 7;
		zombieCanBloodSplat = true;
		zombieIsMeleeTarget = true;
		allowMoan = true;
		allowSpot = true;
		randomMoan = 1;
		randomWoosh = 1;
		randomSpot = 1;
		randomSpawn = 1;
		playerDirection = new UnityEngine.Vector3(0, 0, 0);
		velocity1 = new UnityEngine.Vector3(0, 0, 0);
		allowDamage = true;
		zombieRandomSpawnDistance = 100;
		intersectionPos = new UnityEngine.Vector3(0, 0, 0);
	}

	public virtual void Start()
	{
		gameObject.tag = "zombies";
		cachedTransform = transform;
		cachedAnimation = animation;
		zombieObject = gameObject;
		// Reseeds Unity's shared generator from the clock, e.g. 1.2345 s gives seed 12345. This
		// resets the sequence for every user of UnityEngine.Random, not just this zombie.
		UnityEngine.Random.seed = (int)(UnityEngine.Time.realtimeSinceStartup * 10000);
		// These lookups need objects named player, zombieManagerP and zMoneyExpManager in the
		// scene. Find returns null for a missing name, and the dereferences that follow would then
		// throw.
		currentPlayer = UnityEngine.GameObject.Find("player");
		zombieManagerRef = UnityEngine.GameObject.Find("zombieManagerP");
		myZombieManager = zombieManagerRef.GetComponent(typeof(zombieManager)) as zombieManager;
		myMoneyExpManager = (MoneyExpManager)UnityEngine.GameObject.Find("zMoneyExpManager").GetComponent(typeof(MoneyExpManager)) as MoneyExpManager;
		myPlayer = currentPlayer.GetComponent(typeof(player)) as player;
		playerTransform = currentPlayer.transform;
		// Each zombie clones the template woosh source, sets it to world height 5 and parents it,
		// so its sounds move with the zombie.
		myAudioSourceWooshs = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.GameObject.Find("zAudioSourceWooshsObj"), cachedTransform.position, UnityEngine.Quaternion.identity);
		myAudioSourceWooshs.transform.position = cachedTransform.position;
		int startRotation;
		UnityEngine.Vector3 wooshPosition = myAudioSourceWooshs.transform.position;
		wooshPosition.y = 5;
		myAudioSourceWooshs.transform.position = wooshPosition;
		myAudioSourceWooshs.transform.parent = cachedTransform;
		audioSourceWooshs = myAudioSourceWooshs.GetComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource;
		audioSourceWooshs.clip = zombie_grunt1_1;
		audioSourceSpeech = audio;
		audioSourceWooshs.clip = zombie_grunt1_1;
		audioSourceWooshs.volume = 0.5f;
		audioSourceWooshs.maxDistance = 50;
		zombieAttachHitZone = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1").transform;
		zombieAttachHitZoneFire = cachedTransform.Find("Bip01/Bip01 Pelvis").transform;
		// Random starting yaw of 0..359 degrees.
		startRotation = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 360));
		cachedTransform.Rotate(new UnityEngine.Vector3(0, startRotation, 0));
		cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
		// Int Range(0,2) yields 0 or 1, so this is a coin flip between wandering and idling with
		// idle animation 1 or 2.
		if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
		{
			zombieWandering = true;
		}
		else
		{
			zombieAnimIndex = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3));
		}
		zombieRandomSpawnDistance = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(140, 150));
		zombieController = (UnityEngine.CharacterController)GetComponent(typeof(UnityEngine.CharacterController));
		// RagdollSetup needs cachedTransform and zombieController, both assigned above, and it
		// leaves the bones kinematic.
		RagdollSetup();
		// Player index 2 halves both ranges, e.g. a visibility of 40 becomes 20 and the back
		// distance becomes 4.5.
		if (UnityEngine.PlayerPrefs.GetInt("playerIndex") == 2)
		{
			zombieVisibility = zombieVisibility * 0.5f;
			zombieBackDistance = zombieBackDistance * 0.5f;
		}
		zombieLevelIndex = UnityEngine.PlayerPrefs.GetInt("Level Index", 1);
		zombieClass = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
		zombieInitialScale = cachedTransform.localScale;
		UnityEngine.Vector3 scale;
		// Each scale axis is written through a copy because localScale is a struct. The values are
		// absolute, so a later re-roll replaces the scale rather than compounding it.
		if (zombieClass == 1)
		{
			zombieWalkSpeed = 17;
			zombieEnergy = 60;
			zombieDamage = 5;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.y = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.x = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.63f;
			cachedTransform.localScale = scale;
		}
		else if (zombieClass == 2)
		{
			zombieWalkSpeed = 12;
			zombieEnergy = 100;
			zombieDamage = 9;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.x = 0.675f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.y = 0.6625f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.675f;
			cachedTransform.localScale = scale;
		}
		else
		{
			zombieWalkSpeed = 20;
			zombieEnergy = 30;
			zombieDamage = 3;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.y = 0.6725f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.x = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.63f;
			cachedTransform.localScale = scale;
		}
		zombieInitialWalkSpeed = zombieWalkSpeed;
		zombieInitialEnergy = zombieEnergy;
		zombieInitialDamage = zombieDamage;
		zombieInitialPunchDistance = zombiePunchDistance;
		// Speed uses integer division: level 3 adds 75/100 = 0, level 4 adds 1. For class 1 at
		// level 10: speed 17 + 2 = 19, energy 60 + 20 = 80, damage 5 + Round(1.5) = 7, since
		// Mathf.Round sends halves to the even number.
		zombieWalkSpeed = (int)(zombieInitialWalkSpeed + UnityEngine.Mathf.Round(zombieLevelIndex * 25 / 100));
		zombieEnergy = (int)(zombieInitialEnergy + UnityEngine.Mathf.Round(zombieLevelIndex * 2));
		zombieDamage = (int)(zombieInitialDamage + UnityEngine.Mathf.Round(zombieLevelIndex * 0.15f));
		// For speed 19: 19 * 0.125 = 2.375, truncated to 2.
		zombieHalfWalkSpeed = (int)(zombieWalkSpeed * 0.125f);
		animation["sprint"].speed = 0.75f;
		animation["walk2"].speed = 1.25f;
		// Invoke with zero delay runs on a later frame rather than immediately, clearing the
		// spotted, big-fight and sleep flags.
		Invoke("SetZombiesSpottedToFalse", 0);
		CheckForCheats();
		// Requires an IntersectA1 object with a child named intersection.
		intersectionPos = UnityEngine.GameObject.Find("IntersectA1").transform.Find("intersection").transform.position;
	}

	/// <summary>
	/// Resets the spotted, big-fight and sleep state; scheduled once from Start.
	/// </summary>
	public virtual void SetZombiesSpottedToFalse()
	{
		playerSpotted = false;
		zombieBigFight = false;
		playerSpotted = false;
		zombieBigFight = false;
		zombieSleep = false;
	}

	/// <summary>
	/// Runs after animation each frame, so the wobble overrides the spine rotation just animated.
	/// While hitted, the weight grows by 2 per second and the flag clears once it passes 0.25
	/// (about 0.125 s). After that the weight falls by 1 per second, still pulling toward the same
	/// target, until it reaches zero.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!gamePaused)
		{
			if (zombieHitted && !zombieRagdoll)
			{
				zombieHittedLerpAmount += 2 * UnityEngine.Time.deltaTime;
				if (!(zombieHittedLerpAmount <= 0.25f))
				{
					zombieHitted = false;
				}
				zombieAttachHitZone.localRotation = UnityEngine.Quaternion.Slerp(zombieAttachHitZone.localRotation, zombieHittedDestination, zombieHittedLerpAmount);
			}
			else
			{
				if (!(zombieHittedLerpAmount <= 0))
				{
					zombieHittedLerpAmount -= 1 * UnityEngine.Time.deltaTime;
					zombieAttachHitZone.localRotation = UnityEngine.Quaternion.Slerp(zombieAttachHitZone.localRotation, zombieHittedDestination, zombieHittedLerpAmount);
				}
			}
		}
	}

	public virtual void Update()
	{
		if (!gamePaused)
		{
			if (allowMoan)
			{
				// The coroutine clears allowMoan at once, so at most one moan wait is pending. If
				// it starts while paused, it returns without clearing the flag, and a new one
				// starts next frame.
				StartCoroutine(WaitThenPlayRandomMoan());
			}
			// This frame only records state 0; the death handling below runs on the next frame.
			if (zombieEnergy < 0 && zombieState > 0)
			{
				zombieEnergy = 0;
				zombieState = 0;
			}
			else if (zombieState > 0)
			{
				// Chasing needs a visible player and either this zombie's spotted flag or a horde
				// fight reported by the manager.
				if ((playerSpotted == true && !playerInvisible) || (myZombieManager.GetHordeFight() && !playerInvisible))
				{
					// The spot scream plays once per life, and only if the player is closer than
					// 45.
					if (!(playerDistance >= 45) && allowSpot)
					{
						allowSpot = false;
						randomSpot = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
						if (randomSpot == 1)
						{
							audioSourceWooshs.clip = zombie_spot1;
						}
						else if (randomSpot == 2)
						{
							audioSourceWooshs.clip = zombie_spot2;
						}
						else
						{
							audioSourceWooshs.clip = zombie_spot3;
						}
						audioSourceWooshs.pitch = UnityEngine.Random.Range(0.85f, 1.15f);
						audioSourceWooshs.Play();
					}
					zombieState = 3;
					zombieAlertThemAll = true;
					zombieWantedRot = UnityEngine.Quaternion.LookRotation(playerDirection);
					// Turns toward the stored player direction and moves along it at
					// zombieWalkSpeed units per second through the CharacterController, which
					// handles collisions.
					cachedTransform.localRotation = UnityEngine.Quaternion.Lerp(cachedTransform.localRotation, zombieWantedRot, UnityEngine.Time.deltaTime * zombieRotateSpeed);
					zombieController.Move((playerDirection * UnityEngine.Time.deltaTime) * zombieWalkSpeed);
					// Each frame the state is rewritten to 3 and then, if in range, to 4, so
					// SetAnimationState sees 4 only while the last measured distance is inside
					// punch range.
					if (!(playerDistance >= zombiePunchDistance))
					{
						zombieState = 4;
					}
				}
				else if (!(playerDistance >= zombieBackDistance))
				{
					// The player is too close to go unnoticed. Spotted is set here even if the
					// zombie faces away, and the chase starts next frame.
					zombieWandering = false;
					playerSpotted = true;
				}
				else if (zombieWandering == true)
				{
					// The zombie keeps walking along the direction picked by DistanceToWander
					// until the next pick; it does not stop at the target point.
					zombieState = 2;
					zombieWantedRot = UnityEngine.Quaternion.LookRotation(zombieTargetDir);
					cachedTransform.localRotation = UnityEngine.Quaternion.Lerp(cachedTransform.localRotation, zombieWantedRot, UnityEngine.Time.deltaTime * zombieHalfRotateSpeed);
					zombieController.Move((zombieTargetDir * UnityEngine.Time.deltaTime) * zombieHalfWalkSpeed);
				}
				else
				{
					zombieState = 1;
				}
				zombieInvokeSpeed = 0.5f;
			}
			else if (zombieState == 0)
			{
				// Runs once, because the state moves to -1 below. Turning off controller
				// collisions stops the dying body from blocking movement.
				zombieController.detectCollisions = false;
				if (zombieClass == 1)
				{
					audioSourceSpeech.clip = zombieDie1;
				}
				else if (zombieClass == 2)
				{
					audioSourceSpeech.clip = zombieDie2;
				}
				else
				{
					audioSourceSpeech.clip = zombieDie3;
				}
				audioSourceSpeech.pitch = UnityEngine.Random.Range(0.85f, 1.15f);
				audioSourceSpeech.Play();
				// Reports the kill and pays 15 per level plus the class's base energy, e.g. class
				// 2 at level 3 pays 45 + 100 = 145.
				myZombieManager.SetZombieKilled(1);
				myMoneyExpManager.AddMoney(15 * zombieLevelIndex + zombieInitialEnergy);
				zombieState = -1;
				cachedAnimation.CrossFade("die1");
				if (zombieRagdollOn)
				{
					// The mesh is lifted out, the bone root detached, and the mesh hung under the
					// root. The visible body then follows the ragdoll and stays in the scene when
					// RagdollOn deactivates the zombie object.
					meshTransform.parent = null;
					root.transform.parent = null;
					meshTransform.parent = root.transform;
				}
				// Starts the cleanup chain: a layer change after 1 s, then StopZombieAnims 6 s
				// after that. ReinitializeZombie cancels both.
				Invoke("ChangeZombieLayer", 1);
				RagdollOn();
			}
		}
	}

	/// <summary>
	/// Moves the object to layer 2, Unity's built-in Ignore Raycast layer, then schedules the final
	/// stop.
	/// </summary>
	public virtual void ChangeZombieLayer()
	{
		zombieObject.layer = 2;
		Invoke("StopZombieAnims", 6);
	}

	/// <summary>
	/// Final step of death. State -2 lets SetZombieState reuse the zombie, and RagdollOff freezes
	/// the bones where they lie and turns their collisions off. Without a ragdoll, the object is
	/// only deactivated.
	/// </summary>
	public virtual void StopZombieAnims()
	{
		if (!zombieRagdollOn)
		{
			zombieObject.active = false;
		}
		zombieState = -2;
		cachedAnimation.Stop();
		RagdollOff();
	}

	/// <summary>
	/// Repeats every zombieWanderingTime seconds, but only idle or wandering zombies act. Int
	/// Range(-40,41) offsets x and z by -40..40 at the zombie's own height, and Update moves along
	/// the normalized direction. A coin flip then keeps wandering or switches to idle with a fresh
	/// idle animation.
	/// </summary>
	public virtual void DistanceToWander()
	{
		if (zombieState == 1 || zombieState == 2)
		{
			zombieTarget.y = cachedTransform.position.y;
			zombieTarget.x = cachedTransform.position.x + UnityEngine.Random.Range(-40, 41);
			zombieTarget.z = cachedTransform.position.z + UnityEngine.Random.Range(-40, 41);
			zombieTargetDistance = UnityEngine.Vector3.Distance(cachedTransform.position, zombieTarget);
			zombieTargetDir = zombieTarget - cachedTransform.position;
			zombieTargetDir.Normalize();
			if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
			{
				zombieWandering = true;
			}
			else
			{
				zombieState = 1;
				zombieWandering = false;
				zombieAnimIndex = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3));
			}
		}
	}

	/// <summary>
	/// Waits 2..7 whole seconds (int Range), then picks one of three grunts for the zombie's class.
	/// It plays the grunt only if the speech source is silent. allowMoan is re-armed even when
	/// playback was skipped.
	/// </summary>
	public virtual System.Collections.IEnumerator WaitThenPlayRandomMoan()
	{
		if (!gamePaused)
		{
			allowMoan = false;
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Mathf.Round(UnityEngine.Random.Range(2, 8)));
			randomMoan = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
			if (zombieClass == 1)
			{
				if (randomMoan == 1)
				{
					audioSourceSpeech.clip = zombie_grunt1_1;
				}
				else if (randomMoan == 2)
				{
					audioSourceSpeech.clip = zombie_grunt1_2;
				}
				else
				{
					audioSourceSpeech.clip = zombie_grunt1_3;
				}
			}
			else if (zombieClass == 2)
			{
				if (randomMoan == 1)
				{
					audioSourceSpeech.clip = zombie_grunt2_1;
				}
				else if (randomMoan == 2)
				{
					audioSourceSpeech.clip = zombie_grunt2_2;
				}
				else
				{
					audioSourceSpeech.clip = zombie_grunt2_3;
				}
			}
			else if (randomMoan == 1)
			{
				audioSourceSpeech.clip = zombie_grunt3_1;
			}
			else if (randomMoan == 2)
			{
				audioSourceSpeech.clip = zombie_grunt3_2;
			}
			else
			{
				audioSourceSpeech.clip = zombie_grunt3_3;
			}
			if (!audioSourceSpeech.isPlaying)
			{
				audioSourceSpeech.pitch = UnityEngine.Random.Range(0.85f, 1.15f);
				audioSourceSpeech.Play();
			}
			allowMoan = true;
		}
	}

	/// <summary>
	/// Maps zombieState to a cross-faded animation on the timer Main starts, and in state 4 also
	/// launches attacks. Every clip loops except the kick, which ping-pongs.
	/// </summary>
	public virtual void SetAnimationState()
	{
		if (zombieState == 1)
		{
			// Close to the player, idlers use idle3; farther away they use idle1 or idle2 as
			// rolled.
			if (!(playerDistance >= 20))
			{
				cachedAnimation.CrossFade("idle3");
				cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
			}
			else
			{
				cachedAnimation.CrossFade("idle" + zombieAnimIndex);
				cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
			}
		}
		else if (zombieState == 2)
		{
			cachedAnimation.CrossFade("walk1");
			cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
		}
		else if (zombieState == 3)
		{
			if (zombieClass == 2)
			{
				cachedAnimation.CrossFade("walk2");
				cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
			}
			else
			{
				cachedAnimation.CrossFade("sprint");
				cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
			}
		}
		else if (zombieState == 4)
		{
			// The fight ends once the player's energy is below zero: back to idle and no longer
			// spotted.
			if (myPlayer.GetPlayerEnergy() < 0)
			{
				zombieState = 1;
				playerSpotted = false;
			}
			else if (zombiePunchRandom == 1)
			{
				// Variant 1 uses a fixed reach of 9, while the others use zombiePunchDistance. If
				// the player is out of the chosen variant's reach, nothing plays this tick.
				if (!(playerDistance >= 9))
				{
					cachedAnimation.CrossFade("hit_left");
					cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
					if (allowDamage)
					{
						// The variant is re-rolled over 1..4 after each attack. allowDamage stays
						// false until DamagePlayer finishes, so at most one hit is pending and
						// hits land at least a second apart.
						zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 5));
						allowDamage = false;
						StartCoroutine(DamagePlayer(1, zombieDamage));
					}
				}
			}
			else if (zombiePunchRandom == 2)
			{
				if (!(playerDistance >= zombiePunchDistance))
				{
					cachedAnimation.CrossFade("hit_right");
					cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
					if (allowDamage)
					{
						zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 5));
						allowDamage = false;
						StartCoroutine(DamagePlayer(1, zombieDamage));
					}
				}
			}
			else if (zombiePunchRandom == 3)
			{
				if (!(playerDistance >= zombiePunchDistance))
				{
					cachedAnimation.CrossFade("hit_right_left");
					cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
					if (allowDamage)
					{
						zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 5));
						allowDamage = false;
						StartCoroutine(DamagePlayer(1, zombieDamage));
					}
				}
			}
			else if (!(playerDistance >= zombiePunchDistance))
			{
				cachedAnimation.CrossFade("rightkick");
				cachedAnimation.wrapMode = UnityEngine.WrapMode.PingPong;
				if (allowDamage)
				{
					zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 5));
					allowDamage = false;
					StartCoroutine(DamagePlayer(1, zombieDamage));
				}
			}
		}
	}

	/// <summary>
	/// A delayed hit. It waits waitTime seconds, damages the player unless god mode is on, plays
	/// one of four woosh clips at a random pitch, and re-arms allowDamage. The pause check happens
	/// only at the start, so pausing during the wait does not stop the hit.
	/// </summary>
	public virtual System.Collections.IEnumerator DamagePlayer(float waitTime, int damage)
	{
		// If the game is paused when this starts, the hit is skipped and only allowDamage is re-armed.
		if (!gamePaused)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			if (!playerGodMode)
			{
				myPlayer.DamagePlayer(damage);
				myPlayer.PlayPainSounds();
			}
			// Int Range(1,5) gives 1..4, one per woosh clip.
			randomWoosh = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 5));
			if (randomWoosh == 1)
			{
				audioSourceWooshs.clip = zombie_woosh1;
			}
			else if (randomWoosh == 2)
			{
				audioSourceWooshs.clip = zombie_woosh2;
			}
			else if (randomWoosh == 3)
			{
				audioSourceWooshs.clip = zombie_woosh3;
			}
			else
			{
				audioSourceWooshs.clip = zombie_woosh4;
			}
			audioSourceWooshs.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
			audioSourceWooshs.Play();
			allowDamage = true;
		}
		else
		{
			allowDamage = true;
		}
	}

	public virtual void SetZombieState()
	{
		// Runs every 0.5 s. Every other method that reads playerDistance or playerDirection
		// depends on this refresh.
		playerDistance = UnityEngine.Vector3.Distance(cachedTransform.position, playerTransform.position);
		playerDirection = playerTransform.position - cachedTransform.position;
		playerDirection.Normalize();
		// Respawn needs the player farther than zombieRandomSpawnDistance and past the zombie
		// along the manager's axis: direction 1 means larger x, 2 larger z, 3 smaller z. This
		// applies in any state, including dying or dead.
		if (!(playerDistance <= zombieRandomSpawnDistance) && myZombieManager.GetZombieRespawnDir() == 1 && !(playerTransform.position.x <= cachedTransform.position.x))
		{
			ReinitializeZombie();
		}
		else if (!(playerDistance <= zombieRandomSpawnDistance) && myZombieManager.GetZombieRespawnDir() == 2 && !(playerTransform.position.z <= cachedTransform.position.z))
		{
			ReinitializeZombie();
		}
		else if (!(playerDistance <= zombieRandomSpawnDistance) && myZombieManager.GetZombieRespawnDir() == 3 && !(playerTransform.position.z >= cachedTransform.position.z))
		{
			ReinitializeZombie();
		}
		else if (!(playerDistance <= 140) && zombieState > 0)
		{
			// A living zombie sleeps beyond 140. Between 100 and 140 neither branch runs, so the
			// previous sleep flag stays.
			zombieSleep = true;
		}
		else if (!(playerDistance > 100) && zombieState > 0)
		{
			zombieSleep = false;
			// Seen when inside visibility range or whenever the player is firing, but only if the
			// player lies less than 90 degrees from the zombie's forward direction.
			if (playerDistance < zombieVisibility || myPlayer.GetPlayerIsFiring())
			{
				zombiePlayerAngle = UnityEngine.Vector3.Angle(playerDirection, cachedTransform.forward);
				playerZombieAngle = UnityEngine.Vector3.Angle(cachedTransform.forward, playerDirection);
				if (!(zombiePlayerAngle >= 90))
				{
					playerSpotted = true;
					SetZombieBigFight();
				}
			}
		}
		// A stopped corpse is reused once asleep or during a horde fight. zombieSleep is only
		// updated while alive, so it keeps its value from before death.
		if (zombieState == -2)
		{
			if (zombieSleep == true || myZombieManager.GetHordeFight())
			{
				ReinitializeZombie();
			}
		}
	}

	/// <summary>
	/// Copies the manager's big-fight flag into this zombie, where ReinitializeZombie uses it to
	/// choose spawn patterns. It also passes this zombie's alert flag to the manager and asks the
	/// manager to pick an inactive zombie.
	/// </summary>
	public virtual void SetZombieBigFight()
	{
		zombieBigFight = myZombieManager.zombieBigFight;
		myZombieManager.zombieAlertThemAll = zombieAlertThemAll;
		myZombieManager.PickInactiveZombie();
	}

	public virtual bool GetZombieBigFight()
	{
		return zombieBigFight;
	}

	/// <summary>
	/// Reuses this zombie: cancels the death timers, reactivates it, resets alert and gate flags,
	/// reattaches the ragdoll, teleports it relative to the player, and rerolls facing, idle or
	/// wander, class and stats.
	/// </summary>
	public virtual void ReinitializeZombie()
	{
		CancelInvoke("ChangeZombieLayer");
		CancelInvoke("StopZombieAnims");
		zombieObject.active = true;
		// Int Range with equal bounds returns that bound, so from now on the distance is 240.
		zombieRandomSpawnDistance = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(240, 240));
		zombiePunchRandom = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
		zombieObject.layer = 0;
		zombieAlertThemAll = false;
		zombieToBeDestroyed = false;
		playerSpotted = false;
		zombieCanBloodSplat = true;
		allowMoan = true;
		allowSpot = true;
		allowDamage = true;
		// Moves the zombie to where the mesh lies, then re-parents the bone root and mesh under
		// it, undoing the split made at death.
		if (zombieRagdollOn)
		{
			meshTransform.parent = null;
			cachedTransform.position = meshTransform.position;
			root.transform.parent = cachedTransform;
			meshTransform.parent = cachedTransform;
		}
		UnityEngine.Vector3 spawnPosition;
		// Spawn points are based on the player's position. Direction 1 offsets along x and sets z
		// to an absolute value in -50..49; directions 2 and 3 offset along z and place x around
		// intersectionPos. A far spawn is 21 above the player and zombieRandomSpawnDistance - 10
		// along the axis, e.g. player x 100 gives x 330. A near spawn is 21..39 above, 5..9 along
		// the axis and off to one side, and plays a window-break clip.
		if (myZombieManager.GetZombieRespawnDir() == 1)
		{
			// In a big fight, a coin flip spawns the zombie ahead or behind along the axis. Ahead
			// is far in 1 of 3 rolls (int Range(1,4) gives 1..3); behind is far with even odds.
			if (zombieBigFight)
			{
				if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.x = spawnPosition.x + zombieRandomSpawnDistance - 10;
						spawnPosition.z = UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.x = spawnPosition.x + UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.z = UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.z = UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.x = spawnPosition.x - zombieRandomSpawnDistance + 10;
						spawnPosition.z = UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.x = spawnPosition.x - UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.z = UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.z = UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
			}
			else
			{
				spawnPosition = playerTransform.position;
				// Outside a big fight, player index 2 always gets a far spawn ahead. Otherwise 5
				// of 6 rolls spawn far ahead, and the sixth spawns near with the player already
				// spotted.
				if (myPlayer.GetPlayerIndex() != 2)
				{
					randomSpawn = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 7));
					if (randomSpawn != 6)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.x = spawnPosition.x + zombieRandomSpawnDistance - 10;
						spawnPosition.z = UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						playerSpotted = true;
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.x = spawnPosition.x + UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.z = UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.z = UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition.y = spawnPosition.y + 21;
					spawnPosition.x = spawnPosition.x + zombieRandomSpawnDistance - 10;
					spawnPosition.z = UnityEngine.Random.Range(-50, 50);
					cachedTransform.position = spawnPosition;
				}
			}
		}
		else if (myZombieManager.GetZombieRespawnDir() == 2)
		{
			// Same patterns as direction 1, along +z, with x around intersectionPos.x.
			if (zombieBigFight)
			{
				if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z + zombieRandomSpawnDistance - 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z + UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z - zombieRandomSpawnDistance + 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z - UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
			}
			else
			{
				spawnPosition = playerTransform.position;
				if (myPlayer.GetPlayerIndex() != 2)
				{
					randomSpawn = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 7));
					if (randomSpawn != 6)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z + zombieRandomSpawnDistance - 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						playerSpotted = true;
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z + UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition.y = spawnPosition.y + 21;
					spawnPosition.z = spawnPosition.z + zombieRandomSpawnDistance - 10;
					spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					cachedTransform.position = spawnPosition;
				}
			}
		}
		else if (myZombieManager.GetZombieRespawnDir() == 3)
		{
			// Same patterns mirrored along -z.
			if (zombieBigFight)
			{
				if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z - zombieRandomSpawnDistance + 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z - UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition = playerTransform.position;
					if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z + zombieRandomSpawnDistance - 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z + UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
			}
			else
			{
				spawnPosition = playerTransform.position;
				if (myPlayer.GetPlayerIndex() != 2)
				{
					randomSpawn = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 7));
					if (randomSpawn != 6)
					{
						spawnPosition.y = spawnPosition.y + 21;
						spawnPosition.z = spawnPosition.z - zombieRandomSpawnDistance + 10;
						spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					}
					else
					{
						playerSpotted = true;
						spawnPosition.y = spawnPosition.y + UnityEngine.Random.Range(21, 40);
						spawnPosition.z = spawnPosition.z - UnityEngine.Random.Range(5, 10);
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, -30);
						}
						else
						{
							spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(50, 30);
						}
						if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3)) == 1)
						{
							audioSourceSpeech.clip = windowBreak;
						}
						else
						{
							audioSourceSpeech.clip = windowBreak2;
						}
						audioSourceSpeech.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
						audioSourceSpeech.Play();
					}
					cachedTransform.position = spawnPosition;
				}
				else
				{
					spawnPosition.y = spawnPosition.y + 21;
					spawnPosition.z = spawnPosition.z - zombieRandomSpawnDistance + 10;
					spawnPosition.x = intersectionPos.x + UnityEngine.Random.Range(-50, 50);
					cachedTransform.position = spawnPosition;
				}
			}
		}
		// For any other direction value the position is unchanged and only these rolls apply.
		// Rotate is relative, so this random yaw adds to the current facing.
		float randomRotation = UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 360));
		cachedTransform.Rotate(new UnityEngine.Vector3(0, randomRotation, 0));
		cachedAnimation.wrapMode = UnityEngine.WrapMode.Loop;
		// The coin flip sets the state directly, so the zombie is alive again from this point.
		if (UnityEngine.Mathf.Round(UnityEngine.Random.Range(0, 2)) == 1)
		{
			zombieWandering = true;
			zombieState = 2;
		}
		else
		{
			zombieAnimIndex = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 3));
			zombieState = 1;
		}
		// The class re-roll refills energy, so a respawned zombie starts at full strength.
		zombieClass = (int)UnityEngine.Mathf.Round(UnityEngine.Random.Range(1, 4));
		UnityEngine.Vector3 scale;
		if (zombieClass == 1)
		{
			zombieWalkSpeed = 17;
			zombieEnergy = 60;
			zombieDamage = 5;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.y = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.x = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.63f;
			cachedTransform.localScale = scale;
		}
		else if (zombieClass == 2)
		{
			zombieWalkSpeed = 12;
			zombieEnergy = 100;
			zombieDamage = 9;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.x = 0.675f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.y = 0.6625f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.675f;
			cachedTransform.localScale = scale;
		}
		else
		{
			zombieWalkSpeed = 20;
			zombieEnergy = 30;
			zombieDamage = 3;
			zombiePunchDistance = 6;
			scale = cachedTransform.localScale;
			scale.y = 0.6725f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.x = 0.63f;
			cachedTransform.localScale = scale;
			scale = cachedTransform.localScale;
			scale.z = 0.63f;
			cachedTransform.localScale = scale;
		}
		zombieInitialWalkSpeed = zombieWalkSpeed;
		zombieInitialEnergy = zombieEnergy;
		zombieInitialDamage = zombieDamage;
		zombieInitialPunchDistance = zombiePunchDistance;
		// Same level scaling as in Start.
		zombieWalkSpeed = (int)(zombieInitialWalkSpeed + UnityEngine.Mathf.Round(zombieLevelIndex * 25 / 100));
		zombieEnergy = (int)(zombieInitialEnergy + UnityEngine.Mathf.Round(zombieLevelIndex * 2));
		zombieDamage = (int)(zombieInitialDamage + UnityEngine.Mathf.Round(zombieLevelIndex * 0.15f));
		zombieInitialPunchDistance = zombiePunchDistance;
		zombieHalfWalkSpeed = (int)(zombieWalkSpeed * 0.125f);
	}

	/// <summary>
	/// True when the player is within angleVal degrees of the zombie's forward and closer than
	/// distanceVal. Distance is measured now, but the direction comes from the last SetZombieState.
	/// Example: angleVal 60, distanceVal 10, player 8 away at 30 degrees gives true.
	/// </summary>
	public virtual bool GetZombieIsMeleeTarget(float angleVal, float distanceVal)
	{
		playerZombieAngle = UnityEngine.Vector3.Angle(cachedTransform.forward, playerDirection);
		playerZombieDistance = UnityEngine.Vector3.Distance(playerTransform.position, cachedTransform.position);
		return !(playerZombieAngle >= angleVal) && !(playerZombieDistance >= distanceVal);
	}

	public virtual void SetZombieIsMeleeTarget(bool value)
	{
		zombieIsMeleeTarget = value;
	}

	/// <summary>
	/// Moves once by speedVec through the CharacterController; the vector is a displacement, not
	/// scaled by deltaTime.
	/// </summary>
	public virtual void AddForceToZombie(UnityEngine.Vector3 speedVec)
	{
		zombieController.Move(speedVec);
	}

	/// <summary>
	/// Finds eleven biped bone rigidbodies by path, gives each a mass of 0.1 and the zombieBody
	/// tag, and leaves them kinematic through RagdollOff. zombieRagdollOn is set true first, so the
	/// lookup runs and every later ragdoll branch is taken.
	/// </summary>
	public virtual void RagdollSetup()
	{
		zombieRagdollOn = true;
		if (zombieRagdollOn)
		{
			root = cachedTransform.Find("Bip01").rigidbody;
			lhips = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh").rigidbody;
			lknee = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf").rigidbody;
			rhips = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh").rigidbody;
			rknee = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf").rigidbody;
			larm = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm").rigidbody;
			lelbow = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm").rigidbody;
			rarm = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm").rigidbody;
			relbow = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm").rigidbody;
			mspine = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1").rigidbody;
			head = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head").rigidbody;
			root.mass = 0.1f;
			lhips.mass = 0.1f;
			lknee.mass = 0.1f;
			rhips.mass = 0.1f;
			rknee.mass = 0.1f;
			larm.mass = 0.1f;
			lelbow.mass = 0.1f;
			rarm.mass = 0.1f;
			relbow.mass = 0.1f;
			mspine.mass = 0.1f;
			head.mass = 0.1f;
			root.tag = "zombieBody";
			lhips.tag = "zombieBody";
			lknee.tag = "zombieBody";
			rhips.tag = "zombieBody";
			rknee.tag = "zombieBody";
			larm.tag = "zombieBody";
			lelbow.tag = "zombieBody";
			rarm.tag = "zombieBody";
			relbow.tag = "zombieBody";
			mspine.tag = "zombieBody";
			head.tag = "zombieBody";
			RagdollOff();
		}
	}

	/// <summary>
	/// Hands the bones to physics. It turns off animation and controller collisions, deactivates
	/// the zombie object, and makes the bones non-kinematic and colliding. It then pushes the spine
	/// according to the player's mounted weapon id.
	/// </summary>
	public virtual void RagdollOn()
	{
		if (zombieRagdollOn)
		{
			zombieRagdoll = true;
			cachedAnimation.enabled = false;
			zombieController.detectCollisions = false;
			zombieObject.active = false;
			root.isKinematic = false;
			lhips.isKinematic = false;
			lknee.isKinematic = false;
			rhips.isKinematic = false;
			rknee.isKinematic = false;
			larm.isKinematic = false;
			lelbow.isKinematic = false;
			rarm.isKinematic = false;
			relbow.isKinematic = false;
			mspine.isKinematic = false;
			head.isKinematic = false;
			root.detectCollisions = true;
			lhips.detectCollisions = true;
			lknee.detectCollisions = true;
			rhips.detectCollisions = true;
			rknee.detectCollisions = true;
			larm.detectCollisions = true;
			lelbow.detectCollisions = true;
			rarm.detectCollisions = true;
			relbow.detectCollisions = true;
			mspine.detectCollisions = true;
			head.detectCollisions = true;
			// Ids 2 and 7 scale with the stored distance, evaluated left to right: at distance 10,
			// id 2 gives (250 / 10) * 7 = 175, and id 7 gives 700 plus a forward push of 1750. Id
			// 4 uses fixed forces, and any other id a token push of 1. The explosion is centred on
			// the spine with radius 6 and upward modifier 6.
			if (myPlayer.myWeaponM.CheckMountedWeapon() == 2)
			{
				mspine.AddExplosionForce(250 / playerDistance * 7, mspine.transform.position, 6, 6, UnityEngine.ForceMode.Force);
				mspine.AddForce(playerTransform.forward * 850);
			}
			else if (myPlayer.myWeaponM.CheckMountedWeapon() == 4)
			{
				mspine.AddExplosionForce(500, mspine.transform.position, 6, 6, UnityEngine.ForceMode.Force);
				mspine.AddForce(playerTransform.forward * 1250);
			}
			else if (myPlayer.myWeaponM.CheckMountedWeapon() == 7)
			{
				mspine.AddExplosionForce(1000 / playerDistance * 7, mspine.transform.position, 6, 6, UnityEngine.ForceMode.Force);
				mspine.AddForce(playerTransform.forward * (2500 / playerDistance * 7));
			}
			else
			{
				mspine.AddExplosionForce(1, mspine.transform.position, 6, 6, UnityEngine.ForceMode.Force);
				mspine.AddForce(playerTransform.forward * 1);
			}
		}
	}

	/// <summary>
	/// Reverses RagdollOn: layer back to 0, animation and controller collisions on, and the bones
	/// kinematic and non-colliding so the animation drives them. It does not reactivate the object;
	/// ReinitializeZombie does that.
	/// </summary>
	public virtual void RagdollOff()
	{
		if (zombieRagdollOn)
		{
			zombieObject.layer = 0;
			zombieRagdoll = false;
			cachedAnimation.enabled = true;
			zombieController.detectCollisions = true;
			root.isKinematic = true;
			lhips.isKinematic = true;
			lknee.isKinematic = true;
			rhips.isKinematic = true;
			rknee.isKinematic = true;
			larm.isKinematic = true;
			lelbow.isKinematic = true;
			rarm.isKinematic = true;
			relbow.isKinematic = true;
			mspine.isKinematic = true;
			head.isKinematic = true;
			root.detectCollisions = false;
			lhips.detectCollisions = false;
			lknee.detectCollisions = false;
			rhips.detectCollisions = false;
			rknee.detectCollisions = false;
			larm.detectCollisions = false;
			lelbow.detectCollisions = false;
			rarm.detectCollisions = false;
			relbow.detectCollisions = false;
			mspine.detectCollisions = false;
			head.detectCollisions = false;
		}
	}

	/// <summary>
	/// Any hit makes this zombie chase and alerts the manager. Energy can go negative, and Update
	/// turns that into death on the next frame.
	/// </summary>
	public virtual void DamageZombie(int amount)
	{
		playerSpotted = true;
		myZombieManager.zombieAlertThemAll = true;
		myZombieManager.PickInactiveZombie();
		zombieEnergy -= amount;
		ZombieIsHitted();
	}

	/// <summary>
	/// Captures the spine's current local rotation and offsets two quaternion components to form
	/// the wobble target. Int Range(-2,2) gives -2..1, and Range(1,2) always gives 1. Resetting the
	/// weight to zero restarts the wobble on each hit.
	/// </summary>
	public virtual void ZombieIsHitted()
	{
		zombieHitted = true;
		zombieHittedLerpAmount = 0;
		zombieHittedAngle = zombieAttachHitZone.localRotation;
		zombieHittedDestination = zombieHittedAngle;
		zombieHittedDestination.x = zombieHittedDestination.x + UnityEngine.Random.Range(-2, 2);
		zombieHittedDestination.z = zombieHittedDestination.z + UnityEngine.Random.Range(1, 2);
	}

	/// <summary>
	/// Adds without a cap, so energy can exceed the class's starting value.
	/// </summary>
	public virtual void HealZombie(int amount)
	{
		zombieEnergy += amount;
	}

	public virtual int GetZombieEnergy()
	{
		return zombieEnergy;
	}

	/// <summary>
	/// Only sets a flag for other code to read; ReinitializeZombie clears it.
	/// </summary>
	public virtual void ZombieToBeDestroyed()
	{
		zombieToBeDestroyed = true;
	}

	public virtual bool GetZombieToBeDestroyed()
	{
		return zombieToBeDestroyed;
	}

	public virtual UnityEngine.Transform GetZombieAttachHitZone()
	{
		return zombieAttachHitZone;
	}

	public virtual UnityEngine.Transform GetZombieAttachHitZoneFire()
	{
		return zombieAttachHitZoneFire;
	}

	/// <summary>
	/// Positions are read live from the bones, so they follow both animation and ragdoll.
	/// </summary>
	public virtual UnityEngine.Vector3 GetZombieAttachHitZonePos()
	{
		return zombieAttachHitZone.position;
	}

	public virtual UnityEngine.Vector3 GetZombieAttachHitZoneFirePos()
	{
		return zombieAttachHitZoneFire.position;
	}

	/// <summary>
	/// ReinitializeZombie resets this flag to true.
	/// </summary>
	public virtual bool GetZombieCanBloodSplat()
	{
		return zombieCanBloodSplat;
	}

	public virtual void SetZombieCanBloodSplat(bool value)
	{
		zombieCanBloodSplat = value;
	}

	/// <summary>
	/// Reads both PlayerPrefs flags once, from Start; a missing key reads as 0. A value of 1 turns
	/// on god mode, which makes DamagePlayer skip the hit, or invisibility, which blocks the chase
	/// branch in Update.
	/// </summary>
	public virtual void CheckForCheats()
	{
		if (UnityEngine.PlayerPrefs.GetInt("iamgod") == 1)
		{
			playerGodMode = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("iaminvisible") == 1)
		{
			playerInvisible = true;
		}
	}

	/// <summary>
	/// Starts the three repeating timers with no initial delay. The intervals are read at this
	/// call, so later changes to zombieWanderingTime or zombieInvokeSpeed do not affect them. A
	/// second call would run each method twice per interval.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("DistanceToWander", 0, zombieWanderingTime);
		InvokeRepeating("SetAnimationState", 0, zombieInvokeSpeed);
		InvokeRepeating("SetZombieState", 0, 0.5f);
	}
}
