/*
 * Adds nothing of its own; press tracking is inherited unchanged from ButtonStates.
 */
using UnityEngine;

[System.Serializable]
public class ButtonCheatMenuOpenKeyboard : ButtonStates
{
}
