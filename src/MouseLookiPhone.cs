using UnityEngine;

/// <summary>
/// Mouse look driven by touch: iPhoneAnalogSticks feeds the look finger's delta through SetInput
/// and steps it with CustomUpdate once a frame. The last delta keeps turning the view until a new
/// one (zero when the finger rests or lifts) replaces it.
/// </summary>
[System.Serializable]
public class MouseLookiPhone : MonoBehaviour
{
	public float sensitivityX = 0.25f;
	public float sensitivityY = 0.25f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	private Vector2 inputDelta = Vector2.zero;
	private float rotationY = 0f;

	public virtual void SetInput(Vector2 delta)
	{
		inputDelta = delta;
	}

	/// <summary>
	/// Yaw follows x without limit; pitch follows y and is clamped to minimumY..maximumY.
	/// </summary>
	public virtual void CustomUpdate()
	{
		float rotationX = transform.localEulerAngles.y + inputDelta.x * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + inputDelta.y * sensitivityY, minimumY, maximumY);
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
	}
}
