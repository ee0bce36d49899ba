using UnityEngine;

[global::System.Serializable]
public class gamePlayMenuButton : MonoBehaviour
{
	private GUIQuadObj myGuiTexture;

	public virtual void Awake()
	{
		myGuiTexture = gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		myGuiTexture.mLocation.x = Screen.width * 0.07f;
		myGuiTexture.mScale.x = 0.45f;
		myGuiTexture.mScale.y = 0.45f;
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
