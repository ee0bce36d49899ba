/*
 * Loads scene index 11 as soon as this object starts.
 */
using UnityEngine;
using System;

[Serializable]
public class PreLogo : MonoBehaviour
{
		public virtual void  Start (){
		Application.LoadLevel(11);
		}
	
	public virtual void  Main (){
	}
}
