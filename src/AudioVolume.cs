/*
 * Plays an ambient music prefab from Resources unless muted; the Mute button toggles it and stores
 * the choice in the muteMusic preference.
 */
using UnityEngine;

public class AudioVolume : MonoBehaviour {
private GameObject ambient;
public string audioSource;

	public void Awake () {
		if(PlayerPrefs.GetInt("muteMusic")== 0){StartAmbient();}
	}

	public void Update () {
		if(Input.GetButtonUp("Mute")){
			muteMusicOnOff();
		}
	}

	public void muteMusicOnOff () {
		if (PlayerPrefs.GetInt ("muteMusic") == 0) {
			ambient.audio.volume = 0.0f;
            Destroy(ambient);
			PlayerPrefs.SetInt("muteMusic", 1);
		} else {
			StartAmbient();
			PlayerPrefs.SetInt("muteMusic", 0);
		}
	}
	
	public void StartAmbient () {
		// Each call creates a new instance from the prefab at the audioSource path.
		ambient = Instantiate(Resources.Load(audioSource, typeof(GameObject))) as GameObject;
	}
}
