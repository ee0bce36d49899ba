/*
 * Positions the attached text relative to the screen size and appends an upload notice to it in
 * Start.
 */
using UnityEngine;

[global::System.Serializable]
public class menuLayoutCheatsInfo : MonoBehaviour
{
	private GUIText myGuiText;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		myGuiText = (gameObject.GetComponent(typeof(GUIText)) as GUIText).guiText;
		Vector2 offset = myGuiText.pixelOffset;
		// On a 1280x720 screen the offset becomes (-512, -432).
		offset.x = -Screen.width * 0.4f;
		myGuiText.pixelOffset = offset;
		offset = myGuiText.pixelOffset;
		offset.y = -Screen.height * 0.6f;
		myGuiText.pixelOffset = offset;
		// The lines are appended, so any text set in the editor stays in front of them.
		myGuiText.text = myGuiText.text + "This game will upload your name, scores,\n";
		myGuiText.text = myGuiText.text + "e-mail (not required) and zip code (not required)\n";
		myGuiText.text = myGuiText.text + "to our high score database. To turn this feature\n";
		myGuiText.text = myGuiText.text + "off and skip registration, select AutoUpload OFF.";
	}

	public virtual void Main()
	{
	}
}
