/*
 * Lazily created singleton whose Init hooks the engine's log callback to HandleLog, an empty
 * virtual hook. DevelopLog turns errors and exceptions into an on-screen tip and a prefixed
 * console line.
 */
using System;
using UnityEngine;

// 程序管理
public class ApplicationManager
{
	// 单例
	private static ApplicationManager instance_;

	public ApplicationManager()
	{
	}

	// 得到单例
	public static ApplicationManager GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new ApplicationManager();
		}
		return instance_;
	}

	// 初始化
	public virtual void Init()
	{
		Application.RegisterLogCallback(HandleLog);
	}

	// 开发调试时的打印
	public virtual void DevelopLog(string logString, string stackTrace, LogType type)
	{
		// Only Error and Exception entries are reported; warnings and plain logs pass silently.
		if (LogType.Error == type || LogType.Exception == type)
		{
			string info = "LogString:" + logString;
			info += "\nStackTrace:" + stackTrace;
			// The tip is only shown when a UI manager exists; without one the message goes only to
			// the console.
			if (UIManager.HasInstance())
			{
				WordTipController.Create(info);
			}
			Debug.Log("[ApplicationManager] " + info);
		}
	}

	// 处理Log打印
	public virtual void HandleLog(string logString, string stackTrace, LogType type)
	{
	}
}
