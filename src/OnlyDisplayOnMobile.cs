using UnityEngine;

[System.Serializable] 
public class OnlyDisplayOnMobile : MonoBehaviour
{
	public virtual void  Start (){
		SetRenderersEnabled(true);
	}
	
	/// <summary>
	/// Only logs each Renderer and GUIText found under this object; the flag is logged but no
	/// component changes.
	/// </summary>
	public virtual void  SetRenderersEnabled ( bool use  ){
		Debug.Log("ENABLED:" + use);
		var   renderers = gameObject.GetComponentsInChildren(typeof( Renderer));
		if (renderers !=null ) {
			foreach (Component renderer in renderers)
				Debug.Log("   Disabled");
		}
		var   texts = gameObject.GetComponentsInChildren(typeof( GUIText));
		if (texts !=null ) {
			foreach (Component text in texts)
				Debug.Log("   Disabled");
		}
	}
}
