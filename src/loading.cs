/*
 * After a single zero-second wait, destroys any background-music objects named "bgm" or
 * "bgmMainMenu" and then loads scene 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[global::System.Serializable]
public class loading : MonoBehaviour
{
	public WebController webController;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0);
		if (GameObject.Find("bgm") != null)
		{
			// Find is run a second time here; the first call only tests whether the object is
			// present.
			Destroy(GameObject.Find("bgm"));
		}
		if (GameObject.Find("bgmMainMenu") != null)
		{
			Destroy(GameObject.Find("bgmMainMenu"));
		}
		Application.LoadLevel(3);
	}

	public virtual void Awake()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void Main()
	{
	}
}
