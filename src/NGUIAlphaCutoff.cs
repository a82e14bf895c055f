/*
 * Animates the _Cutoff float of a widget's material from startCutoff_ toward overCutoff_, both on
 * a 0–255 scale, over animTime_ seconds. OnEnable restarts the run, and Update moves it each frame
 * through SetAlphaCutOff.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class NGUIAlphaCutoff : UnityEngine.MonoBehaviour 
{
	public  UIWidget cutoffWidget_;

	public  int cutoffAlpha_;

	public  int startCutoff_;

	public  int overCutoff_;

	public  float animTime_;

	private float animCutoff_;
	
	public  NGUIAlphaCutoff()
	{
	}
	
	public virtual  void  OnEnable()
	{
		cutoffAlpha_=startCutoff_;
		animCutoff_=startCutoff_;
		SetAlphaCutOff(cutoffAlpha_);
	}
	
	public virtual  void  SetAlphaCutOff(int cutOffAlpha)
	{
		cutoffAlpha_=cutOffAlpha;
		// Maps 0–255 onto the 0–1 shader range: 128 becomes about 0.502.
		float alphaNum=1f*cutoffAlpha_/255;
		UIDrawCall drawCall=null;
		BetterList<UIDrawCall> drawCallList=cutoffWidget_.panel.drawCalls;
		int drawCallListSize=drawCallList.size;
		for(int i=0;i<drawCallListSize;++i)
		{
			UIDrawCall dc=drawCallList.buffer[i];
			if(dc.material==cutoffWidget_.material)
			{
				drawCall=dc;
				break;
			}
		}
		if(drawCall==null)
		cutoffWidget_.material.SetFloat("_Cutoff",alphaNum);
		else
		{
			MeshRenderer mr=drawCall.gameObject.GetComponent<MeshRenderer>();
			Material mat=mr.sharedMaterial;
			mat.SetFloat("_Cutoff",alphaNum);
		}
	}
	
	public virtual  void  Update()
	{
		// The step per second is (overCutoff_ - startCutoff_) / animTime_; fractions are kept in a
		// float between frames.
		animCutoff_+=(overCutoff_-startCutoff_)/animTime_*Time.deltaTime;
		// Truncates to int and clamps between the two ends, so the value holds at overCutoff_ once
		// reached; for example, 0 to 255 over 2 s adds 127.5 per second.
		cutoffAlpha_=((int)Mathf.Clamp((int)animCutoff_,Mathf.Min(startCutoff_,overCutoff_),Mathf.Max(startCutoff_,overCutoff_)));
		SetAlphaCutOff(cutoffAlpha_);
	}
}
