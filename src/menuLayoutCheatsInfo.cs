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
		float num = (0f - (float)Screen.width) * 0.4f;
		Vector2 pixelOffset_ = myGuiTexture.pixelOffset;
		pixelOffset_.x = num;
		myGuiTexture.pixelOffset = pixelOffset_;
		float num3 = (0f - (float)Screen.height) * 0.6f;
		Vector2 pixelOffset_2 = myGuiTexture.pixelOffset;
		pixelOffset_2.y = num3;
		myGuiTexture.pixelOffset = pixelOffset_2;
		myGuiTexture.text = myGuiTexture.text + "This game will upload your name, scores,\n";
		myGuiTexture.text = myGuiTexture.text + "e-mail (not required) and zip code (not required)\n";
		myGuiTexture.text = myGuiTexture.text + "to our high score database. To turn this feature\n";
		myGuiTexture.text = myGuiTexture.text + "off and skip registration, select AutoUpload OFF.";
	}

	public virtual void Main()
	{
	}
}
