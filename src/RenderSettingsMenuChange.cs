using UnityEngine;

[System.Serializable] 
public class RenderSettingsMenuChange : MonoBehaviour
{
	private float fogR;
	private float fogG;
	private float fogB;
	private float ambienR;
	private float ambienG;
	private float ambienB;
	
	/// <summary>
	/// Must run before SetRenderSettings, or Restore brings back zeros, which means black fog and
	/// ambient light.
	/// </summary>
	public virtual void  StoreRenderSettings (){
		fogR = RenderSettings.fogColor.r;
		fogG = RenderSettings.fogColor.g;
		fogB = RenderSettings.fogColor.b;
		ambienR = RenderSettings.ambientLight.r;
		ambienG = RenderSettings.ambientLight.g;
		ambienB = RenderSettings.ambientLight.b;
	}
	
	/// <summary>
	/// Menu look: fog and ambient are set to grey at 0.75 per channel, and fog is turned off. Alpha
	/// is left as it was.
	/// </summary>
	public virtual void  SetRenderSettings (){
		float v = 0.75f;
		RenderSettings.fogColor = new Color(v, RenderSettings.fogColor.g, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		v = 0.75f;
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, v, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		v = 0.75f;
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, v, RenderSettings.fogColor.a);
		v = 0.75f;
		RenderSettings.ambientLight = new Color(v, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		v = 0.75f;
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, v, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		v = 0.75f;
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, v, RenderSettings.ambientLight.a);
		RenderSettings.fog = false;
	}
	
	/// <summary>
	/// Turns fog on whatever its state was before Set. Alpha was not stored and stays as Set left
	/// it.
	/// </summary>
	public virtual void  RestoreRenderSettings (){
		RenderSettings.fog = true;
		float v = fogR;
		RenderSettings.fogColor = new Color(v, RenderSettings.fogColor.g, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		v = fogG;
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, v, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		v = fogB;
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, v, RenderSettings.fogColor.a);
		v = ambienR;
		RenderSettings.ambientLight = new Color(v, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		v = ambienG;
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, v, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		v = ambienB;
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, v, RenderSettings.ambientLight.a);
	}
	
	public virtual void  Main (){
	}
}
