/*
 * Moves and turns a CharacterController from direction and turn values set by other code. Nothing
 * here reads input or runs per frame on its own, so a caller sets the values with SetMoveDirection
 * and SetRotDirection and then calls CustomUpdate and CustomRotate itself.
 */
using System;

[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.CharacterController))]
public class FPSWalkeriPhone : UnityEngine.MonoBehaviour
{
	public float speed = 0.2f;
	private float jumpSpeed = 10f;
	private float gravity = 35;
	public int rotateSpeed = 12;
	private float yRot;
	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;
	private UnityEngine.Vector3 moveSpeed = UnityEngine.Vector3.zero;
	private UnityEngine.Vector3 baseDirection = UnityEngine.Vector3.zero;
	private bool allowMove = true;
	private bool allowRot = true;
	private UnityEngine.CharacterController controller;
	private UnityEngine.Transform trans;
	private float deltaTime;

	public virtual void Start()
	{
		controller = (UnityEngine.CharacterController)GetComponent(typeof(UnityEngine.CharacterController));
		trans = transform;
		deltaTime = UnityEngine.Time.deltaTime;
	}

	public virtual float GetMoveDirection()
	{
		return moveDirection.magnitude;
	}

	public virtual float GetMoveDirectionSpeed()
	{
		return baseDirection.z;
	}

	public virtual float GetMoveStrafeSpeed()
	{
		return baseDirection.x;
	}

	public virtual void SetMoveSpeed(UnityEngine.Vector3 moveSpeed)
	{
		moveDirection = moveSpeed;
	}

	public virtual void SetAllowToMove(bool isAllowed)
	{
		allowMove = isAllowed;
	}

	public virtual void SetAllowToRot(bool isAllowed)
	{
		allowRot = isAllowed;
	}

	public virtual void CustomUpdate()
	{
		deltaTime = UnityEngine.Time.deltaTime;
		moveDirection = baseDirection;
		moveDirection = trans.TransformDirection(moveDirection);
		moveDirection *= speed;
		// Below this squared length, no move or gravity is applied this call. With speed 0.2, a
		// unit input gives 0.2, which squares to 0.04, so an input needs a length above about 1.58
		// to move.
		if (!(moveDirection.sqrMagnitude >= 0.1f))
		{
			return;
		}
		// Gravity only lowers y for this one call; moveDirection is rebuilt from baseDirection
		// each call, so it never builds up into a fall speed.
		moveDirection.y -= this.gravity * deltaTime;
		if (!allowMove)
		{
			moveDirection = UnityEngine.Vector3.zero;
		}
		// When moving is not allowed, Move still runs but with a zero vector.
		controller.Move(moveDirection * deltaTime);
	}

	public virtual void CustomRotate()
	{
		// Yaw in degrees: rotateSpeed 12 with yRot 1 at 0.02 s per frame turns 0.24 degrees.
		trans.Rotate(0, rotateSpeed * UnityEngine.Time.deltaTime * yRot, 0);
	}

	public virtual void SetMoveDirection(UnityEngine.Vector3 moveDir)
	{
		baseDirection = moveDir;
	}

	public virtual void SetRotDirection(float rotSpeed)
	{
		yRot = rotSpeed;
	}

	public virtual void Main()
	{
	}
}
