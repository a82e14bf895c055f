/*
 * Static helpers that find an NGUI component on a given Transform and set one property on it:
 * label text, colour and effect, sprite name and atlas, widget colour and alpha, button label and
 * enabled state, input text, or slider value. The label and sprite helpers read the component on
 * the Transform itself, while the button-text and input helpers search its children. The SetAtlas
 * overloads chain from an atlas resource path to a loaded UIAtlas, while SetSprite keeps the
 * sprite's current atlas.
 */
using UnityEngine;

[System.Serializable]
public class NGUIUtility{
	public const string SPRITE_TAB_EDGE_NORMAL = "tab_enge_normal";
	public const string SPRITE_TAB_EDGE_SELECTED = "tab_enge_pressed";
	
	public const string SPRITE_TAB_EDGE_NORMAL_SMALL = "tab_normal_edge_small";
	public const string SPRITE_TAB_EDGE_SELECTED_SMALL = "tab_selected_edge_small";
	public const string SPRITE_TAB_MID_NORMAL = "tab_normal_mid";
	public const string SPRITE_TAB_MID_SELECTED = "tab_selected_mid";
	
	public static void SetSpriteColor(Color color,Transform parent){
		// Each helper of this shape needs the component to be on the Transform. GetComponent gives
		// null when it is absent, and the next member access then throws.
		UISprite sprite = (UISprite)parent.GetComponent(typeof(UISprite));		
		sprite.color = color;
	}
	
	public static void SetParent(GameObject target,GameObject parent){
		// Assigning Transform.parent keeps the world transform and so changes the local values.
		// Saving and then restoring position and scale keeps the object's local layout under the
		// new parent.
		Vector3 localPos = target.transform.localPosition;
		Vector3 localScale = target.transform.localScale;
		target.transform.parent = parent.transform;
		
		target.transform.localScale = localScale;
		target.transform.localPosition = localPos;
	}
	
	public static UISprite AddSprite(GameObject target,string atlas,string spriteName){
		// Loads the atlas by its Resources path, lets NGUITools create the sprite on target, then
		// sizes it to the sprite's pixel dimensions.
		UIAtlas atlasObject = Resources.Load(atlas,typeof(UIAtlas)) as UIAtlas;
		UISprite spriteResult = NGUITools.AddSprite(target,atlasObject,spriteName);
		spriteResult.MakePixelPerfect();
		return spriteResult;
	}
	
	public static void SetLabelText(string text,Transform parent){
		UILabel label = (UILabel)parent.GetComponent(typeof(UILabel));		
		label.text = text;
	}
	
	public static void SetLabelColor(Color color,Transform parent){
		UILabel label = (UILabel)parent.GetComponent(typeof(UILabel));		
		label.color = color;
	}
	
	public static void SetLabelEffect(UILabel.Effect effect,Transform parent){
		UILabel label = (UILabel)parent.GetComponent(typeof(UILabel));		
		label.effectStyle = effect;
	}

	public static UIAtlas GetAtlas(Transform parent){
		UISprite sprite = (UISprite)parent.GetComponent(typeof(UISprite));
		UIAtlas atlas = sprite.atlas;

		return atlas;
	}
	
	public static void SetSprite(string spriteName,Transform parent){
		SetSprite(spriteName, parent, false);
	}
	
	/// <summary>
	/// Only the sprite name changes here, and the atlas already on the UISprite is used.
	/// Pixel-perfect sizing is applied only when isMakePerfect is true.
	/// </summary>
	public static void SetSprite(string spriteName,Transform parent, bool isMakePerfect){
		UISprite sprite = (UISprite)parent.GetComponent(typeof(UISprite));		
		UIAtlas atlas = sprite.atlas;
		sprite.spriteName = spriteName;
		sprite.GetAtlasSprite();
		if (isMakePerfect){
			sprite.MakePixelPerfect();
		}
	}
	
	public static UISprite SetAtlas(string atlasName,Transform parent,string spriteName){
		return SetAtlas(atlasName, parent, spriteName, false);
	}
	
	public static UISprite SetAtlas(string atlasName,Transform parent,string spriteName, bool isMakePerfect){
		// Loads the atlas with Resources.Load by path, then the UIAtlas overload does the rest.
		UIAtlas atlas = Resources.Load(atlasName,typeof(UIAtlas)) as UIAtlas;
		return SetAtlas(atlas, parent, spriteName, isMakePerfect);
	}
	
	public static UISprite SetAtlas(UIAtlas atlas,Transform parent,string spriteName, bool isMakePerfect){
		UISprite sprite = (UISprite)parent.GetComponent(typeof(UISprite));		
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.GetAtlasSprite();
		if (isMakePerfect){
			sprite.MakePixelPerfect();
		}
		
		return sprite;
	}
	
	public static string GetTextWithColor(Color color,string text){
		// Builds NGUI colour markup: the encoded colour in brackets opens the colour and [-]
		// closes it, so a colour and "ok" become "[<encoded colour>]ok[-]".
		string format = "[{0}]{1}[-]";
		return string.Format(format, NGUITools.EncodeColor(color),text);
	}
	
	public static void SetButtonText(string text,Transform parent){
		// The button helpers use the first UILabel found on the button or on its children.
		UILabel label = (UILabel)parent.GetComponentInChildren(typeof(UILabel));		
		label.text = text;
	}
	
	public static void SetButtonColor(Color color,Transform parent){
		UILabel label = (UILabel)parent.GetComponentInChildren(typeof(UILabel));		
		label.color = color;
	}
	
	public static void EnableButton(bool isEnable,Transform parent){
		// Switches only the UIButtonMessage component, which controls whether the button sends its
		// message.
		UIButtonMessage button = (UIButtonMessage)parent.GetComponent(typeof(UIButtonMessage));		
		button.enabled = isEnable;
	}
	
	public static void SetInputText(string text,Transform parent){
		UIInput label = (UIInput)parent.GetComponentInChildren(typeof(UIInput));
		// Sets the text of the label object held by the UIInput.
		label.label.text = text;
	}

	public static void SetSliderValue(float val,Transform parent){
		UISlider slider = (UISlider)parent.GetComponent(typeof(UISlider));
		slider.sliderValue = val;
	}

	public static void SetWidgetColor(Color newColor, Transform parent)
	{
		UIWidget widget = parent.GetComponent<UIWidget>();
		widget.color = newColor;

	}

	public static void SetWidgetAlpha(float newAlpha, Transform parent)
	{
		UIWidget widget = parent.GetComponent<UIWidget>();
		widget.alpha = newAlpha;
		
	}

	public static void RemoveBoxCollider(Transform target){
		// GetComponentsInChildren also includes the target itself. Object.Destroy removes each
		// collider at the end of the frame, so the colliders still exist during the current frame.
		BoxCollider[] colliders = target.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider collider in colliders){
			Object.Destroy(collider);
		}
	}
}
