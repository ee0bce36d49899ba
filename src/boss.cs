/*
 * Runs one boss enemy that spawns near the player, idles or wanders, chases and attacks once the
 * player is spotted, and dies into a physics ragdoll. Behaviour is driven by the integer
 * zombieState. Four timers started by Main (DistanceToWander, SetAnimationState, SetZombieState,
 * SetZombieBigFight) read the player's position and choose states. Update moves the body every
 * frame, LateUpdate adds the hit recoil, and the death sequence runs Update → ChangeZombieLayer →
 * StopZombieAnims before SetZombieState destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class boss : MonoBehaviour
{
	/// <summary>
	/// Set only by its initializer and never read in the code shown.
	/// </summary>
	private int zombieClass = 1;

	/// <summary>
	/// State codes used throughout: 1 idle, 2 wandering, 3 hunting, 4 attacking, 0 dying (lasts one
	/// frame), -1 dead with the death animation playing, -2 stopped and waiting to be destroyed.
	/// Every value above 0 counts as alive.
	/// </summary>
	private int zombieState = 1;
	private int zombieCState = -10;
	
	private bool zombieBigFight = false;
	
	private int zombieRotateSpeed = 3;
	private int zombieHalfRotateSpeed = 1;
	private int zombieWalkSpeed = 6;
	private int zombieHalfWalkSpeed = 3;
	private int zombieEnergy = 10;
	private int zombieDamage = 5;
	private int zombieLevelIndex = 1;
	/// <summary>
	/// Spotting radius in world units. SetZombieState spots the player only inside this distance,
	/// and only when the player is also within the 60° half-angle in front of the boss.
	/// </summary>
	private int zombieVisibility = 35;
	
	private Vector3 zombieTarget = new Vector3(0,0,0);
	private Vector3 zombieTargetDir = new Vector3(0,0,0);
	private Vector3 zombieInitialScale = new Vector3(0,0,0);
	private float zombieTargetDistance;
	private float zombiePlayerAngle;
	private Quaternion zombieWantedRot;
	private Quaternion zombieRot;

	
	private CharacterController zombieController;

	private bool zombieSleep = false;
	public bool zombieAlertThemAll = false;
	
	private int zombieAnimIndex = 1;
	private bool zombieRunning = false;
	private bool zombieWandering = false;
	/// <summary>
	/// Repeat period in seconds for DistanceToWander. The integer Range(7,14) yields 7 to 13, and
	/// the value is read once when Main schedules the timer.
	/// </summary>
	private float zombieWanderingTime = Mathf.Round(Random.Range(7,14));

	private int zombiePunchDistance = 10;
	/// <summary>
	/// Picks the next attack animation: 1 is a left punch, 2 a right punch, anything else the kick.
	/// Range(1,4) yields 1, 2 or 3.
	/// </summary>
	private int zombiePunchRandom = (int)Mathf.Round(Random.Range(1,4));

	private bool zombieToBeDestroyed = false;
	

	
	/// <summary>
	/// Passed as the repeat rate to InvokeRepeating in Main. Assigning it later in Update does not
	/// change a timer that is already running.
	/// </summary>
	private float zombieInvokeSpeed = 0.1f;

	
	
	//INITIALS
	private GameObject zombieManagerRef;
	private int zombieInitialWalkSpeed = 5;
	private int zombieInitialEnergy = 100;
	private int zombieInitialDamage = 20;
	private int zombieInitialPunchDistance = 7;


	
	private GameObject zombie;

	private Transform zombieAttachHitZone;
	
	private Transform zombieAttachHitZoneFire;

	private bool zombieCanBloodSplat = true;

	private bool zombieIsMeleeTarget = true;
	


	//*****************************Player Info
	
	public bool gamePaused = false;
	public bool playerSpotted = true;
	
	private float playerDistance;
	private float playerZombieAngle;
	private float playerZombieDistance;
	private Vector3 playerDirection = new Vector3(0,0,0);
	
	
	private Transform playerTransform;
	private GameObject currentPlayer;




	private Vector3 velocity1 = new Vector3(0,0,0);

	private Transform cachedTransform;
	private Animation cachedAnimation;
	private Quaternion myQuaternion;
	
	private Time myTime;


	private zombieManager	myZombieManager;

	private MoneyExpManager myMoneyExpManager;

	private player myPlayer;

	private bool allowDamage = true;
	private bool allowMoan = true;
	private bool allowSpot = true;
	

	
	/// <summary>
	/// Distance beyond which the boss runs at double speed toward the player, provided its x is
	/// smaller than the player's. Start rerolls it to a value from 120 to 150.
	/// </summary>
	private int zombieRandomSpawnDistance = 120;

	
	private Vector3 intersectionPos = new Vector3(0, 0, 0);
	
	private themeManager myThemeManager;

	private int randomWoosh = 120;
	
	private int randomMoan = 1;

	private AudioSource audioSourceSpeech;
	private AudioSource audioSourceWooshs;
	private AudioSource audioSourceWalk;

	private GameObject myAudioSourceWooshs;
	private GameObject myAudioSourceWalk;
	
	public AudioClip boss_die1;
	public AudioClip boss_grunt1;
	public AudioClip boss_grunt2;
	public AudioClip boss_grunt3;
	public AudioClip boss_see1;
	public AudioClip boss_walk1;
	
	public AudioClip zombie_woosh1;
	public AudioClip zombie_woosh2;
	public AudioClip zombie_woosh3;
	public AudioClip zombie_woosh4;
	public AudioClip windowBreak;
	public AudioClip windowBreak2;


	// CHEATS

	private bool playerGodMode = false;
	
	private bool playerInvisible = false;
	
	// HITTED EFFECT
	private bool zombieHitted;
	/// <summary>
	/// Progress of the recoil slerp. It rises 2 per second while zombieHitted is set, then falls 1
	/// per second back to 0.
	/// </summary>
	private float zombieHittedLerpAmount;
	private Quaternion zombieHittedAngle = Quaternion.identity;
	private Quaternion zombieHittedDestination = Quaternion.identity;

	


	
	/////////// RAGDOLL-----------------------------------
	private bool zombieRagdollOn = false;
	/// <summary>
	/// True while the bone rigidbodies are simulated. LateUpdate checks it so the recoil does not
	/// fight the physics.
	/// </summary>
	private bool zombieRagdoll = false;

	//physics for all ragdoll-related body parts
	private Rigidbody  root;
	private Rigidbody  lhips;
	private Rigidbody  lknee;
	private Rigidbody  lfoot;
	private Rigidbody  rhips;
	private Rigidbody  rknee;
	private Rigidbody  rfoot;
	private Rigidbody  larm;
	private Rigidbody  lelbow;
	private Rigidbody  rarm;
	private Rigidbody  relbow;
	private Rigidbody  mspine;
	private Rigidbody  head;

	/// <summary>
	/// The skinned mesh. On death it is reparented under the ragdoll root so it follows the bodies
	/// once this object is deactivated.
	/// </summary>
	public Transform meshTransform;





	// Use this for initialization
	public virtual void  Start (){

		gameObject.tag = "boss";
		
		cachedTransform = transform;
		cachedAnimation = animation;
		
		zombie = gameObject;
		
		// Reseeds the global Random from the time since startup, in 1/10000 s units, so bosses
		// spawned at different moments roll different values.
		Random.seed = (int)(Time.realtimeSinceStartup*10000);
		
		currentPlayer = GameObject.Find("player");


		zombieManagerRef = GameObject.Find("zombieManagerP");

		// These lookups depend on scene objects with exactly these names. A missing object makes
		// the GetComponent call throw, and Start stops there.
		myZombieManager = 	(zombieManager) zombieManagerRef.GetComponent(typeof(zombieManager));

		myMoneyExpManager = (MoneyExpManager) GameObject.Find("zMoneyExpManager").GetComponent(typeof(MoneyExpManager));

		myThemeManager = (themeManager) GameObject.Find("zThemeManagerBossHordeTrigger").GetComponent(typeof(themeManager));

		myPlayer = (player) currentPlayer.GetComponent(typeof(player));
		


		//------------------ Players
		playerTransform = currentPlayer.transform;
		
		
		
		
		
		
		
		
		//************************AUDIO SOURCES
		
		// Wooshs -----------------------
		myAudioSourceWooshs = (GameObject) Instantiate(GameObject.Find("zAudioSourceWooshsObj") ,cachedTransform.position,Quaternion.identity);
		
		// Both sources are copies of the same scene template. One plays grunts and wooshes, the
		// other footsteps and the hit sound.
		myAudioSourceWalk = (GameObject) Instantiate(GameObject.Find("zAudioSourceWooshsObj") ,cachedTransform.position,Quaternion.identity);
		
		myAudioSourceWooshs.transform.position = cachedTransform.position;
		
		Vector3 wooshsPos = myAudioSourceWooshs.transform.position;
		// Sets the world height to 5 before parenting, so the sound sits at that height and then
		// follows the boss.
		wooshsPos.y = 5;
		myAudioSourceWooshs.transform.position = wooshsPos;
		
		myAudioSourceWooshs.transform.parent = cachedTransform;
		
		audioSourceWooshs = (AudioSource) myAudioSourceWooshs.GetComponent(typeof(AudioSource));
		
		audioSourceWooshs.clip = boss_grunt1;
		
		
		
		
		
		myAudioSourceWalk.transform.position = cachedTransform.position;
		Vector3 walkPos = myAudioSourceWalk.transform.position;
		walkPos.y = 5;
		myAudioSourceWalk.transform.position = walkPos;
		myAudioSourceWalk.transform.parent = cachedTransform;
		
		audioSourceWalk = (AudioSource) myAudioSourceWalk.GetComponent(typeof(AudioSource));
		
		audioSourceWalk.clip = boss_walk1;
		audioSourceWalk.loop = false;
		
		
		// Speech -----------------
		
		audioSourceSpeech = audio;
		
		
		
		
		audioSourceWooshs.clip = boss_grunt1;
		audioSourceWooshs.volume = 0.5f;
		audioSourceWooshs.maxDistance = 50;
		
		
		
		
		// The upper spine bone. LateUpdate tilts it for the hit recoil, and callers read its
		// position through GetZombieAttachHitZonePos.
		zombieAttachHitZone = cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1").transform;
		
		zombieAttachHitZoneFire = cachedTransform.Find("Bip01/Bip01 Pelvis").transform;
		
		
		
		int zombieSpawnRotAux;
		
		zombieSpawnRotAux = (int)Mathf.Round(Random.Range(0,360));
		
		// Gives each spawn a random facing. The spot check depends on facing, so this also varies
		// how soon the player is noticed.
		cachedTransform.Rotate(new Vector3(0, zombieSpawnRotAux, 0));
		
		
		cachedAnimation.wrapMode = WrapMode.Loop;
		
		
		// Random.Range(int,int) excludes its upper bound, so Range(0,2) is a coin flip between
		// wandering and idling.
		if(Mathf.Round(Random.Range(0,2)) == 1)
			zombieWandering = true;
		else
			zombieAnimIndex = (int)Mathf.Round(Random.Range(1,3));
		
		
		
		// The +1 makes 150 reachable, so the value is 120 to 150 inclusive.
		zombieRandomSpawnDistance = (int)Mathf.Round(Random.Range(120,150+1));
		
		zombieController = (CharacterController) GetComponent(typeof(CharacterController));
		
		
		
		//--------------------------------------------- INITIALS
		
		zombieLevelIndex = PlayerPrefs.GetInt("Level Index", 1);
			
		// Must run before the animations and movement start, because it caches the bone
		// rigidbodies and makes them kinematic.
		RagdollSetup();
		
		// These base values replace the field defaults. The level bonuses below add to them.
		zombieWalkSpeed = 17;
		zombieEnergy = 1000;
		zombieDamage = 15;
		zombiePunchDistance = 10;
		
		
		//SETTE WALKSPEED; ENERGY AND DAMAGE BASED ON ZOMBIE TYPE AND LEVEL
		
		zombieInitialWalkSpeed = zombieWalkSpeed;
		
		//WALKSPEED
		zombieWalkSpeed = (int)(zombieWalkSpeed + Mathf.Round(zombieLevelIndex*25/100));
		//ENERGY
		zombieEnergy = (int)(zombieEnergy + Mathf.Round(zombieLevelIndex*2));
		//DAMAGE
		zombieDamage = (int)(zombieDamage + Mathf.Round(zombieLevelIndex*0.25f));
		
		//half walkspeed
		zombieHalfWalkSpeed = (int)(zombieWalkSpeed * 0.125f);
		
		
		//Sets animations speed
		animation["sprint"].speed = 0.75f;
		
		animation["walk2"].speed = 1.25f;


		// World anchor that the respawn directions 2 and 3 use to place the boss sideways from.
		intersectionPos = GameObject.Find("IntersectA1").transform.Find("intersection").transform.position;

		//spwan position based on player direction relative to Intersection (A1)
		
		if(myZombieManager.GetZombieRespawnDir() == 1)
		{
			Vector3 auxPos = playerTransform.position;
			
			// One case lands 21 units up and 75 to 86 ahead. The other lands 21 to 39 up, only 5
			// to 9 ahead, and 30 to 50 off to one side.
			if(Mathf.Round(Random.Range(1,3)) == 1)
			{
				auxPos.y = auxPos.y + 21;
				auxPos.x = auxPos.x + Random.Range(75,87);
				// In this direction z is set as an absolute world value in -50..49, not an offset
				// from the player.
				auxPos.z = Random.Range(-50,50);
			}
			else
			{
				auxPos.y = auxPos.y + Random.Range(21,40);
				auxPos.x = auxPos.x + Random.Range(5,10);
				
				if(Mathf.Round(Random.Range(0,2)) == 1)
					auxPos.z = Random.Range(-50,-30);
				else
					auxPos.z = Random.Range(50,30);		
			}
			
			cachedTransform.position = auxPos;			
		}
		else if(myZombieManager.GetZombieRespawnDir() == 2)
		{
			
			Vector3 auxPos = playerTransform.position;
			
			if(Mathf.Round(Random.Range(1,3)) == 1)
			{	
				auxPos.y = auxPos.y + 21;
				auxPos.z = auxPos.z + Random.Range(75,87);
				// Here the side offset is taken from the intersection's x, not the player's.
				auxPos.x = intersectionPos.x + Random.Range(-50,50);
			}
			else
			{
				auxPos.y = auxPos.y + Random.Range(21,40);
				auxPos.z = auxPos.z + Random.Range(5,10);
				
				if(Mathf.Round(Random.Range(0,2)) == 1)
					auxPos.x = intersectionPos.x + Random.Range(-50,-30);
				else
					auxPos.x = intersectionPos.x + Random.Range(50,30);			
			}
			
			cachedTransform.position = auxPos;
		}
		else if(myZombieManager.GetZombieRespawnDir() == 3)
		{
			Vector3 auxPos = playerTransform.position;
			
			if(Mathf.Round(Random.Range(1,3)) == 1)
			{
				auxPos.y = auxPos.y + 21;
				// Direction 3 mirrors direction 2, with the forward offset subtracted from z.
				auxPos.z = auxPos.z - Random.Range(75,87);
				auxPos.x = intersectionPos.x + Random.Range(-50,50);
			}
			else
			{
				auxPos.y = auxPos.y + Random.Range(21,40);
				auxPos.z = auxPos.z - Random.Range(5,10);
				
				if(Mathf.Round(Random.Range(0,2)) == 1)
					auxPos.x = intersectionPos.x + Random.Range(-50,-30);
				else
					auxPos.x = intersectionPos.x + Random.Range(50,30);	
			}
			
			cachedTransform.position = auxPos;
		} 



		// Runs last so the cheat flags are set before the first Update reads them.
		CheckForCheats();

	}


	/// <summary>
	/// Clears the chase, big-fight and sleep flags, so the boss stops hunting until SetZombieState
	/// spots the player again.
	/// </summary>
	public virtual void  SetZombiesSpottedToFalse (){
		playerSpotted = false;		
		zombieBigFight = false;
		

		playerSpotted = false;		
		zombieBigFight = false;
		zombieSleep = false;
		
		
	}

	/// <summary>
	/// Runs after animation has posed the skeleton each frame, so the recoil tilt applied here is
	/// added on top of the animated pose.
	/// </summary>
	public virtual void LateUpdate ()
	{
		if(!gamePaused)
		{
			if(zombieHitted == true && !zombieRagdoll)
			{
				// About 0.125 s at 2 per second takes the amount past 0.25 and ends the hit phase.
				zombieHittedLerpAmount += (2) * Time.deltaTime;
				
				if(zombieHittedLerpAmount > 0.25f)
				{
					zombieHitted = false;
				}
				
				zombieAttachHitZone.localRotation = Quaternion.Slerp(zombieAttachHitZone.localRotation,zombieHittedDestination, zombieHittedLerpAmount);
			}
			else if (zombieHittedLerpAmount > 0)
			{
				// The amount then decays at 1 per second. Each frame still slerps a fraction of
				// the way toward the recoil target until it reaches 0.
				zombieHittedLerpAmount -= (1) * Time.deltaTime;
				
				zombieAttachHitZone.localRotation = Quaternion.Slerp(zombieAttachHitZone.localRotation,zombieHittedDestination, zombieHittedLerpAmount);
			}
		}
	}



		// Update is called once per frame
	public virtual void  Update (){
		
		
		if(!gamePaused)
		{
			// allowMoan stays false for the life of the coroutine, so only one moan coroutine runs
			// at a time.
			if(allowMoan)
				StartCoroutine(WaitThenPlayRandomMoan());


			// Energy must drop below zero to trigger death. Exactly 0 keeps the boss alive. The
			// clamp to 0 makes the death reward depend only on the level.
			if(zombieEnergy < 0 && zombieState > 0)
			{
				zombieEnergy = 0;
				zombieState = 0;
			}
			else if(zombieState > 0)
			{

				// A horde fight makes the boss chase even when it has not spotted the player. The
				// invisibility cheat blocks both routes.
				if(((playerSpotted == true) && !playerInvisible) || (myZombieManager.GetHordeFight () && !playerInvisible))
				{
					// allowSpot is never set true again in this code, so the sighting roar plays
					// at most once per boss.
					if (playerDistance < 25 && allowSpot)
					{			
						allowSpot = false;

						audioSourceWooshs.pitch = Random.Range(0.85f,1.15f);
						audioSourceWooshs.clip = boss_see1;
						
						audioSourceWooshs.Play();
					}

					if (playerDistance > 7 && !audioSourceWalk.isPlaying)
					{			
						audioSourceWalk.pitch = Random.Range(0.75f,1.25f);
						audioSourceWalk.clip = boss_walk1;
						audioSourceWalk.Play();
					}

					zombieState = 3;
					zombieAlertThemAll = true;
					
					//***************Set rotations based on player direction
					zombieWantedRot = Quaternion.LookRotation(playerDirection);
					
					
					// Turns a fraction of the way toward the player each frame, about 3 ×
					// deltaTime, so the boss eases into the new heading.
					cachedTransform.localRotation = Quaternion.Lerp(cachedTransform.localRotation,zombieWantedRot, Time.deltaTime*zombieRotateSpeed);
					
					// playerDirection is normalized, so this moves zombieWalkSpeed units per
					// second. The direction is refreshed only every 0.5 s by SetZombieState.
					zombieController.Move(playerDirection*Time.deltaTime*(zombieWalkSpeed));
					
					// State 4 only switches the animation through SetAnimationState. The movement
					// above still runs on the next frame while the player stays spotted.
					if(playerDistance < zombiePunchDistance)
						zombieState = 4;		
				}
				else if(playerDistance < zombiePunchDistance)
				{
					zombieWandering = false;
					playerSpotted = true;	
				}
				else if(zombieWandering == true)
				{
					zombieState = 2;
					
					//***************Set rotations based on wander direction
					zombieWantedRot = Quaternion.LookRotation(zombieTargetDir);
					
					cachedTransform.localRotation = Quaternion.Lerp(cachedTransform.localRotation,zombieWantedRot, Time.deltaTime*zombieHalfRotateSpeed);
					
					// zombieTargetDir is a unit vector, so the boss drifts at zombieHalfWalkSpeed
					// units per second.
					zombieController.Move(zombieTargetDir*Time.deltaTime*(zombieHalfWalkSpeed));
					
				}
				else
					zombieState = 1;
				

				zombieInvokeSpeed = 0.5f;
				
			}
			/////////////////////DYING
			else if(zombieState == 0)
			{		


				// This branch runs once, because zombieState is set to -1 below.
				audioSourceSpeech.pitch = Random.Range(0.85f,1.15f);
				audioSourceSpeech.clip = boss_die1;
				audioSourceSpeech.Play();
				
				myZombieManager.SetBossKilled(1);
				// Energy was clamped to 0, so the reward is 500 per level, e.g. 1500 at level 3.
				myMoneyExpManager.AddMoney(500*zombieLevelIndex + zombieEnergy);
				
				
				
					
				zombieState = -1;
				cachedAnimation.CrossFade("die1");
					
				
				
				
				if(zombieRagdollOn)
				{

					// Unparents the ragdoll root and hangs the mesh beneath it, so deactivating
					// this object in RagdollOn leaves the bodies and the visible mesh in the
					// scene.
					meshTransform.parent = null;
					root.transform.parent = null;
					meshTransform.parent = root.transform;
				}
				
				myThemeManager.StartCoroutine(myThemeManager.StopBossFight(2));
				
				
				

				// After 1 s the body is moved off the raycast layer, and that call schedules
				// StopZombieAnims.
				Invoke("ChangeZombieLayer",1);
			
				RagdollOn();
			}
		}
		
	}
	
	
	public virtual void  ChangeZombieLayer (){
		
		// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts no longer hit the corpse.
		zombie.layer = 2;
		
		Invoke("StopZombieAnims", 6);
	}
	
	
	public virtual void  StopZombieAnims (){

		// Without a ragdoll there is nothing left to show, so the whole object is hidden.
		if(!zombieRagdollOn)
			zombie.SetActive(false);

		// State -2 is what lets SetZombieState destroy the boss once the player is more than 140
		// units away.
		zombieState = -2;
		cachedAnimation.Stop();
		
		// Makes the bodies kinematic again, which freezes the corpse where it lies.
		RagdollOff();
	}



	
	
	/// <summary>
	/// Only idle or wandering bosses pick a target. The target is up to 40 units away on each axis
	/// at the current height.
	/// </summary>
	public virtual void  DistanceToWander (){
		if(zombieState == 1 || zombieState == 2)
		{
			
			zombieTarget.y = cachedTransform.position.y;
			zombieTarget.x = cachedTransform.position.x+Random.Range(-40,41);
			zombieTarget.z = cachedTransform.position.z+Random.Range(-40,41);
			
			
			// Stored but not read in the code shown. Only the normalized direction drives
			// movement.
			zombieTargetDistance = Vector3.Distance(cachedTransform.position,zombieTarget);
			
			zombieTargetDir = zombieTarget - cachedTransform.position;
			zombieTargetDir.Normalize();
			
			
			// The coin flip decides again whether the boss walks toward the new target or idles
			// with a fresh idle clip.
			if(Mathf.Round(Random.Range(0,2)) == 1)
				zombieWandering = true;
			else
			{
				zombieState = 1;
				zombieWandering = false;
				zombieAnimIndex = (int)Mathf.Round(Random.Range(1,3));
			}
		}
	}





	public virtual IEnumerator  WaitThenPlayRandomMoan (){
		if (!gamePaused)
		{
			allowMoan = false;
			// The integer range yields a 2, 3 or 4 second pause between moans.
			yield return new WaitForSeconds(Mathf.Round(Random.Range(2,5)));
			
			//Play random moan sound
			randomMoan = (int)Mathf.Round(Random.Range(1,4));
			
			if(randomMoan == 1)
				audioSourceSpeech.clip = boss_grunt1;
			else if (randomMoan == 2)
				audioSourceSpeech.clip = boss_grunt2;
			else	
				audioSourceSpeech.clip = boss_grunt3;
			
			// A moan does not interrupt speech that is already playing, such as the death cry.
			if(!audioSourceSpeech.isPlaying)
			{
				audioSourceSpeech.pitch = Random.Range(0.85f,1.15f);
				audioSourceSpeech.Play();
			}
			
			
			allowMoan = true;
		}
	}




	/// <summary>
	/// Called every zombieInvokeSpeed seconds. It maps the current state to a crossfaded clip, and
	/// in state 4 it also starts the damage coroutine.
	/// </summary>
	public virtual void  SetAnimationState (){
		//IDLE
		if(zombieState == 1)
		{
			cachedAnimation.CrossFade("idle"+zombieAnimIndex);
			cachedAnimation.wrapMode = WrapMode.Loop;
		}
		//WANDERING
		else if(zombieState == 2)
		{
			cachedAnimation.CrossFade("walk1");
			cachedAnimation.wrapMode = WrapMode.Loop;
		}
		//HUNTING
		else if(zombieState == 3)
		{
			if(zombieRunning)
				cachedAnimation.CrossFade("sprint");
			else
				cachedAnimation.CrossFade("walk2");
			
			cachedAnimation.wrapMode = WrapMode.Loop;
		}
		//ATTACKING
		else if(zombieState == 4)
		{
			// Once the player's energy is negative the boss returns to idle and forgets the
			// player, so it stops attacking.
			if(myPlayer.GetPlayerEnergy() < 0)
			{
				zombieState = 1;
				playerSpotted = false;
			}
			else if(zombiePunchRandom == 1)
			{
				cachedAnimation.CrossFade("leftpunch");
					
				cachedAnimation.wrapMode = WrapMode.Once;
					
				// allowDamage stays false until DamagePlayer finishes, so each one-second attack
				// deals damage at most once, however often this timer fires.
				if(allowDamage)
				{
					// Rolls the next attack only when a hit is actually started, so the clip shown
					// and the swing stay paired.
					zombiePunchRandom = (int)Mathf.Round(Random.Range(1,4));
					allowDamage = false;
					StartCoroutine(DamagePlayer(1,zombieDamage));
				}
				
			}
			else if(zombiePunchRandom == 2)
			{
				cachedAnimation.CrossFade("rightpunch");
					
				cachedAnimation.wrapMode = WrapMode.Once;
					
				if(allowDamage)
				{
					zombiePunchRandom = (int)Mathf.Round(Random.Range(1,4));
					allowDamage = false;
					StartCoroutine(DamagePlayer(1,zombieDamage));
				}
				
			}
			else
			{
				cachedAnimation.CrossFade("rightkick");
					
				cachedAnimation.wrapMode = WrapMode.Once;
					
				if(allowDamage)
				{
					zombiePunchRandom = (int)Mathf.Round(Random.Range(1,4));
					allowDamage = false;
					StartCoroutine(DamagePlayer(1,zombieDamage));
				}
				
			}
		}
	}





	/// <summary>
	/// The hit lands after waitTime. Range is checked at that moment, so the player can step out of
	/// the attack before it connects.
	/// </summary>
	public virtual IEnumerator  DamagePlayer (float waitTime,int damage){
		if (!gamePaused)
		{
		
			yield return new WaitForSeconds(waitTime);
			
			// The 8-unit reach is fixed here, separate from zombiePunchDistance, which only
			// decides when the attack starts.
			if(!playerGodMode && playerDistance < 8)
			{
				myPlayer.DamagePlayer(damage);
				myPlayer.PlayPainSounds();
				
				
				audioSourceWalk.pitch = Random.Range(0.85f,1.15f);
				audioSourceWalk.clip = boss_see1;
				
				audioSourceWalk.Play();
				
				
			}
			
			//Play woosh sounds
			randomWoosh = (int)Mathf.Round(Random.Range(1,5));
			
			if(randomWoosh == 1)
				audioSourceWooshs.clip = zombie_woosh1;
			else if (randomWoosh == 2)
				audioSourceWooshs.clip = zombie_woosh2;
			else if(randomWoosh == 3)
				audioSourceWooshs.clip = zombie_woosh3;
			else
				audioSourceWooshs.clip = zombie_woosh4;			
			
			
			audioSourceWooshs.pitch = Random.Range(0.85f,1.15f);
			audioSourceWooshs.Play();
			
			
			allowDamage = true;
		}
		else
		{
			// Reset when paused as well, so attacks are not blocked for good by a pause at the
			// wrong moment.
			allowDamage = true;
		}
	}




	/// <summary>
	/// Runs every 0.5 s. It caches the player distance and direction that Update, DamagePlayer,
	/// RagdollOn and GetZombieIsMeleeTarget read.
	/// </summary>
	public virtual void  SetZombieState (){
		//*************Player distance
		playerDistance = Vector3.Distance(cachedTransform.position,playerTransform.position);
		
		//**************Player direction relative to monster
		playerDirection = playerTransform.position - cachedTransform.position;
		
		playerDirection.Normalize();
		
		
		
		// Far away and behind the player on x, the boss runs at double base speed to catch up.
		// This branch does not check whether it is alive.
		if(playerDistance > zombieRandomSpawnDistance && cachedTransform.position.x < playerTransform.position.x)
		{
			zombieWalkSpeed = zombieInitialWalkSpeed * 2;
			
			zombieRunning = true;
		}
		else if(playerDistance > 100 && zombieState > 0)
		{
			zombieWalkSpeed = zombieInitialWalkSpeed * 2;
			
			zombieSleep = false;
			
			zombieRunning = true;	
		}
		else if(playerDistance <= 100 && zombieState > 0)
		{
			zombieWalkSpeed = zombieInitialWalkSpeed;
			
			zombieRunning = false;
			
			zombieSleep = false;
			
			
			
			//**************Unless the Zombie is very close, he needs to have the player inside visibility range to get Spotted
			if(playerDistance < zombieVisibility)
			{
				//**************Check player angle relative to zombie
				zombiePlayerAngle = Vector3.Angle(playerDirection,cachedTransform.forward);
				
				//**************Check the direction in which the zombie is facing relative to player, needs to be facing the player
				playerZombieAngle = Vector3.Angle(cachedTransform.forward,playerDirection);
				
				
				// The angle between its forward and the player must be under 60°, a 120° cone,
				// e.g. a player 30 units away and 45° off-axis is spotted.
				if(zombiePlayerAngle < 60 )
					playerSpotted = true;
			}
		}

		if(zombieState == -2)
		{
			// The corpse stays until the player is more than 140 units away, so it is not removed
			// in view.
			if(playerDistance > 140)
			{

				// The ragdoll root was unparented on death, so it has to be destroyed separately.
				if(zombieRagdollOn)
					Destroy(root.gameObject);

				Destroy(zombie);
			}
		}
		
	}





	public virtual void  SetZombieBigFight (){
		// Reads the shared big-fight flag from the manager and publishes this boss's alert flag
		// back to it every 0.5 s.
		zombieBigFight = myZombieManager.zombieBigFight;
		
		myZombieManager.zombieAlertThemAll = zombieAlertThemAll;
	}





	public virtual bool  GetZombieBigFight (){
		return zombieBigFight;
	}




	/// <summary>
	/// The vector is passed to the CharacterController unscaled, so the caller supplies a
	/// displacement for this frame, not a velocity.
	/// </summary>
	public virtual void  AddForceToZombie (Vector3 speedVec){
		zombieController.Move(speedVec);
	}




	/// <summary>
	/// True when the player is within angleVal degrees of the boss's facing or closer than
	/// distanceVal. The angle uses the direction cached by the last SetZombieState.
	/// </summary>
	public virtual bool  GetZombieIsMeleeTarget (float angleVal,float distanceVal){
		//Check the player's position relative to zombie's front
		playerZombieAngle = Vector3.Angle(cachedTransform.forward,playerDirection);
		
		playerZombieDistance = Vector3.Distance(playerTransform.position, cachedTransform.position);
		
		return (playerZombieAngle < angleVal || playerZombieDistance < distanceVal);	
	}





	public virtual void  SetZombieIsMeleeTarget (bool value){
		zombieIsMeleeTarget = value;
	}











	/// <summary>
	/// Damage only lowers energy. Death is detected by the next Update once energy is below 0.
	/// </summary>
	public virtual void  DamageZombie (int amount){
		zombieEnergy -= amount;

		ZombieIsHitted();
	}
	
	public virtual void ZombieIsHitted ()
	{
		zombieHitted = true;
		zombieHittedLerpAmount = 0;
		zombieHittedAngle = zombieAttachHitZone.localRotation;
		zombieHittedDestination = zombieHittedAngle;
		// Random offsets are added straight to the quaternion components, giving a random sideways
		// and forward tilt that LateUpdate blends toward.
		zombieHittedDestination.x += Random.Range(-1.5f, 1.5f);
		zombieHittedDestination.z += Random.Range(0.75f, 1.5f);		
	}

	

//RAGDOLL CODE
	public virtual void RagdollSetup()
	{
		// The flag is forced on, so every boss builds its ragdoll from the bone paths below. A
		// missing bone path throws here.
		zombieRagdollOn = true;
		
		if(zombieRagdollOn == true)
		{
			root  		= cachedTransform.Find("Bip01").transform.rigidbody;
			lhips  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh").transform.rigidbody;
			lknee  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf").transform.rigidbody;
			rhips  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh").transform.rigidbody;
			rknee  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf").transform.rigidbody;
			larm  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm").transform.rigidbody;
			lelbow  	= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm").transform.rigidbody;
			rarm  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm").transform.rigidbody;
			relbow  	= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm").transform.rigidbody;
			mspine  	= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1").transform.rigidbody;
			head  		= cachedTransform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head").transform.rigidbody;
			
			
			
			
			// Light bodies keep the ragdoll from dragging the skeleton while it is kinematic, and
			// let the death forces throw it far.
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
			
			
			
			// Marks each bone collider as boss body, so hits on a limb can be matched by tag.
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
			
			// then call the setkinematic to set them all back to being kinematic
			RagdollOff();
		}
	}
	
	
	public virtual void RagdollOn()
	{
		if(zombieRagdollOn == true)
		{
			zombieRagdoll = true;
			
			animation.enabled = false;
			
			zombieController.detectCollisions = false;
			
			// The ragdoll root and mesh were already unparented in Update, so hiding this object
			// leaves only the simulated body in view.
			zombie.SetActive(false);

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
			
			
			//Multiply Force based on the player's current weapon strenght and distance from zombie
			if(myPlayer.myWeaponM.CheckMountedWeapon() == 2)
			{
				//shotgun
				mspine.AddExplosionForce(250/playerDistance*7,mspine.transform.position,6,6);
				mspine.AddForce(playerTransform.forward*850);
			}
			else if(myPlayer.myWeaponM.CheckMountedWeapon () == 4)
			{
				//assault rifle
				mspine.AddExplosionForce(500 ,mspine.transform.position,6,6);
				mspine.AddForce(playerTransform.forward*1250);
			}
			else if(myPlayer.myWeaponM.CheckMountedWeapon() == 7)
			{
				//sniper
				mspine.AddExplosionForce(1000/playerDistance*7,mspine.transform.position,6,6);
				mspine.AddForce(playerTransform.forward*(2500/playerDistance*7));
			}
			else
			{
				mspine.AddExplosionForce(1   ,mspine.transform.position,6,6);
				mspine.AddForce(playerTransform.forward*1);
			}
		}
	}
	
	public virtual void RagdollOff()
	{
		if(zombieRagdollOn == true)
		{
			// Layer 0 is Unity's Default layer. It is restored so the body can be hit by raycasts
			// again.
			zombie.layer = 0;
			zombieRagdoll = false;
			
			// Animation drives the bones again only while the bodies are kinematic, which the
			// lines below enforce.
			animation.enabled = true;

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
	
//OTHER FUNCTIONS

	public virtual void  HealZombie (int amount){
		// There is no upper cap, so healing can take energy above the starting amount.
		zombieEnergy+= amount;
	}





	public virtual int  GetZombieEnergy (){
		return zombieEnergy;
	}



	
	public virtual void  ZombieToBeDestroyed (){
		zombieToBeDestroyed = true;
	}
	
	
	public virtual bool  GetZombieToBeDestroyed (){
		return zombieToBeDestroyed;
	}
	
	
	public virtual Transform  GetZombieAttachHitZone (){
		return zombieAttachHitZone;
	}
	
	
	public virtual Transform  GetZombieAttachHitZoneFire (){
		return zombieAttachHitZoneFire;
	}
	
	
	public virtual Vector3  GetZombieAttachHitZonePos (){
		return zombieAttachHitZone.position;
	}
	
	
	public virtual Vector3  GetZombieAttachHitZoneFirePos (){
		return zombieAttachHitZoneFire.position;
	}
	
	
	public virtual bool  GetZombieCanBloodSplat (){
		return zombieCanBloodSplat;
	}
	
	
	public virtual void  SetZombieCanBloodSplat (bool value){
		zombieCanBloodSplat = value;
	}
	
	
	public virtual void CheckForCheats ()
	{
		// GetInt returns 0 for a missing key, so a cheat is on only when its key is stored as
		// exactly 1.
		if(PlayerPrefs.GetInt("iamgod") == 1)
			playerGodMode = true;

		if(PlayerPrefs.GetInt("iaminvisible") == 1)
			playerInvisible = true;
	}










	/// <summary>
	/// Starts the four periodic routines with no initial delay. The repeat rates are read once
	/// here, so changing the fields later does not alter the timers.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("DistanceToWander",0,zombieWanderingTime);
		
		InvokeRepeating("SetAnimationState",0,zombieInvokeSpeed);

		InvokeRepeating("SetZombieState",0,0.5f);

		InvokeRepeating("SetZombieBigFight",0,0.5f);
	}
}
