/*
 * Swaps a sprite to a pressed image while held and back to the sprite name cached in Start on
 * release; a disabled component ignores presses.
 */
using UnityEngine;


public class UIButtonPressed : MonoBehaviour 
{
	
	public UISprite uiSprite;
	
	public string pressedSprieName;
	public string originSpriteName;
	
	public virtual void Start()
	{
		originSpriteName = uiSprite.spriteName;
	}
	
	public virtual void OnPress(bool isPressed)
	{
		if(!enabled)
			return;
		if(!isPressed)
			NGUIUtility.SetSprite(originSpriteName,uiSprite.transform);
		else
			NGUIUtility.SetSprite(pressedSprieName,uiSprite.transform);
	}
}
