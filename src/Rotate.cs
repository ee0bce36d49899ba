/*
 * Spins its object each frame by speed degrees per second around each axis.
 */
using System;

[Serializable]
public class Rotate : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 speed = new UnityEngine.Vector3(10, 20, 30);

	public virtual void Update()
	{
		transform.Rotate(speed * UnityEngine.Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
