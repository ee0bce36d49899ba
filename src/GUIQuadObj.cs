using UnityEngine;

/// <summary>
/// Draws mTexture with its top-left corner at mLocation (GUI pixels, y down from the top), at
/// mScale times the texture's own size. The layout scripts set mLocation and mScale.
/// </summary>
[System.Serializable]
public class GUIQuadObj : MonoBehaviour
{
	public Texture mTexture;
	public Vector2 mLocation = new Vector2(0, 0);
	public Vector2 mScale = new Vector2(1, 1);

	public virtual void OnGUI()
	{
		// The project carries no art, so a quad may have no texture to draw.
		if (mTexture != null)
			GUI.DrawTexture(new Rect(mLocation.x, mLocation.y, mTexture.width * mScale.x, mTexture.height * mScale.y), mTexture);
	}
}
