/*
 * Shows textObject while an object named player is inside this trigger and hides it when it
 * leaves, after moving the trigger to the carPos1 child of Street.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class noGoBackWall : MonoBehaviour {
		
	public GameObject textObject;

	private GameObject street1Ref;
	
	public void Awake() {
		// Hidden here so the text stays off until the first entry.
		textObject.active = false;
	}
	
	public IEnumerator Start () {	
		yield return new WaitForSeconds(1); 
		street1Ref = GameObject.Find("Street");
		transform.position = street1Ref.transform.Find("carPos1").position;
	}
	
	
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "player") {
			textObject.active = true;
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "player") {
			textObject.active = false;
		}
	}
	
}
