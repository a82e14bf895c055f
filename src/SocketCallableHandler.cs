/*
 * Routes the result of one queued network request back to the SocketNetCommand that created it.
 * Timeouts and maintenance replies are turned into a synthetic error response. The shared wait
 * layer is closed once no network task remains.
 */
using System;

[Serializable]
public class SocketCallableHandler : NetCallableHandler {

	private SocketNetCommand command_;

	public SocketCallableHandler(SocketNetCommand command)
	{
		this.command_ = command;
	}

	public virtual void SuccessCallback(NetResponse response)
	{
		// A reply with a different code is passed on only when it is the maintenance code. Any
		// other mismatch gives the command no response at all.
		if (command_.GetCommandCode() == response.Code) {
			command_.Response(response.Body);
		}
		else if (response.Code == NetProtocol.ON_MAINTAIN) {
			Error("server_maintain");
		}
		FinalCallback();
		if (!ExecutionManager.GetInstance().HasTask() && GuideManager.GetInstance().IsWorking() && GuideManager.GetInstance().IsWaitNetSuccessAction()) {
			GuideManager.GetInstance().EndAction();
		} 
	}
	
	public virtual void FailCallback()
	{
		UnityEngine.Debug.Log("[SocketCallableHandler] FailCallback");
		this.Error("server_timeout");
		this.FinalCallback();
	}
	
	public virtual void FinalCallback()
	{
		if (!ExecutionManager.GetInstance().HasTask()) {
			SocketManager.GetInstance().CloseWaitLayer();
			if (GuideManager.GetInstance().IsWorking() && GuideManager.GetInstance().IsWaitNetAction()) {
				GuideManager.GetInstance().EndAction();
			}
		} 
	}
	
	/// <summary>
	/// Error replies carry NET_ERROR in sc and a localized message in errorMsg, so the command's
	/// handlers receive the same JSON shape as for a server reply.
	/// </summary>
	private void Error(string errorStr)
	{
		JsonValue json = new JsonValue();
		json.Add("errorMsg", LanguageManager.GetInstance().GetText(errorStr));
		json.Add("sc", NetStatusCode.NET_ERROR);
		this.command_.Response(JsonUtility.ToString(json));
		UnityEngine.Debug.Log("[SocketCallableHandler] net has a error: " + errorStr);
	}

}
