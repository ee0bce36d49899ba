using System;
using UnityEngine;

public class iPhoneAnalogSticks : MonoBehaviour {
private int touchZoneWidth = 140;
private int touchZoneHeight = 140;
 
private bool leftStickDown = false;
private bool rightStickDown = false;
 
private Rect leftStickBounds;

private Vector2 leftStickCenter;

private Vector3 tempVector = new Vector3(0,0,0);
 
private int leftStickTouchId = -1;
private int rightStickTouchId = -1;
private ButtonStatesStick bPadStickCompo;
bool isLeftSDown = false;
Vector3 lastMousePosition;
    
public FPSWalkeriPhone fpsWalkeriPhone;
public MouseLookiPhone look2;
	private Touch touch;
	private int count;	
	private Vector2 lDiff = new Vector2(0,0);
	private Vector3 lDiff3 = new Vector3(0,0,0);

	public void Start(){
		iPhoneSettings.screenCanDarken = false;
		count = Input.touchCount;
		
      // Automatically calculate the analog stick touch zone size
      touchZoneWidth = (int)(Screen.width / 2.1f);
      touchZoneHeight = (int)(Screen.height / 2.1f);
	  // Left stick is the lower-left rectangle in touch space, where y starts at the bottom.
	  leftStickBounds = new Rect(0, 0, touchZoneWidth, touchZoneHeight);
      leftStickCenter = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
      // Throws if no object named "bPadStick" is in the scene.
      bPadStickCompo = (ButtonStatesStick) GameObject.Find("bPadStick").GetComponent(typeof(ButtonStatesStick));
		Input.multiTouchEnabled = true;	  
      lastMousePosition = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));    
		print ("iphoneanalogSticks");
	}
	
	public void Update(){
		count = Input.touchCount;
		// first loop through all touches for start (down)
		for (int i = 0; i < count; i++) {
			// store touch into touch object and create a unique finger id
			touch = Input.GetTouch(i);
			 // if the current touch just began
			if (touch.phase == TouchPhase.Began) {
				// Each stick keeps the first finger that lands on it; later fingers are ignored
				// until that finger lifts.
				if (!leftStickDown) {
					// see if that touch position is inside the left stick
                    leftStickDown = IsThumbInsideBounds(touch.position, leftStickBounds);
                    
					if (leftStickDown) {
						// set the fingerid for that current left stick touch
						leftStickTouchId = touch.fingerId;
						// A touch that claimed the left stick must not also claim the right one.
						continue;
					}
				}
				
                // Any new touch outside the left zone starts the look stick, so it covers the rest
                // of the screen.
                if (!rightStickDown) {
					// right stick is being touched so don't run this if left is being touched in place
                    rightStickDown = !IsThumbInsideBounds(touch.position, leftStickBounds);
					// if the right stick is being touched set the fingerid
                    if (rightStickDown) {
						rightStickTouchId = touch.fingerId;
					}
				}
			// else if the current touch phase is moving
			} else if (touch.phase == TouchPhase.Moved) {
				// if the left stick is down and this touch if the same as the previous...do something
                if (leftStickDown && leftStickTouchId == touch.fingerId) {
					// Offset from the zone centre drives movement, so the stick is fixed and not
					// placed where the thumb lands.
					lDiff = (touch.position - leftStickCenter);
					lDiff3 = new Vector3(lDiff.x,0,lDiff.y);
					bPadStickCompo.CustomUpdate(true, (int)touch.position.x, (int)touch.position.y);
					// left and right staggered shut off
					if(lDiff3.x >= -4 && lDiff3.x <= 4){
						lDiff3.x = 0;
					} else if(lDiff3.x <= 0 && lDiff3.x > -70){
					} else if(lDiff3.x >= 0 && lDiff3.x < 70){
					} else {
						if(lDiff3.x < -70){
							lDiff3.x = -70;
						}
						if(lDiff3.x > 70){
							lDiff3.x = 70;
						}
					}
					// Up and Down staggered shut off
					if(lDiff.y >= -4 && lDiff.y <= 4){
						tempVector = lDiff3;
						tempVector.z = 0;
						fpsWalkeriPhone.SetMoveDirection(tempVector);
					} else {
						tempVector = lDiff3;
						if(lDiff.y <= 0 && lDiff.y >= -70){
							tempVector.z = -64;
							fpsWalkeriPhone.SetMoveDirection(tempVector);
						} else if(lDiff.y >= 0 && lDiff.y <= 70){
							tempVector.z = ((lDiff.y+4)/64 * 100);
							fpsWalkeriPhone.SetMoveDirection(tempVector);
						} else {
							if(lDiff.y < -70){
								tempVector.z = -70;
								fpsWalkeriPhone.SetMoveDirection(tempVector);
							}
							// Past 70 forward holds the speed the ramp reaches at 70.
							if(lDiff.y > 70){
								tempVector.z = ((70+4)/64f * 100);
								fpsWalkeriPhone.SetMoveDirection(tempVector);
							}
						}
					}
				}	

				// Touch delta feeds the look code in place of mouse movement.
				if(rightStickDown && rightStickTouchId == touch.fingerId){
					// look2 camera movement - loaded straight from mouse look code but added touch
					look2.SetInput(touch.deltaPosition);
				}
			// end of moved if
			} else if (touch.phase == TouchPhase.Stationary) {
				// A still finger sends zero so the view stops turning instead of repeating the
				// last delta.
				if(rightStickDown && rightStickTouchId == touch.fingerId){
					look2.SetInput(Vector2.zero);
				}
			// ending phase if
            } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				// set the dpad reset if the left stick was what just was released
				if(leftStickDown && leftStickTouchId == touch.fingerId){
					// Puts the on-screen pad graphic back at its rest spot.
					bPadStickCompo.CustomUpdate(false, 75, 245);
					leftStickDown = false;
					// Movement stops as soon as the left finger lifts.
					fpsWalkeriPhone.SetMoveDirection(Vector3.zero);
					leftStickTouchId = -1;
				}
				// set the view stick reset if the right stick was what just was released
				if(rightStickDown && rightStickTouchId == touch.fingerId){
					rightStickDown = false;
					look2.SetInput(Vector2.zero);
					rightStickTouchId = -1;
				}
			}
		}
		
		// Walker and look are stepped here, after input, so they use this frame's touches.
		look2.CustomUpdate();
		fpsWalkeriPhone.CustomUpdate();
	}
	
	public bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds) {
		return analogBounds.Contains(touchPosition);
	}
}
