/*
 * Makes the normal camera blink on and off every flickerInterval_ seconds while the flicker camera
 * stays enabled, then after playTime_ restores the normal camera and disables the flicker one.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class FlickerAnimation : MonoBehaviour
{
    public Camera normalCamera_;
    public Camera flickerCamera_;
    public float flickerInterval_;
    public float playTime_;

    private float startTime_;
    private bool isPlay_;

    public FlickerAnimation()
    {
        flickerInterval_ = 1;
    }

    public virtual void Play()
    {
        // Set before the isPlay_ check, so calling Play during a run restarts the playTime_ window
        // instead of starting a second coroutine.
        this.startTime_ = Time.time;

        if (isPlay_)
            return;

        isPlay_ = true;

        StartCoroutine(FlickerImpl());
    }

    IEnumerator FlickerImpl()
    {
        while (isPlay_)
        {
            normalCamera_.enabled = !normalCamera_.enabled;
            flickerCamera_.enabled = true;

            if (Time.time - startTime_ > playTime_)
            {
                isPlay_ = false;

                flickerCamera_.enabled = false;
                normalCamera_.enabled = true;
                break;
            }

            yield return new WaitForSeconds(flickerInterval_);
        }
    }
}
