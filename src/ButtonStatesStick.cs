using UnityEngine;

/// <summary>
/// The on-screen pad of the move stick (object "bPadStick", drawn by its GUIQuadObj). Touches come
/// in screen pixels with y up from the bottom, while GUIQuadObj draws with y down from the top.
/// </summary>
[System.Serializable]
public class ButtonStatesStick : MonoBehaviour
{
	// Where the pad rests when the stick is released, in GUIQuadObj's coordinates.
	public Vector2 restSpot = new Vector2(75, 245);

	/// <summary>
	/// While down the pad follows the touch at (x, y); when released it goes back to restSpot.
	/// </summary>
	public virtual void CustomUpdate(bool down, int x, int y)
	{
		GUIQuadObj pad = GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		if (down)
		{
			pad.mLocation.x = x;
			pad.mLocation.y = Screen.height - y;
		}
		else
			pad.mLocation = restSpot;
	}
}
