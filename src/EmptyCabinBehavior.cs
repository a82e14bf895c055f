/*
 * Drives a cabin slot through three states: wait, building and finished. In building, a countdown
 * runs to a build end time. Entering finished asks the server to confirm the build.
 * SetInformationSource maps the server state to a starting state. Update then ticks the label that
 * InitName creates and switches to finished once the end time passes. BuildFinished either
 * completes locally during a guide or sends ON_INFO_CABIN, and a ten-second coroutine steps back
 * to building if nothing has moved the state. Server replies either complete the build or set
 * building again with a new end time, so the cycle repeats until the server confirms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EmptyCabinBehavior : CabinBehavior {
    private EmptyCabinState state_;
    private GameObject timeLabel_;

    public enum EmptyCabinState { wait, building, finished }

    public virtual void Awake(){
        state_ = EmptyCabinState.wait;
        timeLabel_ = null;
    }

    /// <summary>
    /// Only the building state does work here; once finished, the countdown and the end-time check
    /// stop until something moves the state back to building.
    /// </summary>
    public virtual void Update(){
        if(state_ == EmptyCabinState.building){
            UpdateTime();
            if(GetInformationSource().GetBuildEndTime() <= GameManager.GetInstance().GetCurrentTime()){
                SetState(EmptyCabinState.finished);
            }
        }
    }

    private void UpdateTime(){
        if(timeLabel_ == null){
            Debug.Log("empty cabin not building");
            return;
        }
        // Seconds left are truncated to int and clamped at zero, then shown as a TimeSpan; for
        // example, 3725 becomes 01:02:05.
        int remainTime = (int)(GetInformationSource().GetBuildEndTime() - GameManager.GetInstance().GetCurrentTime());
        if(remainTime < 0) remainTime = 0;
        string str = TimeSpan.FromSeconds(remainTime).ToString();
        NGUIUtility.SetLabelText(str,timeLabel_.transform);
    }

    public override void InitName(){
        SetName(GetInformationSource().GetNameText(),cabinInfo_.GetLevel().ToString(),ColorsFactory.GetInstance().invalideColor);
        timeLabel_ = TipController.Create(gameObject,new Vector3(0,2,0),string.Empty,2.5f);
    }

    /// <summary>
    /// Server state 1 starts as wait, and 2 or 4 start as building; any other value is logged and
    /// leaves the current state unchanged.
    /// </summary>
    public override void SetInformationSource(CabinInfo info){
        base.SetInformationSource(info);
        int state = GetInformationSource().GetState();
        if(state == 1)SetState(EmptyCabinState.wait);
        else if(state == 4 || state == 2 )SetState(EmptyCabinState.building);
        else Debug.LogError("wrong empty state");
    }

    public virtual void Select(){
        // Panels open only once construction has started; a living cabin opens the sailor tab,
        // which takes no cabin argument.
        if(state_ == EmptyCabinState.building || state_ ==EmptyCabinState.finished){
            if(cabinInfo_.IsBusinessCabin()){
                BusinessCabinController.Create(this);
            }else if(cabinInfo_.IsMilitaryCabin()){
                MilitaryCabinController.Create(this);
            }else if(cabinInfo_.IsLivingCabin()){
                SailorTabController.Create();
            }
            AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
        }else if(state_ == EmptyCabinState.wait){
            return;
        }
    }

    public virtual void BuildFinished(){
        if(GuideManager.GetInstance().IsWorking() && cabinInfo_.GetState() == 2){
            if(cabinInfo_.IsBusinessCabin() || cabinInfo_.IsMilitaryCabin()){
                OnGuideBuild();
                return;
            }
        }      
        SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_INFO_CABIN,OnBuildFinished,OnBuildFinishFail);
        cmd.AddField("index",GetInformationSource().GetIndex());
        SocketManager.GetInstance().Send(cmd);

        // Fallback: if no reply has moved the state off finished within ten seconds, DelayBuilding
        // puts it back to building.
        StartCoroutine(DelayBuilding());
    }

    private IEnumerator DelayBuilding()
    {
        yield return new WaitForSeconds(10);
        if(state_ == EmptyCabinState.finished){
            SetState(EmptyCabinState.building);
            // Moving the end time forward by 2 seconds lets Update reach finished again, which
            // sends the request again.
            cabinInfo_.SetBuildEndTime(cabinInfo_.GetBuildEndTime() + 2);
        }
    }

    public virtual void OnGuideBuild(){
        CabinManager.GetInstance().BuildFinished(GetInformationSource());
        PlayerManager.GetInstance().CalCoinCapacity(PlayerInfo.GetInstance());
        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.BuildFinish);
    }

    public virtual void OnBuildFinished(JsonValue json){
        int state = json.Get("state").GetInt();
        if(state == 3){
            cabinInfo_.Refresh(json);
            CabinManager.GetInstance().BuildFinished(GetInformationSource());
            PlayerManager.GetInstance().CalCoinCapacity(PlayerInfo.GetInstance());
            AudioManager.GetInstance().PlaySound(AudioManager.SoundType.BuildFinish);
        }else{
            SetState(EmptyCabinState.building);      
            int cabinIndex = json.Get("index").GetInt();
            int buildEndTime = json.Get("buildEndTime").GetInt();
            CabinInfo cabin = PlayerInfo.GetInstance().GetCurShip().GetCabin(cabinIndex);
            cabin.SetBuildEndTime(buildEndTime);
        }
    }

    public virtual void OnBuildFinishFail(JsonValue json){
        Debug.Log("build finished fail ");
        SetState(EmptyCabinState.building);
        // Schedules a retry about two seconds from now: a current time of 500 gives an end time of
        // 502, and Update enters finished again once the clock reaches it.
        cabinInfo_.SetBuildEndTime((int)(GameManager.GetInstance().GetCurrentTime()+2));
    }

    private void SetState(EmptyCabinState state){
        // Returning on an equal state keeps BuildFinished from firing twice; state_ is assigned
        // only after the switch, so BuildFinished runs while the previous state is still set.
        if(state_ == state) return;
        switch(state){
            case EmptyCabinState.building:
                break;
            case EmptyCabinState.finished:
                BuildFinished();
                break;
            default:
                break;
        }
        state_ = state;
    }
}
