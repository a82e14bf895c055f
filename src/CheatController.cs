/*
 * Runs a debug cheat panel. Create instantiates the prefab from Resources and Start fills the
 * skill label. Each button sends an ON_CHEAT socket command whose "command" field names the cheat.
 * OnRequestSuccess applies the reply: it adds experience and currency, and resyncs player data
 * through ON_LOGIN when money was added. Per-instance flags, set before sending and cleared on the
 * reply, make a cabin upgrade or a 12-hour speed-up reload the loading scene, and a mock day
 * resync.
 */
using UnityEngine;
using Boo.Lang;

/// <summary>
/// 作弊窗口界面逻辑控制器
/// </summary>
[System.Serializable]
public class CheatController : UIMaskComponent
{

    [System.NonSerialized]
    private const string GUI_PATH = "GUI/CheatPanel";

    /// <summary>
    /// Static, so the skill display setting outlives the panel and is shared by every instance.
    /// </summary>
    [System.NonSerialized]
    public static bool IS_SKILL_LIMIT_SHOW=false;

    [System.NonSerialized]
    public static int SKILL_LIMIT_SHOW_LEVEL=0;

    //是否执行 升级营房命令
    private bool isUpdateCabin_=false;

    //是否执行 加速12小时命令
    private bool isSpeedUp_=false;

    //是否执行 模拟1天命令
    private bool isMockOneDay_=false;

    #region 命令名称常量

    [System.NonSerialized]
    public const string COMMAND = "command";
    [System.NonSerialized]
    public const string COMMAND_ADD_EXP = "addExp";
    [System.NonSerialized]
    public const string COMMAND_ADD_COIN = "addCoin";
    [System.NonSerialized]
    public const string COMMAND_ADD_REPUTE = "addRepute";
    [System.NonSerialized]
    public const string COMMAND_ADD_MONEY = "addMoney";
    [System.NonSerialized]
    public const string COMMAND_ADD_PHYSICAL_POWER = "addPhysicalPower";
    [System.NonSerialized]
    public const string COMMAND_ADD_EXP_BOOK = "addExpBook";
    [System.NonSerialized]
    public const string COMMAND_UPDATE_CABIN_LEVEL = "updateCabinLevel";
    [System.NonSerialized]
    public const string COMMAND_UPDATE_AREAN_RANK = "updateAreanRank";
    [System.NonSerialized]
    public const string COMMAND_SPEED_UP_12_HOURS = "speedUp12Hours";
    [System.NonSerialized]
    public const string COMMAND_MOCK_1_DAY = "mock1day";

    #endregion

    //显示技能
    public Transform skillTrans;

    private SocketNetCommand loadCommand_;

    /// <summary>
    /// 创建界面
    /// </summary>
    public static void Create()
    {
        // The panel's script runs by itself from Start.
        ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH))).GetComponent<CheatController>();
    }

    public override void Start()
    {
        base.Start();
        this.Init();
    }

    public virtual void  Init()
    {
        if(IS_SKILL_LIMIT_SHOW){
            NGUIUtility.SetLabelText("技能显示等级"+SKILL_LIMIT_SHOW_LEVEL,skillTrans);
        }
        else
            NGUIUtility.SetLabelText("技能特殊显示关闭",skillTrans);
    }

    #region override methods

    /// <summary>
    /// Cycles the display level from 1 to 10. A press at 10 reaches 11, which switches the display
    /// off and resets the level to 0, and the next press turns it on at level 1.
    /// </summary>
    public virtual void OnSkill(){
        SKILL_LIMIT_SHOW_LEVEL++;
        if(SKILL_LIMIT_SHOW_LEVEL>10){
            IS_SKILL_LIMIT_SHOW=false;
            SKILL_LIMIT_SHOW_LEVEL=0;
            NGUIUtility.SetLabelText("技能特殊显示关闭",skillTrans);
        }
        else{
            IS_SKILL_LIMIT_SHOW=true;
            NGUIUtility.SetLabelText("技能显示等级"+SKILL_LIMIT_SHOW_LEVEL,skillTrans);
        }
    }


    public virtual void OnClose()
    {
        this.End();
    }

    public virtual void OnAddExp()
    {
        this.Request(COMMAND_ADD_EXP);
    }

    public virtual void OnAddCoin()
    {
        this.Request(COMMAND_ADD_COIN);
    }

    public virtual void OnAddRepute()
    {
        this.Request(COMMAND_ADD_REPUTE);
    }

    public virtual void OnAddMoney()
    {
        this.Request(COMMAND_ADD_MONEY);
    }

    public virtual void OnAddPhysicalPower()
    {
        this.Request(COMMAND_ADD_PHYSICAL_POWER);
    }

    public virtual void OnAddExpBook()
    {
        this.Request(COMMAND_ADD_EXP_BOOK);
    }

    public virtual void OnCabinLevelUp()
    {
        this.isUpdateCabin_ = true;
        this.Request(COMMAND_UPDATE_CABIN_LEVEL);
    }

    public virtual void OnUpdateAreanRank()
    {
        this.Request(COMMAND_UPDATE_AREAN_RANK);
    }

    public virtual void OnSpeedUpHours()
    {
        this.isSpeedUp_ = true;
        this.Request(COMMAND_SPEED_UP_12_HOURS);
    }

    public virtual void OnMockOneDay()
    {
        this.isMockOneDay_ = true;
        this.Request(COMMAND_MOCK_1_DAY);
    }

    /// <summary>
    /// Each call replaces loadCommand_, and every reply goes to OnRequestSuccess whichever command
    /// was sent.
    /// </summary>
    public virtual void Request(string command)
    {
        loadCommand_ = new SocketNetCommand(NetProtocol.ON_CHEAT, new JsonCallback(this.OnRequestSuccess));
        loadCommand_.AddField(COMMAND, command);
        SocketManager.GetInstance().Send(loadCommand_);
    }

    /// <summary>
    /// The command-name constants double as reply keys: addExp is read as the experience gained and
    /// addMoney as the money added.
    /// </summary>
    public virtual void OnRequestSuccess(JsonValue jsonData)
    {
        CheatController thisBin = this;
        PlayerInfo.GetInstance().AddExp(jsonData.Get(COMMAND_ADD_EXP).GetInt());
        NetUtility.ProcessCurrency(jsonData, true);
        int addMoney = jsonData.Get(COMMAND_ADD_MONEY).GetInt();
        if (addMoney > 0)
        {
            thisBin.SyncBasicData();
        }
        if (isUpdateCabin_)
        {
            isUpdateCabin_ = false;
            thisBin.Logout();
        }
        if (isSpeedUp_)
        {
            isSpeedUp_ = false;
            thisBin.Logout();
        }
        if (isMockOneDay_)
        {
            isMockOneDay_ = false;
            thisBin.SyncBasicData();
        }
    }

    /// <summary>
    /// Replaces the current scene with a freshly initialized LoadScene.
    /// </summary>
    private void Logout()
    {
        HTScene scene = new LoadScene();
        scene.Init();
        HTSceneManager.GetInstance().LoadScene(scene);
    }

    /**
     * 更新玩家基础数据
     */
    private void SyncBasicData()
    {
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, new JsonCallback(this.SyncBasicOver));
        SocketManager.GetInstance().Send(command);
    }

    /// <summary>
    /// LoadBasic runs before LoadedPostInit, so the post-init step sees the new basic data.
    /// </summary>
    private void SyncBasicOver(JsonValue json)
    {
        PlayerInfo.GetInstance().LoadBasic(json);
        PlayerInfo.GetInstance().LoadedPostInit();
    }

    #endregion

    /// <summary>
    /// 网络回调包装
    /// </summary>
    private class JsonCallback : ICallable
    {
        private readonly System.Action<JsonValue> handler_;

        public JsonCallback(System.Action<JsonValue> handler)
        {
            this.handler_ = handler;
        }

        public object Call(object[] args)
        {
            this.handler_((JsonValue)args[0]);
            return null;
        }
    }

}
