/*
 * Plays the camera's opening animation before a battle and closes the panel once it has finished.
 * Create loads the prefab and calls Init, which picks a clip from the battle manager's state and
 * starts it. PlayEnd is a coroutine that polls until the clip has stopped and the finish flag is
 * set, then calls End.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BattleReadyPanelController : UIComponent
{
    public AnimationClip startAnim;

    public AnimationClip attackShipComeAnim;

    public AnimationClip defendShipComeAnim;

    private GameObject cameraNode_;

    private string readyAnimName_;

    private bool isFinish_;

    public BattleReadyPanelController()
    {
        isFinish_ = true;
    }

    public static BattleReadyPanelController Create()
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("WarFare/BattleReadyPanel"));
        BattleReadyPanelController comp = obj.GetComponent<BattleReadyPanelController>();
        comp.Init();
        return comp;
    }

    public virtual void Init()
    {
        cameraNode_ = BattleManager.GetInstance().cameraNode;
        readyAnimName_ = startAnim.name;
        bool isRevert = BattleManager.GetInstance().GetBattleParams().isRevert_;
        // The first field always uses the start clip. Later fields pick the attacking ship's
        // arrival when the last attack's win flag equals isRevert; for example, a win with
        // isRevert false picks the defending clip.
        if (!BattleManager.GetInstance().IsFirstField())
        {
            if (BattleManager.GetInstance().IsLastAttackWin() == isRevert)
            {
                readyAnimName_ = attackShipComeAnim.name;
            }
            else
            {
                readyAnimName_ = defendShipComeAnim.name;
            }
        }

        cameraNode_.animation.Play(readyAnimName_);
    }

    public virtual IEnumerator PlayEnd()
    {
        // The check runs every half second, so End can run up to 0.5 s after the clip stops.
        while (!isFinish_ || cameraNode_.animation.IsPlaying(readyAnimName_))
        {
            yield return new WaitForSeconds(0.5f);
        }

        End();
    }

    public virtual void OnFinish()
    {
        isFinish_ = true;
    }
}
