/*
 * Flashes a group of NGUI widgets from a set color back to their own colors with HOTween, and can
 * stop the flash and restore the colors saved when it began. PlayAnimation and StopAnimation share
 * the saved-color and tween arrays, and a null tween array marks the animation as stopped.
 */
using UnityEngine;
using Holoville.HOTween;

public class ColorAnimation : MonoBehaviour
{
	public UIWidget[] widgets_;
    public float time_;
	public EaseType easeType_;
	public LoopType loopType_;
    public bool isLoop_ = false;
    public Color fromColor_;
    public bool isAlphaAnim_ = true;
    public bool isRevertToOriginColor_ = true;
    private Color[] originColors_;
	private Tweener[] aliveTweens_;

	public virtual void PlayAnimation()
	{
        // Ignores repeat calls; the arrays stay set after the tweens end on their own, so only
        // StopAnimation clears them for a restart.
        if (!this.IsFinish())
        {
            return;
        }

		originColors_  = new Color[widgets_.Length];
		aliveTweens_ = new Tweener[widgets_.Length];
        int index = 0;
        foreach(UIWidget widget in widgets_)
        {
            originColors_[index] = widget.color;
            // With isAlphaAnim_, only the alpha of fromColor_ is used and each widget keeps its
            // own RGB.
            Color toColor = fromColor_;
            if(isAlphaAnim_)
            {
                toColor = widget.color;
                toColor.a = fromColor_.a;
            }    
		    // A loop count of -1 repeats forever when isLoop_ is set.
		    aliveTweens_[index] = HOTween.From(widget,time_, new TweenParms().Prop("color", toColor).Ease(easeType_).Loops(isLoop_?-1:1,loopType_));
		    aliveTweens_[index++].Play();
        }
	}
	
	public virtual bool IsFinish()
	{
		return (aliveTweens_==null);
	}
	
	/// <summary>
	/// Needs the arrays built by PlayAnimation, which is why OnDisable checks IsFinish first.
	/// </summary>
	public virtual void StopAnimation()
	{
        int index = 0;
        foreach(UIWidget widget in widgets_)
        {
		    aliveTweens_[index].Kill();
		    if (isRevertToOriginColor_)
		    {
                widget.color = originColors_[index];
		    }
		    index++;
        }
		aliveTweens_ = null;
		originColors_ = null;
	}
	
	public virtual void OnDisable()
	{
		if(!IsFinish())	StopAnimation();
	}
}
