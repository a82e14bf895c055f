/*
 * Lazily created singleton that keeps the sailor reward config, partner groups and the player's
 * sailor token counts, and derives each token's display state from the current ship. Init reads
 * the reward sailors, indexed by id and by icon, and the partner groups from JSON config. Load,
 * Add and Cost change token counts from knapsack items, and Add and Cost rerun InitTokenInfo on
 * the token they touch so state and texts follow the new count. ReLoad reruns InitTokenInfo on
 * every token without changing counts, which the panel does before listing. Sailor lookups by id
 * or icon return a placeholder instead of null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class SailorTokenManager : RootManager
{
	static private SailorTokenManager instance_;
	static private string CONFIG_JSON_ROOT = "root";
	private const string CONFIG_FILE = "ClientConfigStoryRewardSailor";
	private const string PARTNER_CONFIG_FILE = "GameConfigPartner";

	private Dictionary<long, SailorInfo> sailorData_;
	private Dictionary<int, SailorInfo> iconSailorData_;
	private Dictionary<long, SailorTokenInfo> tokenData_;
	private Dictionary<int, SailorPatnerConfig> sailorIdToPartnerMap_;
	private List<SailorPatnerConfig> sailorPartnerList_;

	public SailorTokenManager() : base ()
	{
		sailorData_ = new Dictionary<long, SailorInfo>();
		iconSailorData_ = new Dictionary<int, SailorInfo>();
		tokenData_ = new Dictionary<long, SailorTokenInfo>();
		sailorIdToPartnerMap_ = new Dictionary<int, SailorPatnerConfig>();
		sailorPartnerList_ = new List<SailorPatnerConfig>();
	}

	static public SailorTokenManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SailorTokenManager();
		return instance_;
	}

	/// <summary>
	/// Only the config tables are emptied; tokenData_ keeps its entries.
	/// </summary>
	public virtual void Clear()
	{
		sailorData_.Clear();
		iconSailorData_.Clear();
		sailorIdToPartnerMap_.Clear();
		sailorPartnerList_.Clear();
	}

	public override void Init()
	{
		JsonValue configValue = HTUtility.LoadJsonConfig(CONFIG_FILE);
		JsonValue configRoot = configValue.Get(CONFIG_JSON_ROOT);
		for (int i = 0; i < configRoot.GetLength(); ++i)
		{
			SailorInfo sailorData = new SailorInfo();
			sailorData.InitWithReward(configRoot.Get(i));
			// Dictionary.Add throws if the reward config repeats an id or an icon.
			sailorData_.Add(sailorData.GetID(), sailorData);
			iconSailorData_.Add(sailorData.GetIcon(), sailorData);
		}

		configValue = HTUtility.LoadJsonConfig(PARTNER_CONFIG_FILE);
		configRoot = configValue.Get(CONFIG_JSON_ROOT);
		for (int i = 0; i < configRoot.GetLength(); ++i)
		{
			SailorPatnerConfig partnerConfig = new SailorPatnerConfig();
			partnerConfig.Init(configRoot.Get(i));
			sailorPartnerList_.Add(partnerConfig);
			// Each member icon maps to its group; an icon listed in two groups keeps the group
			// read last.
			foreach (int iconId in partnerConfig.members_)
			{
				sailorIdToPartnerMap_[iconId] = partnerConfig;
			}
		}
	}

	public virtual int GetTokenNumByIcon(int icon)
	{
		// Returns the count of the first token whose sailor has this icon, or 0 when none does.
		foreach (SailorTokenInfo token in tokenData_.Values)
		{
			if (token.GetIconId() == icon)
			{
				return token.GetNum();
			}
		}
		return 0;
	}

	public virtual void Load(JsonValue jsonData)
	{
		// A null or empty payload leaves counts untouched; otherwise every known count is zeroed
		// first and the payload's items are added back, so tokens missing from the payload end at
		// 0.
		if (jsonData.IsNull() || jsonData.GetLength() <= 0)
			return;

		foreach (SailorTokenInfo tokenInfo in tokenData_.Values)
		{
			if (tokenInfo != null)
			{
				tokenInfo.SetNum(0);
			}
		}

		for (int i = 0; i < jsonData.GetLength(); ++i)
		{
			KnapsackItem item = new KnapsackItem();
			item.Init(jsonData.Get(i));
			Add(item);
		}
	}

	public virtual void ReLoad()
	{
		foreach (SailorTokenInfo tokenInfo in tokenData_.Values)
		{
			if (tokenInfo != null)
			{
				InitTokenInfo(tokenInfo);
			}
		}
	}

	public virtual void Add(KnapsackItem k)
	{
		// Items that are not sailor tokens are ignored.
		if (!k.IsSailorToken())
			return;

		SailorInfo sailor = k.GetSailor();
		SailorTokenInfo tokenInfo = GetToken(sailor.GetID());
		int num = k.GetNum();

		// A known token gains the count and has its state recomputed, so 3 held plus 2 received
		// gives 5; an unknown one is created holding this count.
		if (tokenInfo != null)
		{
			tokenInfo.AddNum(num);
			InitTokenInfo(tokenInfo);
		}
		else
		{
			tokenData_[sailor.GetID()] = CreateTokenInfo(sailor.GetID(), num);
		}
	}

	/// <summary>
	/// A token not yet tracked is created with a count of 0, as DecNum leaves a cost larger than the
	/// count.
	/// </summary>
	public virtual void Cost(KnapsackItem k)
	{
		if (!k.IsSailorToken())
			return;

		SailorInfo sailor = k.GetSailor();
		SailorTokenInfo tokenInfo = GetToken(sailor.GetID());
		int num = k.GetNum();

		if (tokenInfo != null)
		{
			// DecNum floors at 0 and the state is recomputed, so falling below TokenNumPerSailor
			// turns a Finish token back to Start unless the sailor is on the ship.
			tokenInfo.DecNum(num);
			InitTokenInfo(tokenInfo);
		}
		else
		{
			tokenData_[sailor.GetID()] = CreateTokenInfo(sailor.GetID(), 0);
		}
	}

	public virtual List<SailorTokenInfo> GetTokensByStar(int star)
	{
		List<SailorTokenInfo> tokenInfos = new List<SailorTokenInfo>();
		foreach (SailorTokenInfo token in tokenData_.Values)
		{
			// Only tokens with this star and a positive count are kept, then sorted highest count
			// first.
			if (token.GetStar() == star && token.GetNum() > 0)
			{
				tokenInfos.Add(token);
			}
		}
		tokenInfos.Sort(delegate(SailorTokenInfo a, SailorTokenInfo b) {
			if (a.GetNum() < b.GetNum()) {
				return 1;
			}
			else if (a.GetNum() > b.GetNum()) {
				return -1;
			}
			return 0;
		});
		return tokenInfos;
	}

	public virtual SailorTokenInfo GetToken(long id)
	{
		SailorTokenInfo tokenInfo = null;
		tokenData_.TryGetValue(id, out tokenInfo);
		return tokenInfo;
	}

	public virtual List<SailorTokenInfo> GetTokens()
	{
		return tokenData_.Values.ToList();
	}

	public virtual SailorInfo GetSailor(long key)
	{
		SailorInfo info = null;
		sailorData_.TryGetValue(key, out info);
		// An unknown id is logged and answered with a new placeholder carrying this id, star 1 and
		// icon 1; it is not stored, so each call makes a fresh one.
		if (info == null)
		{
			Debug.Log("[SailorTokenManager] Undefind ID:" + key);
			info = new SailorInfo();
			info.SetID(key);
			info.SetName("Undefind");
			info.SetStar(1);
			info.SetIcon(1);
		}
		return info;
	}

	public virtual SailorInfo GetSailorByIcon(int icon)
	{
		SailorInfo info = null;
		iconSailorData_.TryGetValue(icon, out info);
		// Same fallback as GetSailor, except the placeholder's id is 0.
		if (info == null)
		{
			Debug.Log("[SailorTokenManager] Undefind ICON:" + icon);
			info = new SailorInfo();
			info.SetID(0);
			info.SetName("Undefind");
			info.SetStar(1);
			info.SetIcon(1);
		}
		return info;
	}

	public virtual Dictionary<long, SailorInfo> GetRewardSailors()
	{
		return sailorData_;
	}

	public virtual string GetChapterName(int storyId)
	{
		string sailorFromTxt = null;
		Chapter chapter = TranscriptManager.GetInstance().GetChapterByStoryId(storyId);
		// Falls back to a localized text when no chapter matches the story id.
		if (chapter != null)
			sailorFromTxt = chapter.GetLocalName();
		else
			sailorFromTxt = LanguageManager.GetInstance().GetText("dialog_sailor_token_activity_notify");

		return sailorFromTxt;
	}

	public virtual SailorTokenInfo CreateTokenInfo(long id, int num)
	{
		SailorTokenInfo info = new SailorTokenInfo();
		info.SetID(id);
		info.SetNum(num);
		InitTokenInfo(info);
		return info;
	}

	public virtual void InitTokenInfo(SailorTokenInfo tokenInfo)
	{
		// A token is Finish when the ship already has a sailor with this icon, or when its count
		// reaches TokenNumPerSailor; otherwise Start. Example: with TokenNumPerSailor at 10, a
		// count of 10 is Finish and 9 is Start.
		SailorInfo sailor = GetSailor(tokenInfo.GetID());
		tokenInfo.SetSailor(sailor);
		tokenInfo.SetExtraInfo(GetChapterName(sailor.GetStoryId()));
		bool hasSailor = PlayerInfo.GetInstance().GetCurShip().HasSailorWithIcon(sailor.GetIcon());
		tokenInfo.SetHasSailor(hasSailor);
		if (hasSailor)
		{
			tokenInfo.SetDesc(LanguageManager.GetInstance().GetText("dialog_token_repute_notify"));
			tokenInfo.SetFinishState();
		}
		else
		{
			// The notify text is formatted with TokenNumPerSailor as its argument.
			tokenInfo.SetDesc(string.Format(LanguageManager.GetInstance().GetText("dialog_token_sailor_notify"), GlobalConfigManager.TokenNumPerSailor));
			if (tokenInfo.GetNum() >= GlobalConfigManager.TokenNumPerSailor)
				tokenInfo.SetFinishState();
			else
				tokenInfo.SetStartState();
		}
	}

	public virtual int GetCollectSailorCount()
	{
		int count = 0;
		foreach (KeyValuePair<long, SailorInfo> pair in sailorData_)
		{
			if (PlayerInfo.GetInstance().GetCurShip().HasSailorWithIcon(pair.Value.GetIcon()))
				++count;
		}
		return count;
	}

	public virtual int GetSailorCount()
	{
		return sailorData_.Count;
	}

	/// <summary>
	/// The rate starts at 1000, adds GetAddAllRate of each reward sailor on the ship, then addRate_
	/// of each partner group whose members are all aboard. Example: owned sailors adding 50 and 30
	/// plus one complete group adding 100 give 1180.
	/// </summary>
	public virtual int CalSailorAddRate()
	{
		int rate = 1000;
		foreach (KeyValuePair<long, SailorInfo> pair in sailorData_)
		{
			if (PlayerInfo.GetInstance().GetCurShip().HasSailorWithIcon(pair.Value.GetIcon()))
			{
				rate += pair.Value.GetAddAllRate();
			}
		}
		foreach(SailorPatnerConfig partnerConfig in sailorPartnerList_){
			if(CheckPatnerMatch(partnerConfig)){
				rate += partnerConfig.addRate_;
			}
		}
		return rate;
	}

	public virtual SailorPatnerConfig GetPartnerConfig(int iconId){
		// The indexer throws KeyNotFoundException for an icon that belongs to no group.
		return sailorIdToPartnerMap_[iconId];
	}

	public virtual bool CheckPatnerMatch(SailorPatnerConfig partnerConfig){
		for(int i = 0; i < partnerConfig.members_.Count; ++i){
			// Each member icon goes through GetSailorByIcon and back, so an unknown icon is
			// checked as icon 1; a group with no members counts as matched.
			if(!PlayerInfo.GetInstance().GetCurShip().IsSailorIconIn(GetSailorByIcon(partnerConfig.members_[i]).GetIcon()))
				return false;
		}
		return true;
	}

}
