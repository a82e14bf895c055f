// Replacement for NGUI: UIAtlas, a texture holding many named sprites, and UIAnchor and UITweener, which the
// game only sets up or switches on and off.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	/// <summary>
	/// A named area of the atlas texture, in pixels.
	/// </summary>
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public Material spriteMaterial;
	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>
	/// The sprite called name, or null.
	/// </summary>
	public virtual Sprite GetSprite(string name)
	{
		foreach (Sprite sprite in spriteList)
			if (sprite.name == name) return sprite;
		return null;
	}
}

/// <summary>
/// Keeps its object at a side of the screen.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 relativeOffset;
	public float fixedZ;
}

/// <summary>
/// A tween component of NGUI that animates a widget while enabled.
/// </summary>
public class UITweener : MonoBehaviour
{
}
