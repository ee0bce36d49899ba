using UnityEngine;

[System.Serializable] 
public class OnlyDisplayOnMobile : MonoBehaviour
{
	public virtual void  Start (){
		SetRenderersEnabled(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
	}
	
	/// <summary>
	/// Shows or hides each Renderer and GUIText found under this object, logging each one.
	/// </summary>
	public virtual void  SetRenderersEnabled ( bool use  ){
		Debug.Log("ENABLED:" + use);
		var   renderers = gameObject.GetComponentsInChildren(typeof( Renderer));
		if (renderers !=null ) {
			foreach (Renderer renderer in renderers) {
				renderer.enabled = use;
				Debug.Log("   Disabled");
			}
		}
		var   texts = gameObject.GetComponentsInChildren(typeof( GUIText));
		if (texts !=null ) {
			foreach (GUIText text in texts) {
				text.enabled = use;
				Debug.Log("   Disabled");
			}
		}
	}
}
