/*
 * In Awake, places the attached GUIQuadObj at 7% of screen width horizontally and scales it to
 * 0.45 on both axes.
 */
using UnityEngine;

[global::System.Serializable]
public class gamePlayMenuButton : MonoBehaviour
{
	private GUIQuadObj myGuiObj;

	public virtual void Awake()
	{
		myGuiObj = gameObject.GetComponent(typeof(GUIQuadObj)) as GUIQuadObj;
		myGuiObj.mLocation.x = Screen.width * 0.07f;
		myGuiObj.mScale.x = 0.45f;
		myGuiObj.mScale.y = 0.45f;
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
