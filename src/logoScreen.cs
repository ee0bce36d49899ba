/*
 * Starts the main-menu music unless it is muted and keeps it alive across scene loads. It then
 * sets landscape orientation and loads scene 1 after 8.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[global::System.Serializable]
public class logoScreen : MonoBehaviour
{
	private GameObject bgm;

	public virtual IEnumerator Start()
	{
		if (RuntimeServices.EqualityOperator(PlayerPrefs.GetInt("muteMusic"), null))
		{
			PlayerPrefs.SetInt("muteMusic", 0);
		}
		if (PlayerPrefs.GetInt("muteMusic") == 0)
		{
			bgm = (GameObject)Instantiate(Resources.Load("prefabs/sounds/bgm/mainTheme", typeof(GameObject)));
			// loading.cs destroys the music object by this name.
			bgm.name = "bgmMainMenu";
			yield return new WaitForSeconds(0);
			// The object is marked to survive scene loads one frame after it is created.
			DontDestroyOnLoad(bgm.gameObject);
		}
		StartCoroutine(WaitAndFadeIn(8.7f));
	}

	public virtual IEnumerator WaitAndFadeIn(float secs)
	{
		Screen.orientation = ScreenOrientation.Landscape;
		// The 8.7-second count starts when Start launches this coroutine.
		yield return new WaitForSeconds(secs);
		Application.LoadLevel(1);
	}

	public virtual void Main()
	{
	}
}
