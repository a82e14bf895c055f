/*
 * Counts a label up from a start number by a given amount over changeTime seconds, zero-padded to
 * fixedBit digits.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class NumberAnimEffect : UnityEngine.MonoBehaviour 
{
	public  float changeTime;

	public  UILabel targetLabel;

	public  int fixedBit;

	private  int startNum_;

	private  int addNum_;

	private  float startTime_;

	private  bool isPlaying_;

	public  NumberAnimEffect()
	{
		this.changeTime = 1;
	}
	
	public virtual  void  Play(int startNum,int add)
	{
		startNum_=startNum;
		addNum_=add;
		startTime_=Time.time;
		targetLabel.text=startNum_.ToString();
		isPlaying_=true;
	}
	
	public virtual  void  Update()
	{
		if(!isPlaying_)return;
		UpdateEffect();
	}
	
	protected virtual  void  UpdateEffect()
	{
		float t=Time.time-startTime_;
		// Linear in elapsed time: start 100, add 50 and changeTime 1 give 125 at 0.5 s.
		int changeNum=((int)(startNum_+addNum_*1f*t/changeTime));
		targetLabel.text=GetNumStr(changeNum);
		// The last frame can overshoot, so OnEndPlaying writes the exact start plus add.
		if(t>changeTime)
		OnEndPlaying();
	}
	
	protected virtual  void  OnEndPlaying()
	{
		isPlaying_=false;
		targetLabel.text=GetNumStr(startNum_+addNum_);
	}
	
	protected virtual  string GetNumStr(int value)
	{
		// Left-pads with zeros: fixedBit 5 turns 42 into 00042; longer strings stay as they are.
		string valueStr=value.ToString();
		int curLength=valueStr.Length;
		for(int i=0;i<fixedBit-curLength;++i)
		valueStr="0"+valueStr;
		return valueStr;
	}
}
