/*
 * Replays a named legacy Animation clip at a set speed each time it stops, either forever (times
 * of -1) or until a restart counter reaches times; IsFinish reports when that limit is reached and
 * the clip has stopped.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BJAnimController : MonoBehaviour
{
    public string animationName;
    public float speed;
    public int times;
    int count;

    public BJAnimController()
    {
        speed = 1;
        times = -1;
        // Starts at 1, so with times set to 3 Update restarts the clip at most twice.
        count = 1;
    }

    public virtual void Start()
    {
        // An empty name falls back to the Animation's default clip.
        if (animationName == null || animationName == string.Empty)
        {
            animationName = animation.clip.name;
        }
    }

    public virtual void Update()
    {
        if (times != -1 && count >= times)
            return;

        if (!animation.IsPlaying(animationName))
        {
            count++;
            animation.Rewind(animationName);

            animation[animationName].speed = speed;
            animation.Play(animationName);
        }
    }

    public virtual bool IsFinish()
    {
        return !animation.IsPlaying(animationName) && times != -1 && count >= times;
    }
}
