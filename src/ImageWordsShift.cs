/*
 * Has LanguageManager refresh every sprite in imageWordsSprites, in array order.
 */
using UnityEngine;
using System;

[Serializable]
public class ImageWordsShift {
	public UISprite[] imageWordsSprites;
	
	public virtual void Refresh() {
		foreach (UISprite sprite in imageWordsSprites) {
			LanguageManager.GetInstance().RefreshSprite(sprite);
		}
	}
}
