using UnityEngine;

/// <summary>
/// The on-screen pad of the move stick (object "bPadStick", drawn by its GUIQuadObj, which draws with
/// y down from the top). iPhoneAnalogSticks gives the touch while down, in screen pixels with y up
/// from the bottom, and on release the rest spot (75, 245), already in GUIQuadObj's coordinates: by
/// the stick zone's centre.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(GUIQuadObj))]
public class ButtonStatesStick : MonoBehaviour
{
	/// <summary>
	/// While down the pad follows the touch at (x, y); when released it goes to the given rest spot (x, y).
	/// </summary>
	public virtual void CustomUpdate(bool down, int x, int y)
	{
		GUIQuadObj pad = GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		pad.mLocation = new Vector2(x, down ? Screen.height - y : y);
	}
}
