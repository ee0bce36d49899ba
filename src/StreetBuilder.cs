/*
 * Builds one level's street layout at scene start from prefabs loaded through Resources, seeding
 * Unity's Random from the saved level index so that a given level always produces the same layout.
 * Awake reads the level index from PlayerPrefs, instantiates the main street, two copies of it, an
 * intersection, a crater piece, a barrage, an end-of-level intersection and pickup templates,
 * parks them far off, then calls PositionStreets. PositionStreets lines each street with buildings
 * through PlaceBuildingsPerStreet and joins the streets at the intersection. It blocks one exit
 * and chooses which remaining street leads to the level end. PlaceBuildingsPerStreet passes
 * building references between calls through fields, so the main street must be built first, then
 * StreetA, then StreetB.
 */
using UnityEngine;

[System.Serializable]
public class StreetBuilder : MonoBehaviour {
	/// <summary>
	/// Awake moves this onto the end-of-level intersection's helper and parents it there, so it
	/// follows that piece when PositionStreets moves it.
	/// </summary>
	public Transform endOfLevelTrans;
	/// <summary>
	/// PositionStreets places this on one of carPos2 to carPos6 of whichever street leads to the
	/// level end.
	/// </summary>
	public Transform bossHordeTriggerTrans;
	public Transform trigger1;
	public Transform trigger2;
	public Transform trigger3;
	public Transform trigger4;
	public Transform trigger5;
	public Transform trigger6;
	
	/// <summary>
	/// Read from the PlayerPrefs key "Level Index" and used in every Random seed here, so a given
	/// value always yields the same layout; stays 1 when the key is missing.
	/// </summary>
	private int levelIndex = 1;
	private Transform streetsTrans;
	
	private int randomInt = 1;
	private int emptyStreet1;
	/// <summary>
	/// Set only while building the main street, to its right2 marker after rescaling; read when
	/// StreetB is built with barrage index 3.
	/// </summary>
	private Vector3 streetRight2Pos = new Vector3(0,0,0);
	private GameObject currentBuilding;
	/// <summary>
	/// Last of the turned second-row copies from the most recent PlaceBuildingsPerStreet call, so
	/// when StreetB is built it holds StreetA's last copy; StreetB's first building is placed at
	/// its right marker for barrage 1 or 3.
	/// </summary>
	private GameObject lastBuildingR;
	
	/// <summary>
	/// The main street is the loaded prefab instance; StreetA and StreetB are clones of it taken
	/// before any buildings exist.
	/// </summary>
	private GameObject street;
	private GameObject streetA;
	private GameObject streetB;	
	
	/// <summary>
	/// slfbuilding, alfbuilding and blfbuilding take the first building placed on the main street,
	/// StreetA and StreetB; sllbuilding, allbuilding and bllbuilding take the building at the
	/// latest index above 0. Later calls clone them, so each is set only after its street has been
	/// built.
	/// </summary>
	private GameObject slfbuilding;
	private GameObject sllbuilding;
	private GameObject alfbuilding;
	private GameObject allbuilding;
	private GameObject blfbuilding;
	private GameObject bllbuilding;
	private GameObject lastBuilding;
	private GameObject streetEmpty1;
	
	private GameObject intersectA1;
	private GameObject intersectLevelEnd;
	private GameObject intersectCrater1;
	private GameObject barrage1;
	
	private float dist1;
	private float dist2;
	private float dist3;
	
	private float streetLefttoRight;
	private float streetLeft1toRight1;
	private float streetLeft1toCBuildingRight;
	
	private float streetLtoR;
	private float streetL1toR1;
	private float streetL1toLBuildingR;
	
	/// <summary>
	/// 1 to 3 once PositionStreets has run: which intersection spot gets the barrage; also passed
	/// to PlaceBuildingsPerStreet for StreetA and StreetB.
	/// </summary>
	private int randomStreetBarrage;
	/// <summary>
	/// 1 when StreetA leads to the level end, 2 when StreetB does.
	/// </summary>
	private int eolStreet;
	
	/// <summary>
	/// Scene instances used only as Instantiate sources; PositionStreets destroys them after every
	/// pickup has been cloned.
	/// </summary>
	private GameObject streetItemAmmo;
	private GameObject streetItemBandage;
	private GameObject streetItemEnergy;
	private GameObject streetItemMedKit;
	private GameObject streetItemAdrenaline;
	
	private bool isDemo = false;
	private bool Debug = false;
	
	/// <summary>
	/// Returns 0 before PositionStreets runs, then 1, 2 or 3.
	/// </summary>
	public virtual int GetRandomStreetBarrage()
	{
		return randomStreetBarrage;
	}
	
	public virtual void  Awake (){
		// When the key is absent it is created with 1, and levelIndex keeps its default of 1.
		if (PlayerPrefs.HasKey("Level Index") == true) {
			LoadStreetBuilderState();		
		}else {
			PlayerPrefs.SetInt("Level Index",1);
		}
		
		if (Debug == true){
			print("Level Index is: " + levelIndex);
		}
	
		// isDemo is false, so the saved demoMode flag and the level index decide; the LoadLevel
		// call does not end Awake, and the setup below still runs.
		if (!isDemo && PlayerPrefs.GetInt("demoMode") == 1 && levelIndex > 2){
			Application.LoadLevel(1);		
		}

		// Seeding with levelIndex*2 (level 3 gives seed 6) makes every Range call below repeat the
		// same sequence each time the level loads.
		Random.seed = levelIndex * 2;

		// StreetA and StreetB clone the main street instance at the origin before it has any
		// buildings, so all three start identical.
		street = (GameObject)Instantiate(Resources.Load("prefabs/street/streetPrefab", typeof(GameObject)));
		streetA = (GameObject)Instantiate(street, Vector3.zero, Quaternion.identity);
		streetB = (GameObject)Instantiate(street, Vector3.zero, Quaternion.identity);
		streetEmpty1 = (GameObject)Instantiate(Resources.Load("prefabs/street/streetEmpty", typeof(GameObject)));	
		
		intersectA1 = (GameObject)Instantiate(Resources.Load("prefabs/street/intersection2", typeof(GameObject)));
		intersectLevelEnd = (GameObject)Instantiate(Resources.Load("prefabs/street/intersectionP", typeof(GameObject)));
		intersectCrater1 = (GameObject)Instantiate(Resources.Load("prefabs/street/streetCraterP", typeof(GameObject)));
		barrage1 = (GameObject)Instantiate(Resources.Load("prefabs/street/barrage", typeof(GameObject)));
		
		streetItemAmmo = (GameObject)Instantiate(Resources.Load("prefabs/itemsPickup/triggerAmmoP", typeof(GameObject)));
		streetItemBandage = (GameObject)Instantiate(Resources.Load("prefabs/itemsPickup/triggerBandageP", typeof(GameObject)));
		streetItemEnergy = (GameObject)Instantiate(Resources.Load("prefabs/itemsPickup/triggerEnergyP", typeof(GameObject)));
		streetItemMedKit = (GameObject)Instantiate(Resources.Load("prefabs/itemsPickup/triggerMedKitP", typeof(GameObject)));
		streetItemAdrenaline = (GameObject)Instantiate(Resources.Load("prefabs/itemsPickup/triggerAdrenalineP", typeof(GameObject)));

		// PlaceBuildingsPerStreet compares against "Street" and "StreetA" and in places treats any
		// other name as StreetB, so these names drive its branches; the zombie trigger indices set
		// next follow the same order, 0, 1 and 2.
		street.name = "Street";
		streetA.name = "StreetA";
		streetB.name = "StreetB";
		
		(street.transform.Find("zombieStreetTriggers").GetComponent(typeof(ZombieTriggerStreet)) as ZombieTriggerStreet).SetStreetIndex(0);
		(streetA.transform.Find("zombieStreetTriggers").GetComponent(typeof(ZombieTriggerStreet)) as ZombieTriggerStreet).SetStreetIndex(1);
		(streetB.transform.Find("zombieStreetTriggers").GetComponent(typeof(ZombieTriggerStreet)) as ZombieTriggerStreet).SetStreetIndex(2);

		// Parenting after the move keeps the end-of-level transform on the helper when the
		// intersection is moved later in PositionStreets.
		endOfLevelTrans.transform.position = intersectLevelEnd.transform.Find("endOfLevelHelper").transform.position;
		endOfLevelTrans.parent = intersectLevelEnd.transform.Find("endOfLevelHelper");
		
		streetEmpty1.name = "StreetEmpty1";
		intersectA1.name = "IntersectA1";
		intersectLevelEnd.name = "IntersectLevelEnd";
		intersectCrater1.name = "IntersectCrater1";
		barrage1.name = "Barrage1";
		
		// Every piece except the main street is parked at -4000 on x and z until PositionStreets
		// moves it.
		streetA.transform.position = new Vector3(-4000,0,-4000);
		streetB.transform.position = new Vector3(-4000,0,-4000);
		streetEmpty1.transform.position = new Vector3(-4000,0,-4000);
		intersectA1.transform.position = new Vector3(-4000,0,-4000);
		intersectLevelEnd.transform.position = new Vector3(-4000,0,-4000);
		intersectCrater1.transform.position = new Vector3(-4000,0,-4000);
		barrage1.transform.position = new Vector3(-4000,0,-4000);
				
		PositionStreets();
	}
	
	/// <summary>
	/// The main street is built first, and StreetA before StreetB, because each later
	/// PlaceBuildingsPerStreet call clones building fields and reads lastBuildingR set by earlier
	/// calls.
	/// </summary>
	public virtual void  PositionStreets (){
		//Buildings
		PlaceBuildingsPerStreet (street,0,0);
	
		//Intersection
		intersectA1.transform.position = street.transform.Find("right").position;
		// Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3. The
		// value picks the intersection spot that gets the barrage and empty street, and the other
		// two spots get StreetA and StreetB, turned -90, 0 or 90 to match.
		randomStreetBarrage = (int)Mathf.Round(Random.Range(1,4));
		if (randomStreetBarrage == 1){
			barrage1.transform.position = intersectA1.transform.Find("spot1").position;
			barrage1.transform.Rotate(0,-90,0);
			
			streetEmpty1.transform.position = intersectA1.transform.Find("spot1").position;
	        streetEmpty1.transform.Rotate(0,-90,0);
			
			emptyStreet1 = 1;
			streetA.transform.position = intersectA1.transform.Find("spot2").position;
			streetA.transform.Rotate(0,0,0);
			PlaceBuildingsPerStreet (streetA,1,1);
			streetB.transform.position = intersectA1.transform.Find("spot3").position;
			streetB.transform.Rotate(0,90,0);
			
			PlaceBuildingsPerStreet (streetB,1,2);
			
			// Range(1,3) gives 1 or 2, an even split: one of StreetA and StreetB ends at the
			// crater piece, the other at the level-end intersection, which copies that street's
			// rotation, and eolStreet records which.
			if(Mathf.Round(Random.Range(1,3)) == 1){
				intersectCrater1.transform.position = streetA.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,0,0);
				intersectLevelEnd.transform.position = streetB.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetB.transform.eulerAngles;
				eolStreet = 2;
			}else{
				intersectCrater1.transform.position = streetB.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,90,0);
				intersectLevelEnd.transform.position = streetA.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetA.transform.eulerAngles;
				eolStreet = 1;
			}
		}else if (randomStreetBarrage == 2){
			barrage1.transform.position = intersectA1.transform.Find("spot2").position;
			barrage1.transform.Rotate(0,0,0);
			
			streetEmpty1.transform.position = intersectA1.transform.Find("spot2").position;
	        streetEmpty1.transform.Rotate(0,0,0);
			
			emptyStreet1 = 2;
			
			
			streetA.transform.position = intersectA1.transform.Find("spot1").position;
			streetA.transform.Rotate(0,-90,0);
			PlaceBuildingsPerStreet (streetA,2,1);
			streetB.transform.position = intersectA1.transform.Find("spot3").position;
			streetB.transform.Rotate(0,90,0);
			PlaceBuildingsPerStreet (streetB,2,2);
			
			if(Mathf.Round(Random.Range(1,3)) == 1){
				intersectCrater1.transform.position = streetA.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,-90,0);
				intersectLevelEnd.transform.position = streetB.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetB.transform.eulerAngles;
				eolStreet = 2;
			}else{
				intersectCrater1.transform.position = streetB.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,90,0);
				intersectLevelEnd.transform.position = streetA.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetA.transform.eulerAngles;
				eolStreet = 1;
			}			
		}else{
			barrage1.transform.position = intersectA1.transform.Find("spot3").position;
			barrage1.transform.Rotate(0,90,0);
			
			streetEmpty1.transform.position = intersectA1.transform.Find("spot3").position;
	        streetEmpty1.transform.Rotate(0,90,0);
			
			emptyStreet1 = 3;
			
			streetA.transform.position = intersectA1.transform.Find("spot1").position;
			streetA.transform.Rotate(0,-90,0);
			PlaceBuildingsPerStreet (streetA,3,1);
			streetB.transform.position = intersectA1.transform.Find("spot2").position;
			streetB.transform.Rotate(0,0,0);
			
			PlaceBuildingsPerStreet (streetB,3,2);
			
			if(Mathf.Round(Random.Range(1,3)) == 1){
				intersectCrater1.transform.position = streetA.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,-90,0);
				intersectLevelEnd.transform.position = streetB.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetB.transform.eulerAngles;
				eolStreet = 2;
			}else{
				intersectCrater1.transform.position = streetB.transform.Find("right").position;
				intersectCrater1.transform.Rotate(0,0,0);
				intersectLevelEnd.transform.position = streetA.transform.Find("right").position;
				intersectLevelEnd.transform.eulerAngles = streetA.transform.eulerAngles;
				eolStreet = 1;
			}						
		}
		
		//boss horde trigger
		int bossHordeRandPos = (int)Mathf.Round(Random.Range(2,7));
		// Range(2,7) gives 2 to 6, so the trigger lands on carPos2 through carPos6 of the street
		// leading to the level end.
		if (eolStreet == 1){		
			bossHordeTriggerTrans.position = streetA.transform.Find("carPos"+bossHordeRandPos).position;
		}else{
			bossHordeTriggerTrans.position = streetB.transform.Find("carPos"+bossHordeRandPos).position;
		}

		// intersection random items
		GameObject tempItemC = null;
		// One pickup for the crater piece: ammo on a 1, otherwise a med kit or adrenaline; the
		// recovery branch reseeds with levelIndex+20, so that pick depends only on the level.
		int tempRandC = (int)Mathf.Round(Random.Range(1,3));
		
		if (tempRandC == 1){ // add ammo pack						
			tempItemC = (GameObject)Instantiate(streetItemAmmo, Vector3.zero, Quaternion.identity);
		}else{ // add recovery item	
			Random.seed = levelIndex+20;
			tempRandC = (int)Mathf.Round(Random.Range(1,3));
			if (tempRandC == 1){
				tempItemC = (GameObject)Instantiate(streetItemMedKit, Vector3.zero, Quaternion.identity);
			}else{
				tempItemC = (GameObject)Instantiate(streetItemAdrenaline, Vector3.zero, Quaternion.identity);
			}				
		}			
		// The item sits at zero offset under the streetCraterItem1 marker, and the marker itself
		// is moved next, carrying the item.
		tempItemC.transform.parent = intersectCrater1.transform.Find("streetCraterItem1");
		tempItemC.transform.localPosition = Vector3.zero;
		
		tempItemC.transform.eulerAngles = new Vector3(0, Random.Range(0,360),0);
		
		// Int arguments select the int overload, so x is a whole number from 9 to 39, though
		// stored as a float.
		float tempItemRandXCC = Random.Range(9,40);		
		Vector3 tempVectorCC = intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition;
		tempVectorCC.x =  tempItemRandXCC;
		intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition = tempVectorCC;
		
		// A coin flip picks the side along z; the first branch puts the marker 60 to 75 units out.
		if (Mathf.Round(Random.Range(1,3)) == 1){
			float tempItemRandZC = Random.Range(60,76);		
			Vector3 tempVectorC = intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition;
			tempVectorC.z = tempItemRandZC;
			intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition = tempVectorC;	
		}else{
			float tempItemRandZC = Random.Range(-60,-76);		
			Vector3 tempVectorC = intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition;
			tempVectorC.z = tempItemRandZC;
			intersectCrater1.transform.Find("streetCraterItem1").transform.localPosition = tempVectorC;	
		}

		//destroy temp item so it does not show up at the end
		Destroy(streetItemAmmo);
		// These templates are destroyed only after all three PlaceBuildingsPerStreet calls and the
		// crater pickup have cloned them; running this earlier would leave nothing to clone.
		Destroy(streetItemBandage);
		Destroy(streetItemEnergy);
		Destroy(streetItemMedKit);
		Destroy(streetItemAdrenaline);
	}
	
	/// <summary>
	/// Lines one side of streetP with random buildings until one overshoots the street's right1
	/// marker, shrinks the street to end at that building, and repeats the row turned 180 degrees
	/// from the right2 marker. It then removes random street detail pieces, places eight cars and
	/// up to four pickups. streetBarrageIndex is 0 for the main street and otherwise the barraged
	/// spot, which selects the corner fill-ins; streetIndexID only changes the pickup seeds.
	/// </summary>
	public virtual void  PlaceBuildingsPerStreet (GameObject streetP,int streetBarrageIndex, int streetIndexID){
		GameObject tempBuilding = null;
		GameObject tempBuilding2 = null;
		
		// buildings keeps the first row in placement order, so buildings[x] is the building
		// created at step x; buildings2 keeps the turned copies.
		UnityScript.Lang.Array buildings = new UnityScript.Lang.Array();
		UnityScript.Lang.Array buildings2 = new UnityScript.Lang.Array();
		UnityScript.Lang.Array buildings3 = new UnityScript.Lang.Array();
		
		UnityScript.Lang.Array randList = new UnityScript.Lang.Array();
		UnityScript.Lang.Array roadList1 = new UnityScript.Lang.Array();
		
		int buildingsIndex = 1;
		int index = 0;
		string buildingName = string.Empty;
		Vector3 tempVector = new Vector3(0,0,0);
		
		for(int x = 0; x < 20; x++){		
			// Range(1,41) gives 1 to 40, and each block of ten picks a folder and the number
			// inside it; 27, for example, falls in 21 to 30 and loads talls2/tallapp7p.
			randomInt = (int)Mathf.Round(Random.Range(1,41));
			randList[x] = randomInt + (x/100);

			if (randomInt > 0 && randomInt <= 10){
				if (Debug){
					print("Add Building Industrial");
				}
				tempBuilding = (GameObject)Instantiate(Resources.Load("prefabs/buildings/industrials/ind"+randomInt+"p", typeof(GameObject)));
				buildings.Add(tempBuilding);
			}else if (randomInt > 10 && randomInt <= 20){
				if (Debug){
					print("Add Building Tall");
				}
				tempBuilding = (GameObject)Instantiate(Resources.Load("prefabs/buildings/talls1/tall"+(randomInt-10)+"p", typeof(GameObject)));
				buildings.Add(tempBuilding);
			}else if (randomInt > 20 && randomInt <= 30){
				if (Debug){
					print("Add Building TallApp");
				}
				tempBuilding = (GameObject)Instantiate(Resources.Load("prefabs/buildings/talls2/tallapp"+(randomInt-20)+"p", typeof(GameObject)));
				buildings.Add(tempBuilding);
			}else if (randomInt > 30 && randomInt <= 40){
				if (Debug){
					print("Add Building Shop");
				}
				tempBuilding = (GameObject)Instantiate(Resources.Load("prefabs/buildings/shops/shop"+(randomInt-30)+"p", typeof(GameObject)));
				buildings.Add(tempBuilding);
			}
			
			
			// Each building takes the street's rotation plus 180 degrees of yaw; clones made later
			// inherit it.
			tempBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
			tempBuilding.transform.Rotate(0,180,0);

			currentBuilding = buildings[x]as GameObject;

			// The first building is anchored specially: the main street uses its left1 marker,
			// while StreetA or StreetB may destroy it and put a clone of an earlier street's
			// building in its place.
			if (x == 0){

				if (streetP.name == "Street"){
					slfbuilding = currentBuilding;
				}else if (streetP.name == "StreetA"){
					alfbuilding = currentBuilding;
				}else{
					blfbuilding = currentBuilding;
				}

				if (streetBarrageIndex == 0){
					currentBuilding.transform.position = streetP.transform.Find("left1").position;
				}else if (streetBarrageIndex == 1){
					if (streetP.name == "StreetA") {
						currentBuilding.transform.position = streetP.transform.Find("left1").position;
					}
					// StreetB with barrage 1 starts from a clone of StreetA's allbuilding, placed
					// at the right marker of lastBuildingR, which StreetA's call left behind.
					if (streetP.name == "StreetB") {
						Destroy(currentBuilding);
						buildings[0] = (GameObject)Instantiate(allbuilding);
						currentBuilding = buildings[0]as GameObject;
						currentBuilding.transform.position = lastBuildingR.transform.Find("right").position;
						currentBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						currentBuilding.transform.Rotate(0,180,0);
					}
				}else if (streetBarrageIndex == 2){
					if (streetP.name == "StreetA"){
						Destroy(currentBuilding);
						buildings[0] =  (GameObject)Instantiate(sllbuilding);
						currentBuilding = buildings[0]as GameObject;
						// Positioned at the main street's sllbuilding right marker, not at a
						// marker on StreetA.
						currentBuilding.transform.position = sllbuilding.transform.Find("right").position;
						currentBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						currentBuilding.transform.Rotate(0,180,0);
					}
					if (streetP.name == "StreetB") {
						currentBuilding.transform.position = streetP.transform.Find("left1").position;
					}
				}else if (streetBarrageIndex == 3){
					if (streetP.name == "StreetA"){
						Destroy(currentBuilding);
						buildings[0] = (GameObject)Instantiate(sllbuilding);
						currentBuilding = buildings[0]as GameObject;
						currentBuilding.transform.position = sllbuilding.transform.Find("right").position;
						currentBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						currentBuilding.transform.Rotate(0,180,0);
					}
					if (streetP.name == "StreetB") {
						Destroy(currentBuilding);
						buildings[0] = (GameObject)Instantiate(allbuilding);
						currentBuilding = buildings[0]as GameObject;
						currentBuilding.transform.position = lastBuildingR.transform.Find("right").position;
						currentBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						currentBuilding.transform.Rotate(0,180,0);
					}
				}
			}else {
				// Later buildings chain from the previous one's right marker; sllbuilding,
				// allbuilding or bllbuilding is overwritten each step, so it ends as the building
				// at the break index.
				if (streetP.name == "Street"){
					sllbuilding = buildings[x]as GameObject;
				}else if (streetP.name == "StreetA"){
					allbuilding = buildings[x]as GameObject;
				}else{
					bllbuilding = buildings[x]as GameObject;
				}
				
				lastBuilding = buildings[x-1]as GameObject;
				currentBuilding.transform.position = lastBuilding.transform.Find("right").position;
			}	
			// dist1 is the span from the building's pivot to its own right marker, dist2 the span
			// from that pivot to the street's right1 marker. Example: dist1 18 and dist2 12 means
			// the building overshoots, so it becomes the last one: corner pieces are added, the
			// street is shortened to it, and the loop breaks.
			dist1 = Vector3.Distance(currentBuilding.transform.position, currentBuilding.transform.Find("right").position);
			dist2 = Vector3.Distance(currentBuilding.transform.position, streetP.transform.Find("right1").position);
			
			if (!(dist1 <= dist2)){
				if (Debug){
					print("Yes, dist1 is > dist2");
				}

				// Corner fill-ins depend on the barraged spot and on which street this is; they
				// clone buildings from other streets, and negating localScale.z mirrors a clone.
				if (streetBarrageIndex == 1){

					if (streetP.name == "StreetB"){
						Destroy(buildings[x] as GameObject);
						buildings[x] = (GameObject)Instantiate(slfbuilding);
						currentBuilding = buildings[x]as GameObject;
						currentBuilding.transform.position = lastBuilding.transform.Find("right").position;
						currentBuilding.transform.Rotate(0,90,0);
		
						tempBuilding = (GameObject)Instantiate(sllbuilding);
						tempBuilding.transform.position = sllbuilding.transform.Find("right").position;
						tempBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						tempBuilding.transform.Rotate(0,0,0);
				
						tempBuilding2 = (GameObject)Instantiate(alfbuilding);
						tempBuilding2.transform.eulerAngles = streetP.transform.eulerAngles;
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
				}else if (streetBarrageIndex == 2){

					if (streetP.name == "StreetA"){
						tempBuilding2 = (GameObject)Instantiate(allbuilding);
						tempBuilding2.transform.position = streetP.transform.Find("left2").position;
						tempBuilding2.transform.eulerAngles = streetP.transform.eulerAngles;
						tempBuilding2.transform.Rotate(0,-90,0);
						tempVector = tempBuilding2.transform.localPosition;
						tempVector.z = tempBuilding2.transform.localPosition.z - 2;
						tempBuilding2.transform.localPosition = tempVector;
					}
					if (streetP.name == "StreetB"){

						Destroy(buildings[x] as GameObject);
						buildings[x] = (GameObject)Instantiate(slfbuilding);
						currentBuilding = buildings[x]as GameObject;
						currentBuilding.transform.position = lastBuilding.transform.Find("right").position;
						currentBuilding.transform.Rotate(0,90,0);

						tempBuilding = (GameObject)Instantiate(blfbuilding);
						tempBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						tempVector = tempBuilding.transform.localScale;
						tempVector.z = -tempBuilding.transform.localScale.z;
						tempBuilding.transform.localScale = tempVector;
						tempBuilding.transform.Rotate(0,90,0);

					}
				}else if (streetBarrageIndex == 3){
					if (streetP.name == "StreetB"){
						tempBuilding = (GameObject)Instantiate(bllbuilding);
						tempBuilding.transform.position = streetP.transform.Find("left2").position;
						tempBuilding.transform.eulerAngles = streetP.transform.eulerAngles;
						tempBuilding.transform.Rotate(0,-90,0);
						tempVector = tempBuilding.transform.localPosition;
						tempVector.x = tempBuilding.transform.localPosition.x - 2;
						tempBuilding.transform.localPosition = tempVector;

						tempBuilding2 = (GameObject)Instantiate(slfbuilding);
						// streetRight2Pos comes from the main street's call, so this needs that
						// call to have run first.
						tempBuilding2.transform.position = streetRight2Pos;
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
						tempBuilding2.transform.Rotate(0,90,0);
					}
				}
				
				// Rescales the street along x so its length becomes left1 to this building's right
				// marker less 4.5 units. Example: left-to-right 100, left1-to-building-right 84.5
				// and scale.x 1 give (84.5-4.5)/100*1 = 0.8. Child markers such as right2 move
				// with the new scale.
				streetLefttoRight = Vector3.Distance(streetP.transform.Find("left").position, streetP.transform.Find("right").position);
				streetLeft1toCBuildingRight = Vector3.Distance(streetP.transform.Find("left1").position, currentBuilding.transform.Find("right").position);		
				tempVector = streetP.transform.localScale;
				tempVector.x = (streetLeft1toCBuildingRight-4.5f)/streetLefttoRight*streetP.transform.localScale.x;
				streetP.transform.localScale = tempVector;

				// index records the last building kept; if no building overshoots within 20 steps
				// the loop ends without reaching here and index stays 0.
				index = x;

				// For StreetA and StreetB, two more clones close the row: one at allbuilding's
				// right marker (StreetA) or the current building's (StreetB), turned -90, and a
				// mirrored copy of the first building at right2.
				if (streetBarrageIndex == 1){
					if (streetP.name == "StreetA"){
				
						tempBuilding = (GameObject)Instantiate(allbuilding);
						tempBuilding.transform.position = allbuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}

					if (streetP.name == "StreetB"){
						
						currentBuilding = buildings[x]as GameObject;
				
						tempBuilding = (GameObject)Instantiate(currentBuilding);
						tempBuilding.transform.position = currentBuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
				}else if (streetBarrageIndex == 2){
					if (streetP.name == "StreetA"){
				
						tempBuilding = (GameObject)Instantiate(allbuilding);
						tempBuilding.transform.position = allbuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
					if (streetP.name == "StreetB"){
						
						currentBuilding = buildings[x]as GameObject;
				
						tempBuilding = (GameObject)Instantiate(currentBuilding);
						tempBuilding.transform.position = currentBuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
				}else if (streetBarrageIndex == 3){
					if (streetP.name == "StreetA"){
				
						tempBuilding = (GameObject)Instantiate(allbuilding);
						tempBuilding.transform.position = allbuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
					if (streetP.name == "StreetB"){
						
						currentBuilding = buildings[x]as GameObject;
				
						tempBuilding = (GameObject)Instantiate(currentBuilding);
						tempBuilding.transform.position = currentBuilding.transform.Find("right").position;
						tempBuilding.transform.Rotate(0,-90,0);
				
						tempBuilding2 = (GameObject)Instantiate(buildings[0] as GameObject);
						tempBuilding2.transform.position = streetP.transform.Find("right2").position;
						tempBuilding2.transform.Rotate(0,90,0);
						tempVector = tempBuilding2.transform.localScale;
						tempVector.z = -tempBuilding2.transform.localScale.z;
						tempBuilding2.transform.localScale = tempVector;
					}
				}
				
				// Only the main street records right2, after rescaling, for StreetB's barrage 3
				// case.
				if (streetP.name == "Street"){
					streetRight2Pos = streetP.transform.Find("right2").position;
				}
				break;
			}//end if		
		}//end for
		
		// Clones buildings 0 to index and turns each a further 180 degrees; the next loop places
		// the first at right2 and chains the rest from each previous copy's right marker.
		for (int roadIndex = 0; roadIndex <= index; roadIndex++){
			tempBuilding2 = (GameObject)Instantiate(buildings[roadIndex] as GameObject);
			tempBuilding2.transform.Rotate(0,180,0);
			buildings2.Add(tempBuilding2);
		}

		for (int buildingIndex = 0; buildingIndex <= index; buildingIndex++){
			if (buildingIndex == 0){
				tempBuilding2 = (GameObject)buildings2[buildingIndex];
				tempBuilding2.transform.position = streetP.transform.Find("right2").position;
			}else{
				tempBuilding2 = (GameObject)buildings2[buildingIndex];
				tempBuilding = (GameObject)buildings2[buildingIndex-1];
				tempBuilding2.transform.position = tempBuilding.transform.Find("right").position;
			}
		}
		
		// Read by the next call, so StreetB sees StreetA's last copy.
		lastBuildingR = buildings2[index]as GameObject;
		// Reseeding to levelIndex*2 on every call makes the removal rolls and car picks below the
		// same sequence for all three streets of a level, since the number of rolls is fixed; only
		// the pickups use streetIndexID.
		Random.seed = levelIndex * 2;
		
		int rand = 0;
		
		// Each of the 12 street/streetP child pairs and each of the 10 streetN children is removed
		// on a roll of 1 out of 1 or 2.
		for (int beforeIndex = 1; beforeIndex <= 12; beforeIndex++){
			rand = (int)Mathf.Round(Random.Range(1,3));
			if (rand == 1){
				Destroy(streetP.transform.Find("street"+beforeIndex).gameObject);
				Destroy(streetP.transform.Find("streetP"+beforeIndex).gameObject);
			}	
		}
		
		for (int afterIndex = 1; afterIndex <= 10; afterIndex++){
			rand = (int)Mathf.Round(Random.Range(1,3));
			if (rand == 1){
				Destroy(streetP.transform.Find("streetN"+afterIndex).gameObject);
			}	
		}
				
		GameObject tempCar = null;
		Vector3 carPos = new Vector3(0,0,0);
		Vector3 carPosRot = new Vector3(0,0,0);
		int carRot = 0;

		for (int carIndex = 1; carIndex < 9; carIndex++){
			
			// Range(1,7) picks one of six car prefabs for each marker carPos1 to carPos8. Each
			// model has its own offset range and height; model 4, for example, shifts at most 4
			// units (Range(0,5)) and sits at 10.02.
			rand = (int)Mathf.Round(Random.Range(1,7));
			
			tempCar = (GameObject)Instantiate(Resources.Load("prefabs/cars/carP"+rand, typeof(GameObject)));
			// The car is parented to its marker, and its local offset starts from the marker's own
			// localPosition. The branches overwrite y and one horizontal component, z or x, chosen
			// by the y component of streetP's rotation quaternion.
			carPos = streetP.transform.Find("carPos"+carIndex).transform.localPosition;
			carPosRot = streetP.transform.Find("carPos"+carIndex).transform.eulerAngles;
			tempCar.transform.parent = streetP.transform.Find("carPos"+carIndex);
			
			carRot=Random.Range(0,360);
			if (rand == 1){		
				// Range(0,2) gives 0 or 1, choosing the sign of the offset.
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,30));
					}else{
						carPos.x = (Random.Range(0,30));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,30));
					}else{
						carPos.x = -(Random.Range(0,30));
					}
				}
				carPos.y = 3.94f;
			
			}else if (rand == 2){			
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,25));
					}else{
						carPos.x = (Random.Range(0,25));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,25));
					}else{
						carPos.x = -(Random.Range(0,25));
					}
				}
				carPos.y = 7.2f;
			}else if (rand == 3){
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,30));
					}else{
						carPos.x = (Random.Range(0,30));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,30));
					}else{
						carPos.x = -(Random.Range(0,30));
					}
				}
				carPos.y = 4.51f;
			}else if (rand == 4){
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,5));
					}else{
						carPos.x = (Random.Range(0,5));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,5));
					}else{
						carPos.x = -(Random.Range(0,5));
					}
				}
				carPos.y = 10.02f;
			}else if (rand == 5){
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,10));
					}else{
						carPos.x = (Random.Range(0,10));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,10));
					}else{
						carPos.x = -(Random.Range(0,10));
					}
				}
				carPos.y = 10.11f;
			}else{
				if (Mathf.Round(Random.Range(0,2)) == 1){ //rand Z position
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = (Random.Range(0,35));
					}else{
						carPos.x = (Random.Range(0,35));
					}				
				}else{
					if (streetP.transform.rotation.y == 0 || streetP.transform.rotation.y == 180){
						carPos.z = -(Random.Range(0,35));
					}else{
						carPos.x = -(Random.Range(0,35));
					}
				}
				carPos.y = 4.75f;
			}
			
			tempCar.transform.localPosition = carPos;
			// x is fixed at 270, and yaw is a random whole number from 0 to 359.
			tempCar.transform.eulerAngles = new Vector3(270,carRot,0);

		}
		
		
		//Street open lot items
		GameObject tempItem = null;
		// Pickup slots are reseeded from levelIndex, streetIndexID and the slot number, so each
		// street's pickups are fixed for a level yet differ between streets.
		Random.seed = levelIndex + (streetIndexID*2);// produces the same exact random numbers everytime
		int itemCount = (int)Mathf.Round(Random.Range(1,3));
		
		for (int itemIndex =1; itemIndex < 5; itemIndex++){
			// Example: level 3, StreetA (1), slot 2 gives presence seed 3+1+4 = 8 and type seed
			// 3+1+2+2 = 8. With equal seeds the first rolls match, so in slot 2 a present item is
			// always ammo.
			Random.seed = levelIndex+streetIndexID+(itemIndex*2);
			itemCount = (int)Mathf.Round(Random.Range(1,3));
			if (itemCount == 1){ // add item
				Random.seed = levelIndex+streetIndexID+itemIndex+2;
				itemCount = (int)Mathf.Round(Random.Range(1,3));
				if (itemCount == 1){ // add ammo pack						
					tempItem = (GameObject)Instantiate(streetItemAmmo, Vector3.zero, Quaternion.identity);
				}else{ // add recovery item	
				// Range(1,5) gives 1 to 4: adrenaline, energy, med kit, or bandage on 4.
				Random.seed = levelIndex+streetIndexID+itemIndex+4;
					itemCount = (int)Mathf.Round(Random.Range(1,5));
					if (itemCount == 1){
						tempItem = (GameObject)Instantiate(streetItemAdrenaline, Vector3.zero, Quaternion.identity);
					}else if (itemCount == 2){
						tempItem = (GameObject)Instantiate(streetItemEnergy, Vector3.zero, Quaternion.identity);
					}else if (itemCount == 3){
						tempItem = (GameObject)Instantiate(streetItemMedKit, Vector3.zero, Quaternion.identity);
					}else{
						tempItem = (GameObject)Instantiate(streetItemBandage, Vector3.zero, Quaternion.identity);
					}				
				}			
				// As with the crater item, the slot marker is then moved on z and carries the
				// item; float arguments make -4.5 to 4.5 a continuous range.
				tempItem.transform.parent = streetP.transform.Find("triggerItem"+itemIndex);
				tempItem.transform.localPosition = Vector3.zero;
				
				float itemRandZ = Random.Range(-4.5f,4.5f);		
				Vector3 tempVectorCIF = streetP.transform.Find("triggerItem"+itemIndex).transform.localPosition;
				tempVectorCIF.z = itemRandZ;
				streetP.transform.Find("triggerItem"+itemIndex).transform.localPosition = tempVectorCIF;	
				
				tempItem.transform.eulerAngles = new Vector3(0, Random.Range(0,360),0);
			}
		}
	}
	
	/// <summary>
	/// levelIndex is only ever read from PlayerPrefs in this class, so quitting writes back the
	/// value loaded in Awake.
	/// </summary>
	public virtual void OnApplicationQuit (){
		SaveStreetBuilderState();
	}
	
	public virtual void  LoadStreetBuilderState (){
		levelIndex = PlayerPrefs.GetInt("Level Index");	
		
		// A saved index above 46 requests scene 5; Awake continues its setup after this returns.
		if (levelIndex > 46) {
			Application.LoadLevel(5);
		}
	}
	
	public virtual void  SaveStreetBuilderState (){
		PlayerPrefs.SetInt("Level Index", levelIndex);
	}
}
