/*
 * Holds a user's profile and resources: name, id, email, gender, level, money, power, coin,
 * repute, exp, ranks, icon, builder slots, VIP level, a ship and the selected skills. The members
 * shown here only read these fields. Two values are not stored in the object at all: the maximum
 * physical power comes from GlobalConfigManager, and the exp book counts come from KnapsackManager
 * on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UserEntity
{
    // instance datas
	protected string userName_;
	protected string userId_;
	protected string email_;
	protected string gender_;
    protected int level_;
    protected int money_;
    protected int moneyTotal_;

    protected int physicalPower_;
    protected int coin_;
    protected int repute_;
    protected int exp_;
    protected int rank_;
    protected int robRank_;

    protected int icon_;
    protected int builderNum_;  //建船任务槽位
    protected int vipLevel_;

    protected ShipInfo shipInfo_;
    protected Dictionary<int, int> selectedSkills_;

    public UserEntity()
    {
        // A new user starts at level 1 with an empty ShipInfo and no selected skills.
        level_ = 1;
        shipInfo_ = new ShipInfo();
        selectedSkills_ = new Dictionary<int, int>();
    }

	public virtual string GetUserId()
	{
		return this.userId_;
	}
	public virtual string GetEmail()
	{
		return this.email_;
	}
	public virtual string GetGender()
	{
		return this.gender_;
	}

    public virtual string GetUserName()
    {
		return this.userName_;
	}

	public virtual int GetLevel()
	{
		return this.level_;
	}

    public virtual int GetVipLevel()
    {
        return this.vipLevel_;
    }

    public virtual int GetExp()
    {
        return this.exp_;
    }

    public virtual int GetMoney()
    {
        return this.money_;
    }

    public virtual int GetRepute()
    {
        return this.repute_;
    }

    public virtual int GetMaxPhysicalPower()
    {
        // The same value for every user, taken from global config.
        return GlobalConfigManager.MaxPhysicalPower;
    }
    public virtual int GetPhysicalPower()
    {
        return this.physicalPower_;
    }

    public virtual int GetRank()
    {
        return this.rank_;
    }

    public virtual int GetRobRank()
    {
        return this.robRank_;
    }

    public virtual int GetMoneyTotal()
    {
        return moneyTotal_;
    }

    public virtual int GetBuilderNum()
    {
        return this.builderNum_;
    }

    public virtual int GetSmallExpBook()
    {
        // Not cached; the count of the ExpBook1 item is read from the knapsack on each call, and
        // GetLargeExpBook does the same with ExpBook3.
        return KnapsackManager.GetInstance().GetItemNum(KnapsackType.ExpBook1);
    }

    public virtual int GetLargeExpBook()
    {
        return KnapsackManager.GetInstance().GetItemNum(KnapsackType.ExpBook3);
    }

    public virtual int GetIcon()
    {
        return this.icon_;
    }

    public virtual Dictionary<int, int> GetSelectedSkills()
    {
        // Returns the stored dictionary itself, so changes made by callers change this user's
        // selected skills.
        return this.selectedSkills_;
    }
}
