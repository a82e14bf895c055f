/*
 * A panel that shows the manager's shared mask layer after its own Start and again on OnResume,
 * and hides that layer when it is destroyed.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class UIMaskComponent : UIComponent
{
    private bool isHideMaskLayer_;
    
    public UIMaskComponent()
    {
    	isHideMaskLayer_ = true;
    }
    
    public override void Start ()
	{
    	base.Start();

    	OpenMaskLayer();
	}
	
	public virtual void SetIsHideMaskLayer (bool isHideMaskLayer)
	{
		isHideMaskLayer_ = isHideMaskLayer;
	}
	
	public override void End ()
	{
		base.End();
	}
	
	public virtual void EndWithMask()
	{
		// The mask stays visible after this panel is destroyed, because DestroyImpl then skips
		// CloseMaskLayer.
		isHideMaskLayer_ = false;
		
		base.End();
	}
	
	protected override void DestroyImpl ()
	{
		base.DestroyImpl();
		
		if (isHideMaskLayer_)
			CloseMaskLayer();
	}
	
	public override void OnResume ()
	{
		base.OnResume ();
		
		OpenMaskLayer();
	}
	
	protected virtual void OpenMaskLayer ()
	{
		UIManager.GetInstance().ShowMaskLayer();
	}
	
	protected virtual void CloseMaskLayer ()
	{
		UIManager.GetInstance().HideMaskLayer();
	}
}
