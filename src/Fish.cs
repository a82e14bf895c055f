/*
 * Decides whether a fish is caught by a net and plays its capture. ComputeCatch rolls a random
 * number against the configured catch rate scaled by the scene rate. On success it marks the fish
 * caught and starts Caught, which swaps the swimming visual for a struggle animation, reports the
 * catch to FishManager and destroys the fish when the animation ends. DelayPlayEffect runs
 * alongside Caught and spawns a score tip after a fixed delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fish : MonoBehaviour
{
    public int id_;
    public GameObject struggle_;
    public GameObject normal_;
    private bool isCaught_ = false;
    [System.NonSerialized]
    private const float delayEffectTime = 1f;

    public virtual bool ComputeCatch(FishNet net)
    {
        // A fish already caught returns true at once, so a second net neither rolls again nor
        // restarts the capture coroutine.
        if (isCaught_) return isCaught_;
        float prop = UnityEngine.Random.value;
        FishConfig fishConfig = FishManager.GetInstance().GetFishConfig(id_);
        float rate = fishConfig.caughtRate_ * FishManager.GetInstance().GetSceneRate();
        // Random.value lies in [0,1], so with caughtRate_ 0.3 and a scene rate of 0.5 the rate is
        // 0.15 and about 15% of checks succeed.
        if (prop < rate)
        {
            isCaught_ = true;
            StartCoroutine(Caught());
        }
        return isCaught_;
    }

    IEnumerator Caught()
    {
        // World position, scale and rotation are read before reparenting and written back after
        // it, so the move under the fish holder keeps the fish where it was.
        Vector3 fishPos = transform.position;
        Vector3 fishScale = transform.lossyScale;
        Vector3 angles = transform.eulerAngles;
        transform.parent = FishManager.GetInstance().GetFishHolder();
        transform.position = fishPos;
        transform.localScale = fishScale;
        transform.eulerAngles = angles;
        GameObject struggleObj = HTUtility.BuildPrefab(struggle_, transform);
        iTween.Stop(gameObject);
        GameObject.Destroy(normal_);
        BJAnimController animController = struggleObj.GetComponent<BJAnimController>();
        FishManager.GetInstance().CaughtFish(this);
        StartCoroutine(DelayPlayEffect());
        // The loop waits one frame per pass until the struggle animation reports finished.
        // Destroying the object then also stops DelayPlayEffect, so the tip shows only if the
        // animation outlasts delayEffectTime.
        while (!animController.IsFinish())
        {
            yield return 2;
        }
        Destroy(gameObject);
    }
    IEnumerator DelayPlayEffect()
    {
        yield return new WaitForSeconds(delayEffectTime);
        GameObject fishTipEffectObj = HTUtility.BuildPrefab(FishManager.GetInstance().GetPreFishTipEffect(), null);
        FishTipEffect fishTipEffect = fishTipEffectObj.GetComponent<FishTipEffect>();
        FishConfig fishConfig = FishManager.GetInstance().GetFishConfig(id_);
        fishTipEffect.Init(fishConfig.score_);
        fishTipEffectObj.transform.position = transform.position;
        Vector3 pos = fishTipEffectObj.transform.position;
        // The tip keeps the fish's x and z but is placed at world y -1.
        pos.y = -1;
        fishTipEffectObj.transform.position = pos;
    }
    public virtual bool IsCaught()
    {
        return isCaught_;
    }

    public virtual void Main()
    {
    }
}
