/*
 * Exposes a GUIText field for the inspector; Awake has an empty body.
 */
using UnityEngine;

public class CharaterMenuDemoCheck : MonoBehaviour {
public GUIText versionText;

	public void Awake () {
	}
}
