/*
 * Singleton catalogue of suits and sail logos, filled by Init from the root arrays of two JSON
 * config files and keyed by id. Other code looks configs up by id or takes them as arrays, and
 * asks for the battle bonus of the player's selected suit. It also has ship prefabs instantiated
 * per suit, with sail textures applied from the player's suit data or from a given SuitInfo. Init
 * adds with Dictionary.Add, so a repeated id, or a second Init without Clear, throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuitManager : RootManager
{
	[System.NonSerialized]
	private static SuitManager instance_;

	[System.NonSerialized]
	private const string SUIT_CONFIG_FILE = "GameConfigSuit";

	[System.NonSerialized]
	private const string SUIT_SHIP_PATH = "newShip/Suit/";

	[System.NonSerialized]
	private const string SUIT_SHIP_EXHIBIT_PATH = "newShip/Suit/Exhibit/";

	[System.NonSerialized]
	private const string SAIL_LOGO_CONFIG_FILE = "GameConfigSailLogo";

	[System.NonSerialized]
	private const string SUIT_SHIP_PREFIX = "ship";

	private Dictionary<int, SuitConfig> suitMap_;

	private Dictionary<int, RequireConfig> sailLogoMap_;

	public SuitManager()
	{
		suitMap_ = new Dictionary<int, SuitConfig>();
		sailLogoMap_ = new Dictionary<int, RequireConfig>();
	}

	public static SuitManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SuitManager();
		return instance_;
	}

	public virtual void Clear()
	{
		suitMap_.Clear();
		sailLogoMap_.Clear();
	}

	public override void Init()
	{
		JsonValue suitConfig = HTUtility.LoadJsonConfig(SUIT_CONFIG_FILE).Get("root");
		for (int i = 0; i < suitConfig.GetLength(); i++)
		{
			JsonValue item = suitConfig.Get(i);
			SuitConfig suitConfig_ = new SuitConfig();
			suitConfig_.Init(item);
			suitMap_.Add(suitConfig_.id_, suitConfig_);
		}

		JsonValue sailLogoConfig = HTUtility.LoadJsonConfig(SAIL_LOGO_CONFIG_FILE).Get("root");
		for (int i = 0; i < sailLogoConfig.GetLength(); i++)
		{
			JsonValue item = sailLogoConfig.Get(i);
			RequireConfig logoConfig = new RequireConfig();
			logoConfig.Init(item);
			sailLogoMap_.Add(logoConfig.id_, logoConfig);
		}
	}

	public virtual RequireConfig GetSailLogoConfig(int sailLogoId)
	{
		RequireConfig result = null;
		sailLogoMap_.TryGetValue(sailLogoId, out result);
		return result;
	}

	/// <summary>
	/// The array order follows the dictionary's enumeration of values.
	/// </summary>
	public virtual RequireConfig[] GetSailLogoConfigArray()
	{
		RequireConfig[] result = new RequireConfig[sailLogoMap_.Count];
		sailLogoMap_.Values.CopyTo(result, 0);
		return result;
	}

	public virtual int GetSailLogoCount()
	{
		return sailLogoMap_.Count;
	}

	public virtual SuitConfig GetSuitConfig(int suitId)
	{
		SuitConfig result = null;
		suitMap_.TryGetValue(suitId, out result);
		return result;
	}

	public virtual SuitConfig[] GetSuitConfigArray()
	{
		SuitConfig[] result = new SuitConfig[suitMap_.Count];
		suitMap_.Values.CopyTo(result, 0);
		return result;
	}

	public virtual int GetSuitCount()
	{
		return suitMap_.Count;
	}

	/// <summary>
	/// Requires a config for the player's selected suit; otherwise suitConfig is null and the call
	/// throws. Example: a suit rate of 5 and a sailor rate of 3 for the property give 8 when the
	/// current ship has a sailor whose icon matches sailorIcon_, and 5 otherwise.
	/// </summary>
	public virtual int GetSuitBonus(string propName)
	{
		SuitConfig suitConfig = GetSuitConfig(PlayerInfo.GetInstance().GetSelectSuit());
		int result = suitConfig.GetBonusAddRate(propName);
		if (PlayerInfo.GetInstance().GetCurShip().HasSailorWithIcon(suitConfig.sailorIcon_))
			result += suitConfig.GetSailorBonusAddRate(propName);
		return result;
	}

	public virtual ShipController BuildShipController(int suitId)
	{
		// Ids of zero or below fall back to suit 1, so suit 3 loads newShip/Suit/ship3 and suit 0
		// loads newShip/Suit/ship1.
		if (suitId <= 0)
			suitId = 1;
		GameObject suitObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(SUIT_SHIP_PATH + SUIT_SHIP_PREFIX + suitId, typeof(GameObject)));
		ShipController sc = (ShipController)suitObj.GetComponent(typeof(ShipController));
		suitObj.transform.localPosition = new Vector3(0, 0, 0);
		// The look comes from the player's own suit data; with none, the prefab keeps its default
		// sail.
		SuitInfo suitInfo = PlayerInfo.GetInstance().GetSuitInfo(suitId, null);
		if (suitInfo != null)
			UpdateShipLook(sc, suitInfo);
		return sc;
	}

	/// <summary>
	/// Unlike BuildShipController, the look comes from the passed SuitInfo rather than the player's
	/// data. A null SuitInfo builds suit 1 with its default sail.
	/// </summary>
	public virtual ShipController BuildBattleShipController(SuitInfo suitInfo)
	{
		int suitId;
		if (suitInfo == null)
			suitId = 1;
		else
			suitId = suitInfo.id_;
		GameObject suitObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(SUIT_SHIP_PATH + SUIT_SHIP_PREFIX + suitId, typeof(GameObject)));
		ShipController sc = (ShipController)suitObj.GetComponent(typeof(ShipController));
		suitObj.transform.localPosition = new Vector3(0, 0, 0);
		if (suitInfo != null)
			UpdateShipLook(sc, suitInfo);
		return sc;
	}

	/// <summary>
	/// Same as BuildShipController, except that the instance keeps its prefab position.
	/// </summary>
	public virtual ShipController BuildShipExhibitObject(int suitId)
	{
		if (suitId <= 0)
			suitId = 1;
		GameObject suitObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(SUIT_SHIP_PATH + SUIT_SHIP_PREFIX + suitId, typeof(GameObject)));
		ShipController sc = (ShipController)suitObj.GetComponent(typeof(ShipController));
		SuitInfo suitInfo = PlayerInfo.GetInstance().GetSuitInfo(suitId, null);
		if (suitInfo != null)
			UpdateShipLook(sc, suitInfo);
		return sc;
	}

	/// <summary>
	/// The ship's sail equipment decides the sail model type. That type selects both the base
	/// texture and the composed texture of pattern, pattern color, logo and logo color.
	/// </summary>
	public virtual void UpdateShipLook(ShipController shipController, SuitInfo suitInfo)
	{
		SailEquipModelType sailType = (SailEquipModelType)shipController.GetEquipType(EquipType.sail);
		Texture sailTex = SailFactory.GetInstance().GetSailTexture(sailType, suitInfo.meshId_, suitInfo.meshColor_, suitInfo.logoId_, suitInfo.logoColor_);
		Texture baseTex = SailFactory.GetInstance().GetBaseTex(sailType);
		shipController.ShiftSailTex(baseTex, sailTex);
	}
}
