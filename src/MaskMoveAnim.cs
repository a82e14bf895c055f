/*
 * Sweeps a mask across a UISprite by writing curPos_ into its material's shader float _MovePosX.
 * PlayAnimation shows the sprite and restarts at startPos_. Update then advances the position,
 * jumps over the nullRange_ gap, and ends the sweep past its far limit. StopAnim and the end of a
 * sweep both hide the sprite.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class MaskMoveAnim : UnityEngine.MonoBehaviour 
{
	public  float moveSpeed_;

	/// <summary>
	/// x and y bound a gap the sweep jumps over; z is the position past which the sweep ends.
	/// </summary>
	public  Vector3 nullRange_;

	public  float curPos_;

	public  float startPos_;

	private  UISprite uiSprite_;

	private  Material mat_;

	private  bool isStartAnim_;

	public  MaskMoveAnim()
	{
		this.startPos_ = -0.2f;
		// The prefab's sweep speed.
		this.moveSpeed_ = 1f;
	}
	
	public  virtual  void  Start()
	{
		uiSprite_=((UISprite)this.transform.GetComponent(typeof(UISprite)));
		uiSprite_.alpha=0;
	}
	
	public  virtual  void  PlayAnimation()
	{
		isStartAnim_=true;
		ResetAnim();
	}
	
	public  virtual  void  StopAnim()
	{
		// Fetches the sprite here too, in case this runs before Start has set it.
		if(uiSprite_==null)
		uiSprite_=((UISprite)this.transform.GetComponent(typeof(UISprite)));
		ResetAnim();
		uiSprite_.alpha=0;
		isStartAnim_=false;
	}
	
	public  virtual  void  ResetAnim()
	{
		uiSprite_.alpha=1;
		curPos_=startPos_;
		SetMaskPos();
	}
	
	public  virtual  void  Update()
	{
		if(!isStartAnim_)return;
		curPos_+=moveSpeed_*Time.deltaTime;
		// A position strictly inside the gap jumps to its upper end: with x 0.2 and y 0.5, a
		// position of 0.3 becomes 0.5.
		if(!(curPos_<=nullRange_.x) && !(curPos_>=nullRange_.y))
		curPos_=nullRange_.y;
		SetMaskPos();
		if(curPos_>nullRange_.z)
		{
			curPos_=startPos_;
			uiSprite_.alpha=0;
			SetMaskPos();
			isStartAnim_=false;
		}
	}
	
	public  virtual  void  SetMaskPos()
	{
		UIDrawCall drawCall=null;
		if(uiSprite_.panel==null)return;
		BetterList<UIDrawCall> drawCallList=uiSprite_.panel.drawCalls;
		int drawCallListSize=drawCallList.size;
		for(int i=0;i<drawCallListSize;++i)
		{
			UIDrawCall dc=drawCallList.buffer[i];
			// Prefers the material the panel's draw call renders with, so the float reaches what
			// is drawn; falls back to the sprite's own material.
			if(dc.material==uiSprite_.material)
			{
				drawCall=dc;
				break;
			}
		}
		if(drawCall==null)
		mat_=uiSprite_.material;
		else
		{
			MeshRenderer mr=drawCall.gameObject.GetComponent<MeshRenderer>();
			mat_=mr.sharedMaterial;
		}
		mat_.SetFloat("_MovePosX",curPos_);
	}
	
	public  virtual  bool IsFinish()
	{
		return !isStartAnim_;
	}
}
