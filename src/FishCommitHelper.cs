/*
 * Sends one scene's catch record to the server over the socket and passes the server's reply to a
 * callback set by the caller. Send serializes the FishInfo, signs it with an MD5 over its key,
 * scene and fish counts, and registers OnCommitFish and OnCommitFishFail as reply handlers. A
 * success or status 2201 clears the local fish log and passes the reply to FinishCommit. Status
 * 2202 opens a confirm dialog that sends again, and status 1013 opens one that finishes with the
 * reply stored so far.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FishCommitHelper
{
    private FishInfo fishInfo_;
    private ICallable finishCallback_;
    private string userId_ = string.Empty;
    private JsonValue json_ = new JsonValue();
    public FishCommitHelper(FishInfo fishInfo, string userId)
    {
        fishInfo_ = fishInfo;
        userId_ = userId;
    }
    public virtual void Send()
    {
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_FISH_COMMIT, new JsonCallable(OnCommitFish), new JsonCallable(OnCommitFishFail));
        JsonValue fishInfoJson = fishInfo_.Save();
        // The signed string joins id, sceneId, the serialized fish counts and a key in this fixed
        // order; any change to the order or format changes the MD5.
        string signSource = "id=" + fishInfo_.GetKey() + "&sceneId=" + fishInfo_.GetSceneId() + "&fishs=" + JsonUtility.ToString(fishInfoJson.Get("fishs")) + "&key=" + "YOUR_SIGN_KEY";
        string sign = Md5Sum.Encode(signSource);
        command.SetField(fishInfoJson);
        command.AddField("sign", sign);
        Debug.Log("the score is " + fishInfo_.GetScore());
        SocketManager.GetInstance().Send(command);
    }
    public virtual void OnCommitFish(JsonValue json)
    {
        Debug.Log(" success commit the score is " + json.Get("score").GetInt());
        JsonValue fishJson = new JsonValue();
        // Once the server accepts the record, an empty JSON object is written over this user's
        // fish log for the scene.
        HTUtility.WriteJsonToFile(fishJson, GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
        json_ = json;
        FinishCommit();
    }
    public virtual void OnCommitFishFail(JsonValue json)
    {
        int status = NetUtility.GetStatusCode(json);
        if (status == 2201)
        {
            JsonValue fishJson = new JsonValue();
            HTUtility.WriteJsonToFile(fishJson, GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId()));
            json_ = json;
            FinishCommit();
        }
        else
        {
            if (status == 2202)
            {
                UIConfirmController.CreateRootPanel(delegate() { Send(); }, LanguageManager.GetInstance().GetText("dialog_fish_stat_running"));
            }
            // Confirming this dialog finishes with json_ as it stands rather than with the failure
            // reply, since json_ is only assigned on success or status 2201.
            if (status == 1013)
            {
                UIConfirmController.CreateRootPanel(delegate() { FinishCommit(); }, "老实交代，你动了什么手脚了吧！");
            }
            Debug.Log("fail commit");
        }
    }

    public virtual void FinishCommit()
    {
        // With no callback set, nothing happens and json_ gets no sceneId field.
        if (finishCallback_ == null)
        {
            return;
        }        
        json_.Add("sceneId", fishInfo_.GetSceneId());
        finishCallback_.Call(new object[]
                                 {
                                     json_
                                 });
    }
    public virtual void SetFinishCallback(ICallable finishCallback)
    {
        finishCallback_ = finishCallback;
    }

    /// <summary>
    /// Adapts an Action&lt;JsonValue&gt; to ICallable: it casts the first argument to JsonValue and
    /// returns null.
    /// </summary>
    private class JsonCallable : ICallable
    {
        private Action<JsonValue> action_;
        public JsonCallable(Action<JsonValue> action)
        {
            action_ = action;
        }
        public object Call(object[] args)
        {
            action_((JsonValue)args[0]);
            return null;
        }
    }
}
