/// <summary>
/// Requirement checks for player icons: the RequireConfigHelper rules, plus an icon that needs a
/// crew member can be neither used nor bought until that sailor is on the player's ship.
/// </summary>
[System.Serializable]
public class IconConfigHelper : RequireConfigHelper
{
	public IconConfigHelper()
	{
	}

	public override bool IsPermitUse(RequireConfig config)
	{
		return base.IsPermitUse(config) && CheckNeedSailor(config);
	}

	public override bool IsPermitBuy(RequireConfig config)
	{
		return base.IsPermitBuy(config) && CheckNeedSailor(config);
	}

	/// <summary>
	/// True when the config needs no sailor, or the sailor whose icon it is sits on the current ship.
	/// </summary>
	public virtual bool CheckNeedSailor(RequireConfig config)
	{
		IconConfig iconConfig = config as IconConfig;
		if (iconConfig == null || !iconConfig.needSailor_)
			return true;
		SailorInfo sailor = SailorTokenManager.GetInstance().GetSailorByIcon(iconConfig.id_);
		return PlayerInfo.GetInstance().GetCurShip().IsSailorIconIn(sailor.GetIcon());
	}
}
