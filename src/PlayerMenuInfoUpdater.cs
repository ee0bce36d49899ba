/*
 * Forwards a menu refresh to the character texts, which redraw all values.
 */
using UnityEngine;

[System.Serializable] 
public class PlayerMenuInfoUpdater : MonoBehaviour
{
	public PlayerMenuCharacterTexts PlayerMCTexts;
	
	public virtual void  UpdatePlayerCharacterMenu (){
		PlayerMCTexts.UpdateTexts();
	}
	
	public virtual void  Main (){
	}
}
