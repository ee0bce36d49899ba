/*
 * Moves the CharacterController forward and back from the Vertical axis and applies jumps and
 * gravity every frame. Input is read only while grounded, so the direction is kept in the air. The
 * grounded flag comes from the previous Move's collision flags.
 */
using UnityEngine;

[global::UnityEngine.RequireComponent(typeof(CharacterController))]
[global::System.Serializable]
public class gravity : MonoBehaviour
{
	private float jumpSpeed;

	private float js;

	private Vector3 moveDirection;

	private bool grounded;

	private CharacterController controller;

	private Transform myTransform;

	public gravity()
	{
		jumpSpeed = 12f;
		js = 40f;
		moveDirection = Vector3.zero;
	}

	public virtual void Start()
	{
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		myTransform = transform;
		print("start Gravity");
	}

	public virtual void Update()
	{
		if (grounded)
		{
			moveDirection = new Vector3(0f, 0f, Input.GetAxis("Vertical"));
			moveDirection = myTransform.TransformDirection(moveDirection);
			if (Input.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}
		}
		// Gravity accumulates at 40 units per second squared, so a jump speed of 12 reaches its
		// peak after 0.3 s.
		moveDirection.y -= js * Time.deltaTime;
		CollisionFlags collisionFlags = controller.Move(moveDirection * Time.deltaTime);
		// True only when this frame's move collided with something below the controller.
		grounded = (collisionFlags & CollisionFlags.Below) != 0;
	}

	public virtual void Main()
	{
	}
}
