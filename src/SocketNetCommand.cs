/*
 * A JSON socket command made of a protocol code, its fields and a status handler that routes the
 * server's reply. The constructors register the success callback under status 0, a network-error
 * handler chosen by the blocking flag, and a default failure function that is never null. Response
 * parses the reply and applies its messages, task counts, server time and global handling, then
 * dispatches the reply to the status handler, falling back to the default failure function. Flags
 * record whether GID and Mac fields should be added, which callers read through IsAddGID and
 * IsAddMac.
 */
using UnityEngine;
using System;

/// <summary>
/// 基于Json的Socket协议的命令类.
/// </summary>
[Serializable()]
public class SocketNetCommand : NetCommand
{
	protected bool						 isBlock_ = true;							/// <summary> 命令是否阻塞(如果后面还有命令要发送 需要改为false). </summary>
	protected bool						 isDoGlobalHandle_ = true;					/// <summary> 是否进行全局处理(烧结公告). </summary>
	protected bool						 isCloseConnection_ = true;					/// <summary> 命令结束 是否关闭连接. </summary>
	
	private bool						 isSign_ = false;							/// <summary> 是否使用随机数. </summary>
	private bool 						 isAddGID_ = true;							/// <summary> 是否在协议中添加GID字段. </summary>
	private bool 						 isAddMac_ = true;							/// <summary> 是否在协议中添加Mac字段. </summary>
	private bool 						 isSyncTime_ = true;						/// <summary> 是否同步时间. </summary>
	private bool                         isSyncDayData_ = true;                     /// <summary> 是否同步任务数据 </summary>
	protected NetStatusHandler			 statusHandler_ = new NetStatusHandler();	/// <summary> 处理返回响应的句柄. </summary>
	/// <summary>
	/// This is never null after Init, because a null argument is replaced by NullDefaultFunc, so it
	/// is called without checks.
	/// </summary>
	protected Action<JsonValue>			 defaultFailFunc_;							/// <summary> 状态句柄中没有找到对应的状态函数时默认调用的函数. </summary>
	/// <summary>
	/// OnNetError sets this to the last network-error reply.
	/// </summary>
	protected JsonValue					 errorJson_;								/// <summary> 系统错误信息. </summary>
	protected bool 						 isAssignHost_;								/// <summary> 是否指定连接IP. </summary>
	protected string 					 host_;										/// <summary> 连接IP. </summary>
	protected int 						 port_;										/// <summary> 连接端口. </summary>
	protected bool                       isDestroy_ = false;                        /// <summary> 本地对象是否删除 </summary>
	

	/// <summary>
	/// Initializes a new instance of the <see cref="SocketNetCommand"/> class.
	/// </summary>
	/// <param name='code'>命令编号.</param>
	/// <param name='successFun'>成功回调.</param>
	public SocketNetCommand(short code, Action<JsonValue> successFun) : base()
	{
		code_ = code;
		Init (successFun, null);
	}
	
	public SocketNetCommand(short code, Action<JsonValue> successFun, Action<JsonValue> errorFun) : base()
	{
		code_ = code;
		Init (successFun, errorFun);
	}

	/// <summary>
	/// isBlock_ is set before Init so that the matching network-error handler is registered.
	/// </summary>
	public SocketNetCommand(short code, bool isBlock, Action<JsonValue> successFun, Action<JsonValue> errorFun) : base()
	{
		code_ = code;
		isBlock_ = isBlock;
		Init (successFun, errorFun);
	}

	/// <summary>
	/// Callable objects are called with the reply as their only argument.
	/// </summary>
	public SocketNetCommand(short code, Boo.Lang.ICallable successFun, Boo.Lang.ICallable errorFun = null) : this(code, Wrap(successFun), Wrap(errorFun))
	{
	}

	/// <summary>
	/// Turns a callable into an Action that passes the reply as its only argument. Null stays null,
	/// and Init then replaces a null failure function.
	/// </summary>
	private static Action<JsonValue> Wrap(Boo.Lang.ICallable fun)
	{
		return fun == null ? null : (Action<JsonValue>)(json => fun.Call(new object[] { json }));
	}

	/// <summary>
	/// 响应命令.
	/// </summary>
	/// <param name="recvStr">Received string.</param>
	public virtual void Response(string recvStr)
	{
		JsonValue recvJson = JsonUtility.ToObject(recvStr);
		
		// 处理信息
		MessageManager.GetInstance().AddMsgs( recvJson.Get("msgs"));
		
		//根据字段更新任务红点数 -- 新加多个任务红点数
		DailyTaskManager.GetInstance().UpdateCount(recvJson);
		
		// Messages and task counts are applied above even for a destroyed command; every step
		// below is skipped.
		if (this.IsDestroy())
		{
			return ;
		}
		
		if (this.isSyncTime_)
		{
			long currentTime = 0;
			// Server time is taken only when the reply has a tc field.
			if(!recvJson.Get("tc").IsNull())
			{
				currentTime = recvJson.Get("tc").GetLong();
				GameManager.GetInstance().SetCurrentTime(currentTime);
			}
		}

		// When global handling claims the reply, the status handler and the day-data sync are
		// skipped and the default failure function runs instead.
		if (this.isDoGlobalHandle_ && SocketManager.GetInstance().GlobalHandle(recvJson))
        {
			this.defaultFailFunc_(recvJson);
		}
		else
		{
			if(!this.statusHandler_.Response(recvJson))
			{
				this.defaultFailFunc_(recvJson);
			}

            if (isSyncDayData_ && !recvJson.Get("d").IsNull())
            {
                SocketManager.GetInstance().SyncDayData(recvJson.Get("d").GetInt());
            }

		}
	}
	
	private void Init(Action<JsonValue> successFun, Action<JsonValue> defaultFailFunc)
	{
		if ( successFun != null )
		{
			// The success callback is bound to status 0.
			NetStatusItemHandler handler = new NetStatusItemHandler(0, false, null, successFun);
			this.statusHandler_.AddItemHandler(handler);
		}

		this.defaultFailFunc_ = defaultFailFunc;
		if(this.defaultFailFunc_  == null)
		{
			this.defaultFailFunc_ = NullDefaultFunc;
		}
		
		if(this.isBlock_)
		{
			this.AddItemHandler(NetStatusCode.NET_ERROR, OnNetError);
		}
		else
		{
			this.AddItemHandler(NetStatusCode.NET_ERROR, OnNetErrorWithNoBlock);
		}
		
		// Both flags are reset here, so UnAddGID or UnAddMac only takes effect when called after
		// construction.
		this.isAddGID_ = true;
		this.isAddMac_ = true;
	}
	
	public virtual void	UnAddGID()	
	{
		this.isAddGID_ = false;
	}
	
	public virtual bool IsAddGID()	
	{
		return this.isAddGID_;
	}
	
	public virtual void UnAddMac() 
	{
		this.isAddMac_ = false;
	}
	
	public virtual void UnSyncTime()
	{
		this.isSyncTime_ = false;
	}

	public virtual bool IsAddMac () 
	{
		return this.isAddMac_;
	}
	
	/// <summary>
	/// Adds the sign field for this command code and routes status 1003 to OnDataNew.
	/// </summary>
	public virtual void UseSign()
	{
		this.isSign_ = true;
		this.AddField("sign", SocketManager.GetInstance().GetSign(this.GetCommandCode()));
		this.AddItemHandler(1003, this.OnDataNew);
	}
	
	/// <summary>
	/// Stores the reply's sign when signing is on, then still reports failure through the default
	/// function.
	/// </summary>
	public virtual void OnDataNew(JsonValue jsonData)
	{
		if(this.isSign_ && !jsonData.Get("sign").IsNull())
			SocketManager.GetInstance().AddSign(this.GetCommandCode(), jsonData.Get("sign").GetString());
		this.defaultFailFunc_(jsonData);
	}
	
	public virtual void SetHandler(NetStatusHandler statusHandler)
	{
		// Replaces the whole handler, including the success and network-error entries added at
		// construction.
		this.statusHandler_ = statusHandler;
	}
	
	public virtual NetStatusHandler GetHandler()	
	{
		return this.statusHandler_;	
	}

	private void AddItemHandler(int statusCode, Action<JsonValue> fun)
	{
		this.statusHandler_.AddItemHandler( new NetStatusItemHandler(statusCode, false, string.Empty, fun) );
	}

	/// <summary>
	/// Serializes the same fieldMap_ that GetContentJson returns.
	/// </summary>
	public virtual string GetContent()
	{
		return JsonUtility.ToString(this.fieldMap_);
	}

	public virtual JsonValue GetContentJson()
	{
		return this.fieldMap_;
	}
	
	public virtual bool IsBlock()	
	{
		return this.isBlock_;	
	}
	
	/// <summary>
	/// Registers the network-error handler that matches the new flag.
	/// </summary>
	public virtual void SetIsBlock(bool isBlock)
	{
		this.isBlock_ = isBlock;
		if(this.isBlock_)
		{
			this.AddItemHandler(NetStatusCode.NET_ERROR, OnNetError);
		}
		else
		{
			this.AddItemHandler(NetStatusCode.NET_ERROR, OnNetErrorWithNoBlock);
		}
	}
	
	public virtual void SetDoGlobalHandle(bool doGlobalHandle)
	{
		this.isDoGlobalHandle_ = doGlobalHandle;		
	}

	public virtual void SetIsCloseConnection(bool isCloseConnection)
	{
		this.isCloseConnection_ = isCloseConnection;
	}
	
	public virtual bool IsCloseConnection()	
	{
		return this.isCloseConnection_;
	}
	
	/// <summary>
	/// Only SetHost marks the host as assigned; SetPort on its own does not.
	/// </summary>
	public virtual void SetHost(string host)
	{
		this.host_ = host;
		this.isAssignHost_ = true;
	}
	
	public virtual void SetPort(int port)
	{
		this.port_ = port;
	} 
	
	public virtual string GetHost()
	{
		return this.host_;
	}
	
	public virtual int GetPort()
	{
		return this.port_;
	}

	public virtual bool IsAssignHost()
	{
		return this.isAssignHost_;
	}
	
	public virtual void SetDestroy(bool val)
	{
		this.isDestroy_ = val;
	}
	
	public virtual bool IsDestroy()
	{
		return this.isDestroy_;
	}

    public virtual void SetIsSyncDayData(bool isSyncDayData)
    {
        isSyncDayData_ = isSyncDayData;
    }

	/// <summary>
	/// On a blocking network error, keeps the reply, then either lets the guide handle it or shows
	/// a confirm dialog whose confirm resends this same command.
	/// </summary>
	private void OnNetError(JsonValue json)
	{
        errorJson_ = json;

        if (GuideManager.GetInstance().IsWorking())
        {
            GuideTimeOutHandler(json);
        }
        else
        {
            UIConfirmController con = UIConfirmController.CreateRootPanel(SendAgain, LanguageManager.GetInstance().GetText(json.Get("errorMsg").GetString()));
            con.SetFinalDepth(GlobalConfig.TOP_UI_DEPTH);
        }
	}

    private void SendAgain()
    {
        // Resends this same instance.
        SocketManager.GetInstance().Send(this);
    }

	private void NullDefaultFunc(JsonValue json)
	{
	}


	public virtual Action<JsonValue> GetDefaultFailFun()
	{
		return this.defaultFailFunc_;
	}

	private void SendCancle()
	{
		this.defaultFailFunc_(errorJson_);
	}

	
	/// <summary>
	/// A non-blocking network error goes straight to the default failure function, with no dialog.
	/// </summary>
	private void OnNetErrorWithNoBlock(JsonValue jsonData)
	{
		this.defaultFailFunc_(jsonData);
	}

    /// <summary>
    /// During a guide reward step, status 1023 ends the step and any other status offers a resend.
    /// Outside a reward step, the dialog rolls the guide back instead.
    /// </summary>
    private void GuideTimeOutHandler(JsonValue json)
    {
        if (GuideManager.GetInstance().IsGetRewardAction())
        {
            if(NetUtility.GetStatusCode(json) == 1023)
            {
                GuideManager.GetInstance().EndAction();
            }
            else
            {
                UIConfirmController con = UIConfirmController.CreateRootPanel(SendAgain, LanguageManager.GetInstance().GetText("dialog_guide_get_reward_notify"));
                con.SetFinalDepth(GlobalConfig.TOP_UI_DEPTH);
            }
        }
        else
        {
            UIConfirmController con = UIConfirmController.CreateRootPanel(GuideRollbackHandler, LanguageManager.GetInstance().GetText("dialog_guide_time_out_notify"));
            con.SetFinalDepth(GlobalConfig.TOP_UI_DEPTH);
        }
    }

    /// <summary>
    /// After the rollback, the guide moves on only if it is still working.
    /// </summary>
    private void GuideRollbackHandler()
    {
        GuideManager.GetInstance().RollbackTransaction();

        if (GuideManager.GetInstance().IsWorking())
        {
            GuideManager.GetInstance().NextAction();
        }
    }
    
}
