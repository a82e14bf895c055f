/*
 * Holds one sailor token entry: its id, count, display texts, whether the ship already has the
 * sailor, a Start or Finish state, and the SailorInfo it refers to. SailorTokenManager fills these
 * fields, and the panel sorts entries with CompareTo. The name, title, icon and star getters all
 * read sailor_, so SetSailor must have been called before them.
 */
using UnityEngine;
using System;

[Serializable]
public class SailorTokenInfo : IComparable
{
	/// <summary>
	/// Both formats put the count inside an NGUI colour tag after the name; they differ only in the
	/// colour.
	/// </summary>
	private const string TOKEN_TITLE_FORMAT = "{0} [004d6c]x{1}[-]";
	private const string SWITCH_TOKEN_TITLE_FORMAT = "{0} [8cc763]x{1}[-]";

	[Serializable]
	public enum State
	{
		Start,   // 玩家当前水手令牌数量不足
		Finish,
	};

	private long id_;
	private int num_;
	private string desc_;
	private string extraInfo_;
	private bool hasSailor_;
	private State state_;
	private SailorInfo sailor_;

	public SailorTokenInfo()
	{
		// Entries begin in Start until InitTokenInfo sets their real state.
		state_ = State.Start;
	}

	/// <summary>
	/// Finished entries sort before unfinished ones; within the same state a larger count comes
	/// first. Example: two Start entries with counts 3 and 7 give 3.CompareTo(7) = 1, so the 7 is
	/// placed first. An object of any other type compares as equal.
	/// </summary>
	public virtual int CompareTo(object other)
	{
		if (!(other is SailorTokenInfo))
			return 0;
		SailorTokenInfo info = (SailorTokenInfo)other;
		if (IsFinish() && !info.IsFinish())
			return -1;
		if (!IsFinish() && info.IsFinish())
			return 1;
		if (GetNum() < info.GetNum())
			return 1;
		if (GetNum() > info.GetNum())
			return -1;
		return 0;
	}

	public virtual void SetStartState()
	{
		state_ = State.Start;
	}

	public virtual void SetFinishState()
	{
		state_ = State.Finish;
	}

	public virtual bool IsStart()
	{
		return state_ == State.Start;
	}

	public virtual bool IsFinish()
	{
		return state_ == State.Finish;
	}

	public virtual void SetID(long val)
	{
		id_ = val;
	}

	public virtual long GetID()
	{
		return id_;
	}

	public virtual void AddNum(int val)
	{
		num_ += val;
	}

	public virtual void DecNum(int val)
	{
		// The count is clamped at zero: a count of 2 minus 5 gives 0, not -3.
		num_ = Mathf.Max(num_ - val, 0);
	}

	public virtual void SetNum(int val)
	{
		num_ = val;
	}

	public virtual int GetNum()
	{
		return num_;
	}

	public virtual string GetName()
	{
		return sailor_.GetLocalName();
	}

	public virtual string GetTitle()
	{
		// Example: a count of 4 yields the sailor's local name followed by x4 in the tag's colour.
		return string.Format(TOKEN_TITLE_FORMAT, sailor_.GetLocalName(), num_);
	}

	public virtual string GetListTitle()
	{
		return string.Format(SWITCH_TOKEN_TITLE_FORMAT, sailor_.GetLocalName(), num_);
	}

	public virtual void SetDesc(string val)
	{
		desc_ = val;
	}

	public virtual string GetDesc()
	{
		return desc_;
	}

	public virtual void SetExtraInfo(string val)
	{
		extraInfo_ = val;
	}

	public virtual string GetExtraInfo()
	{
		return extraInfo_;
	}

	public virtual void SetHasSailor(bool val)
	{
		hasSailor_ = val;
	}

	public virtual bool HasSailor()
	{
		return hasSailor_;
	}

	public virtual string GetIcon()
	{
		return sailor_.GetIconImage();
	}

	public virtual int GetIconId()
	{
		return sailor_.GetIcon();
	}

	public virtual int GetStar()
	{
		return sailor_.GetStar();
	}

	public virtual void SetSailor(SailorInfo val)
	{
		sailor_ = val;
	}
}
