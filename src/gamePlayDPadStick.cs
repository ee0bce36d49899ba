using UnityEngine;

[global::System.Serializable]
public class gamePlayDPadStick : MonoBehaviour
{
	private GUIQuadObj myGuiTexture;

	public virtual void Awake()
	{
		myGuiTexture = gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
