/*
 * Shows a name or a portrait for either a sailor or a player, chosen by isSailor. A sailor name is
 * a localisation key, coloured by its quality index. Any other name is shown literally and
 * coloured by nobility level. The icon methods map an id to a sprite name. SetIcon keeps the
 * sprite's atlas, while SetNormalIcon and SetGrayIcon switch to the normal or the gray player icon
 * atlas.
 */
using UnityEngine;

[System.Serializable]
public class NameIconHelper{
	private const string ATLAS_GRAY_NAME = "Atlas/PlayerIconGrayAtlas";
	private const string ATLAS_NAME = "Atlas/PlayerIconAtlas";
	
	public static NameIconHelper GetInstance(){
		// Returns a new instance on every call, and the class keeps no state.
		return new NameIconHelper();
	}

	public virtual void SetName(string name, int colorVar, Transform nameTrans, bool isSailor){
		if (isSailor){
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(name), nameTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[colorVar], nameTrans);
		}else{
			NGUIUtility.SetLabelText(name.ToString(), nameTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetNobilityColor(colorVar), nameTrans);
		}
	}

	public virtual string GetName(string name, int colorVar, bool isSailor){
		string nameText = null;
		Color color = new Color();
		if (isSailor){
			nameText = LanguageManager.GetInstance().GetText(name);
			// colorVar indexes the sailorQualityColors array directly, so it must lie within that
			// array.
			color = ColorsFactory.GetInstance().sailorQualityColors[colorVar];
		}else{
			nameText = name.ToString();
			color = ColorsFactory.GetInstance().GetNobilityColor(colorVar);
		}

		// Returns NGUI colour markup instead of writing to a label, so the name can be embedded in
		// larger text.
		return NGUIUtility.GetTextWithColor(color, nameText);
	}
	
	public virtual void SetIcon(int icon, Transform iconTrans, bool isSailor){
		if (isSailor){
			NGUIUtility.SetSprite(GlobalConfig.GetSailorIconNameById(icon), iconTrans);
		}else{
			NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(icon), iconTrans);
		}
	}
	
	public virtual void SetNormalIcon(int icon, Transform iconTrans, bool isSailor){
		if (isSailor){
			NGUIUtility.SetAtlas(ATLAS_NAME, iconTrans, GlobalConfig.GetSailorIconNameById(icon), false);
		}else{
			NGUIUtility.SetAtlas(ATLAS_NAME, iconTrans, GlobalConfig.GetPhotoNameById(icon), false);
		}
	}
	
	public virtual void SetGrayIcon(int icon, Transform iconTrans, bool isSailor){
		if (isSailor){
			NGUIUtility.SetAtlas(ATLAS_GRAY_NAME, iconTrans, GlobalConfig.GetSailorIconNameById(icon), false);
		}else{
			NGUIUtility.SetAtlas(ATLAS_GRAY_NAME, iconTrans, GlobalConfig.GetPhotoNameById(icon), false);
		}
	}

}
