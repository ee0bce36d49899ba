/*
 * Holds menu assets set in the inspector: a GUI skin, click and music audio sources, power bar and
 * splash textures, and one font array for each kind of text. Main is empty.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scripts/Menus/SubClasses/MenuData")]
public class MenuData : MonoBehaviour
{
	public GUISkin guiSkin;

	public AudioSource menuClick;

	public AudioSource menuMusic;

	public Texture powerBarFilled;

	public Texture powerBarEmpty;

	public Texture splashScreen;

	public Font[] labelFont;

	public Font[] smallButtonFont;

	public Font[] buttonFont;

	public Font[] titleFont;

	public Font[] textFont;

	public Font[] smallDescriptionFont;

	public Font[] gameInfoFont;

	public virtual void Main()
	{
	}
}
