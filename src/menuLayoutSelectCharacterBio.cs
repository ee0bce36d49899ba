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
		float num = (float)Screen.width * 0.4f;
		Rect pixelInset_ = myGuiTexture.pixelInset;
		pixelInset_.width = num;
		myGuiTexture.pixelInset = pixelInset_;
		float num3 = (float)Screen.width * 0.4f;
		Rect pixelInset_2 = myGuiTexture.pixelInset;
		pixelInset_2.height = num3;
		myGuiTexture.pixelInset = pixelInset_2;
		float num5 = (float)Screen.width * 0.55f;
		Rect pixelInset_3 = myGuiTexture.pixelInset;
		pixelInset_3.x = num5;
		myGuiTexture.pixelInset = pixelInset_3;
		float num7 = (float)Screen.height * 0.15f;
		Rect pixelInset_4 = myGuiTexture.pixelInset;
		pixelInset_4.y = num7;
		myGuiTexture.pixelInset = pixelInset_4;
	}

	public virtual void Main()
	{
	}
}
