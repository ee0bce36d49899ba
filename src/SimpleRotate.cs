/*
 * Sets absolute angles from elapsed time, so at 2 seconds they are (40, 30, 10).
 */
using System;

[Serializable]
public class SimpleRotate : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 speed = new UnityEngine.Vector3(20f, 15f, 5f);

	public virtual void Update()
	{
		transform.localEulerAngles = speed * UnityEngine.Time.time;
	}

	public virtual void Main()
	{
	}
}
