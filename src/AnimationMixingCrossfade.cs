/*
 * Maps input to character animations, cross-fading between run and idle and layering one-shot jump
 * and shoot clips over them; Start sets up the clips and layers that Update relies on.
 */
using UnityEngine;

public class AnimationMixingCrossfade : MonoBehaviour {

	public void Start () {
		animation.AddClip(animation["shoot"].clip, "shootUpperBody");
		animation["shootUpperBody"].AddMixingTransform(transform.Find("mover/gun"));
		animation["shootUpperBody"].AddMixingTransform(transform.Find("mover/roothandle/spine1"));
		
		animation.wrapMode = WrapMode.Loop;
		animation["jump"].wrapMode = WrapMode.Once;
		animation["shoot"].wrapMode = WrapMode.Once;
		animation["shootUpperBody"].wrapMode = WrapMode.Once;
		// Layer -1 sits below the one-shot clips on layer 0, so jump and shoot override run and
		// idle while they play.
		animation["idle"].layer = -1;
		animation["run"].layer = -1;
		animation.Stop();
	}

	public void Update () {
		if (Mathf.Abs(Input.GetAxis("Vertical")) > 0.1f) {
			animation.CrossFade("run");
			animation["run"].speed = Mathf.Sign(Input.GetAxis("Vertical"));
		} else {
			animation.CrossFade("idle");
		}

		if (Input.GetButtonDown("Jump")) {
			animation.CrossFade("jump", 0.3f);
		}

		if (Input.GetButtonDown("Fire1")) {
			// When running carries most of the weight, the upper-body copy is used so the legs
			// keep running.
			if (animation["run"].weight > 0.5) {
				animation.CrossFadeQueued("shootUpperBody", 0.3f, QueueMode.PlayNow);
			} else {
				animation.CrossFadeQueued("shoot", 0.3f, QueueMode.PlayNow);
			}
		}
	}
}
