/*
 * In Start, stretches the attached GUITexture's pixel inset to the full screen width and height,
 * keeping its x and y.
 */
using UnityEngine;

[global::System.Serializable]
public class menuLayoutSelectCharacterBackground : MonoBehaviour
{
	private GUITexture myGuiTexture;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		myGuiTexture = (gameObject.GetComponent(typeof(GUITexture)) as GUITexture).guiTexture;
		int width = Screen.width;
		// pixelInset returns a copy of the Rect, so each change is written back before the next
		// read.
		Rect inset = myGuiTexture.pixelInset;
		inset.width = width;
		myGuiTexture.pixelInset = inset;
		int height = Screen.height;
		inset = myGuiTexture.pixelInset;
		inset.height = height;
		myGuiTexture.pixelInset = inset;
	}

	public virtual void Main()
	{
	}
}
