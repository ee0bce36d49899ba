using UnityEngine;

/// <summary>
/// Shared by the GUITexture buttons: the mouse going down on this object's GUITexture starts a
/// press, which lasts until the mouse button is released or a caller clears it with SetIsPressed(false).
/// </summary>
[System.Serializable]
public class ButtonStates : MonoBehaviour
{
	private bool isPressed;

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && (GetComponent(typeof(GUITexture)) as GUITexture).HitTest(Input.mousePosition))
			isPressed = true;
		else if (Input.GetMouseButtonUp(0))
			isPressed = false;
	}

	public virtual bool GetIsPressed()
	{
		return isPressed;
	}

	public virtual void SetIsPressed(bool value)
	{
		isPressed = value;
	}
}
