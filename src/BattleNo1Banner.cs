/*
 * Reads icon, name and nobility from JSON and passes them to the battle manager's banner texture
 * for rendering.
 */
using System;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class BattleNo1Banner : MonoBehaviour 
{
	public Material no1Material;

	public virtual void Create(JsonValue json)
	{
		int icon = json.Get("icon").GetInt();
		string name = json.Get("name").GetString();
		int nobility = json.Get("nobility").GetInt();
		BattleManager.GetInstance().bannerTex.Shot (icon, name, nobility);
	}
}
