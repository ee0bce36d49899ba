using UnityEngine;

/// <summary>
/// Shared by the GUITexture buttons: the mouse going down on this object's GUITexture latches a
/// press, which stays until a caller clears it with SetIsPressed(false).
/// </summary>
[System.Serializable]
public class ButtonStates : MonoBehaviour
{
	private bool isPressed;

	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && (GetComponent(typeof(GUITexture)) as GUITexture).HitTest(Input.mousePosition))
			isPressed = true;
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
