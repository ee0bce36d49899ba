using UnityEngine;

[global::System.Serializable]
public class menuLayoutCheatsInfo : MonoBehaviour
{
	private GUIText myGuiTexture;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		myGuiTexture = (gameObject.GetComponent(typeof(GUIText)) as GUIText).guiText;
		Vector2 offset = myGuiTexture.pixelOffset;
		offset.x = -Screen.width * 0.4f;
		myGuiTexture.pixelOffset = offset;
		offset = myGuiTexture.pixelOffset;
		offset.y = -Screen.height * 0.6f;
		myGuiTexture.pixelOffset = offset;
		myGuiTexture.text = myGuiTexture.text + "This game will upload your name, scores,\n";
		myGuiTexture.text = myGuiTexture.text + "e-mail (not required) and zip code (not required)\n";
		myGuiTexture.text = myGuiTexture.text + "to our high score database. To turn this feature\n";
		myGuiTexture.text = myGuiTexture.text + "off and skip registration, select AutoUpload OFF.";
	}

	public virtual void Main()
	{
	}
}
