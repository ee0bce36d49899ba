using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Smooth Follow")]

public class SmoothFollow : MonoBehaviour{

	// The target we are following
	Transform target;
	Transform targetToCheck;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	Transform cachedTransform;
	RaycastHit hit;
	public bool collides = true;
	public bool collidesFollow = true;
	public Vector3 rayCastPos = Vector3.zero;
	public Vector3 mPlayerDirection = Vector3.zero;
	// flag indicates player is inside of a trigger - triggers are non collidable
	public bool playerInsideTrigger = false;
	// flag indicates camera is inside of a trigger - triggers are non collidable
	public bool camInsideTrigger = false;

	/// <summary>
	/// Coroutine Start waits one frame before looking up the target and player, so the objects they
	/// name can exist first; until then target is null and LateUpdate returns early.
	/// </summary>
	public IEnumerator Start(){
		cachedTransform = transform;
		yield return new WaitForSeconds(0);
		target = GameObject.Find("thirdPersonCamTarget").transform;
		targetToCheck = GameObject.Find("player").transform;
	}

	public void SetCollides(bool mVal){
		collides = mVal;
	}

	public void LateUpdate () {
		// Nothing moves until Start has found the target.
		if(!target) return;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currenyHeight = cachedTransform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Height and yaw are eased separately; a damping of 2 at 60 fps moves about 3% of the gap
		// per frame.
		currenyHeight = Mathf.Lerp (currenyHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Position is rebuilt from the target every frame, so only the yaw and height carry lag;
		// the x-z distance is always exact.
		cachedTransform.position = target.position;
		cachedTransform.position -= currentRotation * Vector3.forward * distance;
		
		cachedTransform.position = new Vector3 (cachedTransform.position.x, currenyHeight,
		                                        cachedTransform.position.z);
		
		// LookAt runs after the height is set so the camera pitches down toward the target.
		cachedTransform.LookAt (target);
		// When collides is on, rotationDamping is overwritten every frame, so the inspector value
		// only counts while it is off.
		if(collides){
			if(collidesFollow == true){ // set follow mode for smoothfollow (on)
			rotationDamping = 10; // a little more following
			} else {
			rotationDamping = 5; // a lot more lagging
			}
		}
	}
}
