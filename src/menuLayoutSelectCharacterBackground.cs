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
		Rect pixelInset_ = myGuiTexture.pixelInset;
		pixelInset_.width = width;
		myGuiTexture.pixelInset = pixelInset_;
		int height = Screen.height;
		Rect pixelInset_2 = myGuiTexture.pixelInset;
		pixelInset_2.height = height;
		myGuiTexture.pixelInset = pixelInset_2;
	}

	public virtual void Main()
	{
	}
}
