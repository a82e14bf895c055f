/*
 * Opens a battle treasure chest when it is tapped. It plays a click animation, hides the listed
 * objects, sends an open request with the treasure's id and starts two timed coroutines. The
 * server reply is stored in successJson_. DelayDestroy reads it once after the animation and again
 * after the particle effect. The isOver_ flag makes sure the reward is applied only once. Init
 * must run before Select, because Select reads treasureInfo_.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
[Serializable]
public class BattleTreasureBehavior : MonoBehaviour
{
    private BattleTreasureInfo treasureInfo_;
    public string animClickName_;
    public GameObject[] disappearObjects_;
    public GameObject surfObject_;
    public float delaySurfDisappear_;
    public GameObject openBoxEffect_;
    public GameObject treasureBox_;
    /// <summary>
    /// Holds the server reply. It is null until one arrives, and null again after a failure.
    /// </summary>
    private JsonValue successJson_;
    /// <summary>
    /// Set once the reward is handled, so that a later ProcessCurrency call does nothing.
    /// </summary>
    private bool isOver_;
    private SocketNetCommand command_;
    public BattleTreasureBehavior()
    {
        delaySurfDisappear_ = 0.6f;
    }

    public virtual void Start()
    {
        // The open effect stays hidden until DelayDestroy shows it.
        openBoxEffect_.SetActive(false);
    }

    public virtual void Select(TouchInfo touchInfo)
    {
        animation.Play(animClickName_);
        int i = 0;
        GameObject[] objects = disappearObjects_;
        int count = objects.Length;
        while (i < count)
        {
            objects[i].SetActive(false);
            i++;
        }
        command_ = new SocketNetCommand(NetProtocol.ON_OPEN_TREASURE, new ActionCallable(OnResponseTreasure), new ActionCallable(OnResponseTreasureFail));
        command_.AddField("id", treasureInfo_.GetId());
        command_.SetIsBlock(false);
        command_.SetDoGlobalHandle(false);
        SocketManager.GetInstance().Send(command_);
        // Both coroutines run at once. The surf hides after delaySurfDisappear_, which defaults to
        // 0.6s. The box waits for the full click-animation length.
        StartCoroutine(DelayDestroy());
        StartCoroutine(DelayDisappearSurf());
    }

    public virtual void OnResponseTreasure(JsonValue json)
    {
        successJson_ = json;
    }

    public virtual void OnResponseTreasureFail(JsonValue json)
    {
        // Clearing the reply makes DelayDestroy show the empty-treasure tip.
        successJson_ = null;
    }

    private IEnumerator DelayDisappearSurf()
    {
        yield return new WaitForSeconds(delaySurfDisappear_);
        surfObject_.SetActive(false);
    }

    public virtual IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(animation[animClickName_].length);
        openBoxEffect_.SetActive(true);
        treasureBox_.SetActive(false);
        // If the reply arrived during the animation, the reward is applied now.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(successJson_, null) && !successJson_.IsNull())
        {
            ProcessCurrency();
        }
        yield return new WaitForSeconds(openBoxEffect_.particleSystem.duration);
        // Checked again after the effect has finished. If there is still no reply, the tip is
        // shown. Otherwise ProcessCurrency runs, and it does nothing if the reward was already
        // handled above. A reply arriving after this point is never read, because the object is
        // destroyed below.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(successJson_, null) || successJson_.IsNull())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_treasure_null"));
        }
        else
        {
            ProcessCurrency();
        }
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(command_, null))
        {
            command_.SetDestroy(true);
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    private void ProcessCurrency()
    {
        if (isOver_)
        {
            return;
        }
        RewardInfo rewardInfo = NetUtility.ProcessCurrency(successJson_, true);
        // A reply with no reward still shows the empty-treasure tip. isOver_ is set either way.
        if (!rewardInfo.HasReward())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_treasure_null"));
        }
        isOver_ = true;
    }

    public virtual void Init(BattleTreasureInfo treasureInfo, Vector3 worldPos)
    {
        treasureInfo_ = treasureInfo;
        transform.position = worldPos;
    }

    public virtual void Main()
    {
    }
}
