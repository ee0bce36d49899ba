/*
 * Scrolls a texture by adding a looping clip to the du object that animates its material's main
 * texture vertical offset.
 */
using UnityEngine;

public class conveyorBelt : MonoBehaviour {
	public float scrollSpeed = 0.1f;
    public GameObject du;
    Material mat;
	 
	// Use this for initialization
	public void Start () {
		
		mat = du.renderer.material;
		 
		Animation anim = (Animation)du.AddComponent(typeof(Animation));
		AnimationClip clip = new AnimationClip();
		clip.name = "test";
		// The offset climbs from 0 to 1 over 1/scrollSpeed seconds, so 0.1 gives a 10-second
		// cycle.
		AnimationCurve curve = AnimationCurve.Linear(0.0f, 0.0f, 1/scrollSpeed, 1.0f);
		clip.SetCurve("", typeof(Material), "_MainTex.offset.y", curve);
		anim.AddClip(clip, clip.name);
		anim.wrapMode = WrapMode.Loop;
		anim.Play(clip.name);
		
	}
	
	public void  Main () {

	}
}
