/*
 * In Start, sizes the attached GUITexture into a square that is 40% of screen width and places it
 * at 55% of width and 15% of height.
 */
using UnityEngine;

[global::System.Serializable]
public class menuLayoutSelectCharacterBio : MonoBehaviour
{
	private GUITexture myGuiTexture;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		myGuiTexture = (gameObject.GetComponent(typeof(GUITexture)) as GUITexture).guiTexture;
		Rect inset = myGuiTexture.pixelInset;
		inset.width = Screen.width * 0.4f;
		myGuiTexture.pixelInset = inset;
		inset = myGuiTexture.pixelInset;
		// The height also uses screen width, so on 1280x720 the inset becomes 512x512 at (704,
		// 108).
		inset.height = Screen.width * 0.4f;
		myGuiTexture.pixelInset = inset;
		inset = myGuiTexture.pixelInset;
		inset.x = Screen.width * 0.55f;
		myGuiTexture.pixelInset = inset;
		inset = myGuiTexture.pixelInset;
		inset.y = Screen.height * 0.15f;
		myGuiTexture.pixelInset = inset;
	}

	public virtual void Main()
	{
	}
}
