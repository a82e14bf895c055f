/*
 * Keeps per-device session state in a singleton that is created lazily: login and account details,
 * the server list, the chosen server, audio and battle-panel toggles, the active page, and a
 * timestamp for each money notice key. Init restores the persisted part from the UserData JSON
 * file or falls back to defaults, and Save writes the same keys back, so a key added to one must
 * be added to the other. SetServers fills the server list from a response, and lookups then read
 * it. The page, server list, social, node and cabin flags live only in memory.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class SessionManager
{
	[System.NonSerialized]
	public static int LIMIT_MONEY_NOTIFY_HOUR = 12;
	/// <summary>
	/// Computed once, when the type is initialized, from LIMIT_MONEY_NOTIFY_HOUR, which is declared
	/// above it and so already holds 12: 12 * 60 * 60 = 43200. Changing the public hour later does
	/// not update this value.
	/// </summary>
	[System.NonSerialized]
	private static int LIMIT_MONEY_NOTIFY_TIME = LIMIT_MONEY_NOTIFY_HOUR * 60 * 60;
	[System.NonSerialized]
	private const string CONFIG_PATH = "UserData";
	[System.NonSerialized]
	private const string JSON_MONEY_TIME = "moneyTime";
	[System.NonSerialized]
	private static SessionManager instance_;
	/// <summary>
	/// servers_ indexes the servers by ID for lookups, and linkedServers_ holds the same objects in
	/// response order, so its first entry serves as the fallback choice.
	/// </summary>
	private Dictionary<int, AreaServerInfo> servers_;
	private List<AreaServerInfo> linkedServers_;
	private string notice_;
	private string sign_;
	private int lastAreaId_;
	private string loginId_;
	private string loginName_;
	private bool isFirstLogin_;
	private bool isFastBattle_;
	private int accountType_;
	private long createTime_;
	private AreaServerInfo currentServer_;
	private bool isShouldLoadServer_;
	private string macAddr_;
	private int gameVersion_;
	/// <summary>
	/// Maps a notice key to the time value recorded by SetMoneyNotifyTime, in the units of
	/// GameManager.GetCurrentTime.
	/// </summary>
	private Dictionary<string, long> moneyNotifyTime_;
	private bool isMusicOn_;
	private bool isSoundOn_;
	private bool isLeftBattleInfoOpen_;
	private bool isRightBattleInfoOpen_;
	private bool isOpenSocial_;
	private bool isLivingCabinRecruit_;
	private int livingCabinId_;
	private bool isOpenNode_;
	private Page page_;
	private BaseCustomPage customPage_;
	/// <summary>
	/// The first call creates the instance with constructor defaults only; persisted values appear
	/// after Init runs.
	/// </summary>
	public static SessionManager GetInstance()
	{
		object obj = instance_;
		if (RuntimeServices.EqualityOperator(null, obj)){ instance_ = new SessionManager();
	}
		return instance_;
	}



	public virtual bool IsLivingCabinRecruit()
	{
		return isLivingCabinRecruit_;
	}



	public virtual void SetLivingCabinRecruit(bool val)
	{
		isLivingCabinRecruit_ = val;
	}



	public virtual void SetLivingCabinId(int val)
	{
		livingCabinId_ = val;
	}



	public virtual int GetLivingCabinId()
	{
		return livingCabinId_;
	}



	public virtual void SetMoneyNotifyTime(string key, int val)
	{
		if (moneyNotifyTime_.ContainsKey(key))
		{
			moneyNotifyTime_[key] = (long)val;
		}
		else
		{
			moneyNotifyTime_.Add(key, (long)val);
		}
	}



	/// <summary>
	/// A key that was never recorded always notifies. Otherwise it notifies once the elapsed time
	/// reaches the limit: a recorded 1000 and a current 44200 give 43200, which is not below 43200,
	/// so it returns true; at 44199 it returns false.
	/// </summary>
	public virtual bool IsMoneyNotify(string key)
	{
		if (!moneyNotifyTime_.ContainsKey(key))
		{
			return true;
		}
		if (GameManager.GetInstance().GetCurrentTime() - moneyNotifyTime_[key] >= LIMIT_MONEY_NOTIFY_TIME)
		{
			return true;
		}
		return false;
	}



	/// <summary>
	/// Resets the server-load flag and the cabin recruit flag on every call, then reads the config
	/// file. A null result means there is no saved data, which marks a first login and applies
	/// defaults.
	/// </summary>
	public virtual void Init()
	{
		isShouldLoadServer_ = true;
		isLivingCabinRecruit_ = false;
		JsonValue jsonValue = HTUtility.ReadJsonFromFile(CONFIG_PATH);
		if (RuntimeServices.EqualityOperator(null, jsonValue))
		{
			isFirstLogin_ = true;
			notice_ = string.Empty;
			sign_ = string.Empty;
			lastAreaId_ = 0;
			loginId_ = string.Empty;
			loginName_ = string.Empty;
			macAddr_ = string.Empty;
			isFastBattle_ = false;
			accountType_ = AccountType.None;
			gameVersion_ = 0;
			isMusicOn_ = true;
			isSoundOn_ = true;
			isLeftBattleInfoOpen_ = true;
			isRightBattleInfoOpen_ = true;
		}
		else
		{
			isFirstLogin_ = false;
			notice_ = jsonValue.Get("notice").GetString();
			sign_ = jsonValue.Get("sign").GetString();
			lastAreaId_ = jsonValue.Get("lastAreaId").GetInt();
			loginId_ = jsonValue.Get("loginId").GetString();
			loginName_ = jsonValue.Get("loginName").GetString();
			isFastBattle_ = jsonValue.Get("isFastBattle").GetBoolean();
			// accountType falls back to 4 when missing, while the fields above are read with Get
			// and no fallback.
			accountType_ = JsonUtility.GetInt(jsonValue, "accountType", 4);
			macAddr_ = jsonValue.Get("macAddr").GetString();
			createTime_ = jsonValue.Get("createTime").GetLong();
			// Money times are stored as an array of objects with key and value fields, the shape
			// Save writes. Each pair goes through SetMoneyNotifyTime, so a repeated key keeps its
			// last value.
			JsonValue jsonValue2 = jsonValue.Get(JSON_MONEY_TIME);
			for (int i = 0; i < jsonValue2.GetLength(); i++)
			{
				SetMoneyNotifyTime(jsonValue2.Get(i).Get("key").GetString(), (int)jsonValue2.Get(i).Get("value").GetLong());
			}
			gameVersion_ = jsonValue.Get("gameVersion").GetInt();
			isMusicOn_ = JsonUtility.GetBoolean(jsonValue, "isMusicOn", true);
			// Goes through SetSoundOn so that NGUITools.soundVolume matches the loaded setting;
			// the branch with no file sets only the field and leaves the volume as it was.
			SetSoundOn(JsonUtility.GetBoolean(jsonValue, "isSoundOn", true));
			isLeftBattleInfoOpen_ = JsonUtility.GetBoolean(jsonValue, "isLeftBattleInfoOpen", true);
			isRightBattleInfoOpen_ = JsonUtility.GetBoolean(jsonValue, "isRightBattleInfoOpen", true);
		}
	}



	public virtual void Save()
	{
		JsonValue jsonValue = new JsonValue();
		// Before writing, the current server's ID replaces lastAreaId_, so the next Init and
		// GetLastLoginServer pick that server; with no current server, the loaded or set value is
		// kept.
		if (!RuntimeServices.EqualityOperator(null, currentServer_))
		{
			lastAreaId_ = currentServer_.GetID();
		}
		jsonValue.Add("notice", notice_);
		jsonValue.Add("sign", sign_);
		jsonValue.Add("lastAreaId", lastAreaId_);
		jsonValue.Add("loginId", loginId_);
		jsonValue.Add("loginName", loginName_);
		jsonValue.Add("isFastBattle", isFastBattle_);
		jsonValue.Add("accountType", accountType_);
		jsonValue.Add("gameVersion", gameVersion_);
		jsonValue.Add("macAddr", macAddr_);
		jsonValue.Add("createTime", createTime_);
		JsonValue jsonValue2 = JsonValue.Array();
		IEnumerator enumerator = moneyNotifyTime_.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<string, long> current = (KeyValuePair<string, long>)enumerator.Current;
			JsonValue jsonValue3 = JsonValue.Object();
			jsonValue3.Add("key", current.Key);
			jsonValue3.Add("value", current.Value);
			jsonValue2.Add(jsonValue3);
		}
		jsonValue.Add(JSON_MONEY_TIME, jsonValue2);
		jsonValue.Add("isMusicOn", isMusicOn_);
		jsonValue.Add("isSoundOn", isSoundOn_);
		jsonValue.Add("isLeftBattleInfoOpen", isLeftBattleInfoOpen_);
		jsonValue.Add("isRightBattleInfoOpen", isRightBattleInfoOpen_);
		HTUtility.WriteJsonToFile(jsonValue, CONFIG_PATH);
	}



	public virtual void Clear()
	{
	}



	/// <summary>
	/// Returns null when no loaded server has lastAreaId_, which includes the time before
	/// SetServers has run.
	/// </summary>
	public virtual AreaServerInfo GetLastLoginServer()
	{
		AreaServerInfo server = null;
		servers_.TryGetValue((lastAreaId_), out server);
		return server;
	}



	public virtual AreaServerInfo GetFirstServer()
	{
		if (linkedServers_.Count == 0)
		{
			return null;
		}
		return linkedServers_[0];
	}



	public virtual void ClearServers()
	{
		servers_.Clear();
		linkedServers_.Clear();
	}



	public virtual bool HasServers()
	{
		return servers_.Count > 0;
	}



	public virtual AreaServerInfo GetServer(int key)
	{
		AreaServerInfo server = null;
		servers_.TryGetValue((key), out server);
		return server;
	}



	/// <summary>
	/// A null JSON value keeps the previous list. Otherwise both collections are cleared and
	/// rebuilt in array order; a repeated ID makes Dictionary.Add throw after that server was
	/// already appended to linkedServers_.
	/// </summary>
	public virtual void SetServers(JsonValue jsonData)
	{
		if (jsonData.IsNull())
		{
			return;
		}
		ClearServers();
		for (int i = 0; i < jsonData.GetLength(); i++)
		{
			AreaServerInfo server = new AreaServerInfo();
			server.Init(jsonData.Get(i));
			linkedServers_.Add(server);
			servers_.Add(server.GetID(), server);
		}
	}



	/// <summary>
	/// Returns the live list, so a later SetServers call clears what the caller holds.
	/// </summary>
	public virtual List<AreaServerInfo> GetServers()
	{
		return linkedServers_;
	}



	public virtual bool IsFirstLogin()
	{
		return isFirstLogin_;
	}



	public virtual bool IsFastBattle()
	{
		return isFastBattle_;
	}



	public virtual void SetFastBattle(bool isFast)
	{
		isFastBattle_ = isFast;
	}



	public virtual void SetAccountType(int type)
	{
		accountType_ = type;
	}



	public virtual int GetAccountType()
	{
		return accountType_;
	}



	public virtual void SetNotice(string val)
	{
		notice_ = val;
	}



	/// <summary>
	/// notice_ stays escaped in memory and in the saved file; it is unescaped only when read here.
	/// </summary>
	public virtual string GetNotice()
	{
		return JsonUtility.UnEscapeJavascriptString(notice_);
	}



	public virtual void SetSign(string val)
	{
		sign_ = val;
	}



	public virtual string GetSign()
	{
		return sign_;
	}



	public virtual void SetLastAreaId(int val)
	{
		lastAreaId_ = val;
	}



	public virtual int GetLastAreaId()
	{
		return lastAreaId_;
	}



	/// <summary>
	/// 0, the default when no file exists, counts as no area.
	/// </summary>
	public virtual bool HasLastAreaId()
	{
		return lastAreaId_ > 0;
	}



	public virtual void SetLoginId(string val)
	{
		loginId_ = val;
	}



	public virtual string GetLoginId()
	{
		return loginId_;
	}



	public virtual bool HasLoginId()
	{
		return !string.IsNullOrEmpty(loginId_);
	}



	public virtual void SetLoginName(string val)
	{
		loginName_ = val;
	}



	public virtual string GetLoginName()
	{
		return loginName_;
	}



	public virtual void SetCurrentServer(AreaServerInfo server)
	{
		currentServer_ = server;
	}



	public virtual string GetCurrentServerName()
	{
		if (!RuntimeServices.EqualityOperator(null, currentServer_))
		{
			return currentServer_.GetName();
		}
		return string.Empty;
	}



	public virtual bool HasCurrentServer()
	{
		return !RuntimeServices.EqualityOperator(null, currentServer_);
	}



	public virtual AreaServerInfo GetCurrentServer()
	{
		return currentServer_;
	}



	public virtual void SetShouldLoadServer(bool val)
	{
		isShouldLoadServer_ = val;
	}



	public virtual bool IsShouldLoadServer()
	{
		return isShouldLoadServer_;
	}



	public virtual void SetMacAddr(string val)
	{
		macAddr_ = val;
	}



	/// <summary>
	/// On first use, an empty value is filled from PlatformUtility and cached. Save then persists
	/// it, so later starts reuse the stored address.
	/// </summary>
	public virtual string GetMacAddr()
	{
		if (string.IsNullOrEmpty(macAddr_))
		{
			macAddr_ = PlatformUtility.GetMacAddress();
		}
		return macAddr_;
	}



	public virtual int GetGameVersion()
	{
		return gameVersion_;
	}



	public virtual void SetGameVersion(int val)
	{
		gameVersion_ = val;
	}



	public virtual bool IsFightTranscript()
	{
		return page_ == Page.Transcript;
	}



	public virtual void SetOpenNode(bool val)
	{
		isOpenNode_ = val;
	}



	public virtual bool IsOpenNode()
	{
		return isOpenNode_;
	}



	public virtual bool IsFightArena()
	{
		return page_ == Page.Arena;
	}



	public virtual bool IsFightRob()
	{
		return page_ == Page.Rob;
	}



	public virtual bool IsFriendPage()
	{
		return page_ == Page.Friend;
	}



	public virtual bool IsFishPage()
	{
		return page_ == Page.Fish;
	}



	public virtual Page GetPage()
	{
		return page_;
	}



	public virtual void ResetPage()
	{
		page_ = Page.None;
		customPage_ = null;
	}



	/// <summary>
	/// Leaves customPage_ untouched; only ResetPage clears it, and SetStoryPage sets both fields
	/// together.
	/// </summary>
	public virtual void SetPage(Page p)
	{
		page_ = p;
	}



	public virtual void SetStoryPage(BaseCustomPage page)
	{
		page_ = Page.Transcript;
		customPage_ = page;
	}



	public virtual BaseCustomPage GetCustomPage()
	{
		return customPage_;
	}



	/// <summary>
	/// The attacking side maps to the left panel and the other side to the right; SetBattleInfoOpen
	/// uses the same mapping.
	/// </summary>
	public virtual bool IsBattleInfoOpen(bool isAttack)
	{
		return !isAttack ? isRightBattleInfoOpen_ : isLeftBattleInfoOpen_;
	}



	public virtual void SetBattleInfoOpen(bool isAttack, bool val)
	{
		if (isAttack)
		{
			isLeftBattleInfoOpen_ = val;
		}
		else
		{
			isRightBattleInfoOpen_ = val;
		}
	}



	public virtual bool IsMusicOn()
	{
		return isMusicOn_;
	}



	public virtual void SetMusicOn(bool val)
	{
		isMusicOn_ = val;
	}



	public virtual bool IsSoundOn()
	{
		return isSoundOn_;
	}



	/// <summary>
	/// Stores the flag and applies it at once as NGUI sound volume 1 or 0.
	/// </summary>
	public virtual void SetSoundOn(bool val)
	{
		isSoundOn_ = val;
		if (val)
		{
			NGUITools.soundVolume = 1;
		}
		else
		{
			NGUITools.soundVolume = 0;
		}
	}



	public virtual void SetCreateTime(long createTime)
	{
		createTime_ = createTime;
	}



	public virtual long GetCreateTime()
	{
		return createTime_;
	}



	public virtual bool IsOpenSocial()
	{
		return isOpenSocial_;
	}



	public virtual void SetOpenSocial(bool val)
	{
		isOpenSocial_ = val;
	}


	[Serializable]
	public enum Page
	{
		None,
		Transcript,
		Arena,
		Rob,
		Friend,
		Fish
	}

	/// <summary>
	/// Creates the collections that Init, SetMoneyNotifyTime and SetServers rely on, and sets
	/// defaults for fields that Init does not restore, such as the social flag and the page.
	/// </summary>
	public SessionManager()
	{
		servers_ = new Dictionary<int, AreaServerInfo>();
		linkedServers_ = new List<AreaServerInfo>();
		moneyNotifyTime_ = new Dictionary<string, long>();
		isLeftBattleInfoOpen_ = true;
		isRightBattleInfoOpen_ = true;
		isOpenSocial_ = true;
		page_ = Page.None;
	}
}
