/*
 * Swaps the scene's fog and ambient light for a menu look and puts them back later.
 * StoreRenderSettings must run before SetRenderSettings, because RestoreRenderSettings copies back
 * only what was stored; without it, the colours return as zero. Each colour changes one channel at
 * a time, with alpha kept as it is.
 */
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
	/// Keeps only red, green and blue; this class never changes alpha, so alpha needs no copy.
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
	/// Sets fog and ambient light to a light grey, 0.75 in each channel, and turns fog off.
	/// </summary>
	public virtual void  SetRenderSettings (){
		RenderSettings.fogColor = new Color(0.75f, RenderSettings.fogColor.g, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, 0.75f, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, 0.75f, RenderSettings.fogColor.a);
		RenderSettings.ambientLight = new Color(0.75f, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, 0.75f, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, 0.75f, RenderSettings.ambientLight.a);
		RenderSettings.fog = false;
	}
	
	public virtual void  RestoreRenderSettings (){
		// Fog is always switched back on, even if it was off before storing.
		RenderSettings.fog = true;
		RenderSettings.fogColor = new Color(fogR, RenderSettings.fogColor.g, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, fogG, RenderSettings.fogColor.b, RenderSettings.fogColor.a);
		RenderSettings.fogColor = new Color(RenderSettings.fogColor.r, RenderSettings.fogColor.g, fogB, RenderSettings.fogColor.a);
		RenderSettings.ambientLight = new Color(ambienR, RenderSettings.ambientLight.g, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, ambienG, RenderSettings.ambientLight.b, RenderSettings.ambientLight.a);
		RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r, RenderSettings.ambientLight.g, ambienB, RenderSettings.ambientLight.a);
	}
	
	public virtual void  Main (){
	}
}
