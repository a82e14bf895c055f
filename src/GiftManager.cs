/*
 * Keeps a lazily created single store of pending gifts, split into a bag list and an Eng list and
 * filled from the server reply to Pull. While display is enabled, each refill and each enable runs
 * one navigator command per list, chosen by whether that list holds gifts. Remove runs a list's
 * empty-case command as soon as that list becomes empty. The gift panels read the top gift at
 * index 0 and remove it after a claim.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GiftManager
{
	private static GiftManager instance_;
	
	private List<GiftInfo> bagGifts_;

	private List<GiftInfo> engGifts_;

	/// <summary>
	/// Gates DetectDisplayGiftIcon only; Remove runs its command regardless of this flag.
	/// </summary>
	private bool isDisplay_;
		
	public GiftManager ()
	{
		bagGifts_ = new List<GiftInfo>();

		engGifts_ = new List<GiftInfo>();
	}
	
	public static GiftManager GetInstance()
	{
		if(instance_ == null) instance_ = new GiftManager();
		
		return instance_;
	}

	public virtual void Clear()
	{
		bagGifts_.Clear();

		engGifts_.Clear();
	}
	
	public virtual bool IsDisplay()
	{
		return isDisplay_;
	}
	
	public virtual void EnableDisplay()
	{
		isDisplay_ = true;

		DetectDisplayGiftIcon();
	}
	
	public virtual void DisableDisplay()
	{
		isDisplay_ = false;
	}

	void DetectDisplayGiftIcon()
	{
		if(!IsDisplay())
		{
			return;
		}

		if(HasEngGift()) NavigatorManager.GetInstance().RunCommand(303);
		else NavigatorManager.GetInstance().RunCommand(304);

		if(HasBagGift()) NavigatorManager.GetInstance().RunCommand(301);
		else NavigatorManager.GetInstance().RunCommand(302);
	}
	
	public virtual void SetGifts(JsonValue jsonData)
	{
		Clear ();

		// A null gift list leaves both lists empty and returns before the navigator commands run.
		if(jsonData.IsNull()) return;

		for(int i=0; i<jsonData.GetLength(); i++)
		{
			GiftInfo gift = new GiftInfo();
			gift.Init(jsonData.Get(i));
			Add(gift);
		}

		DetectDisplayGiftIcon();
	} 
		
	public virtual void Add(GiftInfo gift)
	{
		// Any gift whose type is not Eng, including type 0 or an unknown value, lands in the bag
		// list.
		if(gift.IsEng()) engGifts_.Add(gift);
		else bagGifts_.Add(gift);
	}
	
	public virtual void Remove(GiftInfo gift)
	{
		if(gift.IsEng())
		{
			engGifts_.Remove(gift);

			if(!HasEngGift()) NavigatorManager.GetInstance().RunCommand(304);
		}
		else
		{
			bagGifts_.Remove(gift);

			if(!HasBagGift()) NavigatorManager.GetInstance().RunCommand(302);
		}
	}
	
	public virtual List<GiftInfo> GetBagGifts()
	{
		return bagGifts_;
	}
	
	public virtual List<GiftInfo> GetEngGifts()
	{
		return engGifts_;
	}
	
	public virtual bool HasEngGift()
	{
		return engGifts_.Count > 0;
	}
	
	public virtual bool HasBagGift()
	{
		return bagGifts_.Count > 0;
	}
	
	public virtual GiftInfo GetTopEngGift()
	{
		return engGifts_.Count > 0 ? engGifts_[0] : null;
	}
	
	public virtual GiftInfo GetTopBagGift()
	{
		return bagGifts_.Count > 0 ? bagGifts_[0] : null;
	}
		
	public virtual void Pull()
	{
		SocketNetCommand comm = new SocketNetCommand(1300, new JsonCallable(PullSuccess));
		// Sent as non-blocking; the reply's "gifts" field replaces both lists through SetGifts.
		comm.SetIsBlock(false);
		SocketManager.GetInstance().Send(comm);
	}
	
	void PullSuccess(JsonValue jsonData)
	{
		SetGifts(jsonData.Get("gifts"));
	}
}
