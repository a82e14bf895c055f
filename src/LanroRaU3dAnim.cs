/*
 * Plays the forward clip or revertClip on an Animation depending on the requested direction, and
 * remembers which direction was last requested.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LanroRaU3dAnim : MonoBehaviour
{
    public Animation anim;
    public AnimationClip revertClip;
    public AnimationClip clip;

    public bool isRevert_;

    public LanroRaU3dAnim()
    {
    }

    public virtual bool IsFinish()
    {
        return !anim.IsPlaying(anim.clip.name);
    }

    public virtual bool IsRevert()
    {
        return isRevert_;
    }

    public virtual float PlayAnimation(bool isRevert)
    {
        // A request matching the current direction does nothing and returns 0; otherwise the
        // return value is the clip's length in seconds.
        if (isRevert_ == isRevert) return 0;
        var playClip = isRevert ? revertClip : clip;
        var aniState = anim[playClip.name];
        anim.Play(playClip.name);
        isRevert_ = isRevert;

        Debug.Log(isRevert + " Play anim " + this.gameObject.name);
        return aniState.length;
    }
}
