/*
 * Holds one area server entry parsed from JSON: id, name, status code, host and port. The status
 * predicates, the icon sprite name and the localized status text are all derived from the status
 * enum and its lowercase name.
 */
using System;
using UnityEngine;

// 服务器信息
public class AreaServerInfo
{
	// 图标格式
	private const string ICON_FORMAT = "status_{0}";
	// 状态格式
	private const string STATUS_FORMAT = "server_status_{0}";

	// 状态枚举
	public enum Status
	{
		/// <summary>
		/// Init casts the JSON integer straight to this enum, so the declaration order sets the
		/// codes: 0 is Deleted, up to 4 for Maintain.
		/// </summary>
		Deleted,		// 删除
		Recommend,		// 推荐
		Crowd,			// 繁忙
		Full,			// 爆满
		Maintain		// 维护
	}

	// 区域编号
	private int id_;

	// 区域名称
	private string name_;

	// 区域状态
	private Status status_;

	// 主机
	private string host_;

	// 端口
	private int port_;

	public AreaServerInfo()
	{
	}

	// 初始化
	public virtual void Init(JsonValue jsonData)
	{
		id_ = jsonData.Get("areaId").GetInt();
		name_ = jsonData.Get("areaName").GetString();
		// There is no range check here; a code outside 0-4 becomes an unnamed enum value, and its
		// ToString is the bare number.
		status_ = (Status)jsonData.Get("status").GetInt();
		host_ = jsonData.Get("host").GetString();
		port_ = jsonData.Get("port").GetInt();
	}

	// 有效ＩＤ
	public virtual int GetID()
	{
		return id_;
	}

	// 获取区域名称
	public virtual string GetName()
	{
		return name_;
	}

	// 获取状态
	public virtual bool IsRecommend()
	{
		return Status.Recommend == status_;
	}

	public virtual bool IsCrowd()
	{
		return Status.Crowd == status_;
	}

	public virtual bool IsFull()
	{
		return Status.Full == status_;
	}
    
	public virtual bool IsMaintain()
	{
		bool result = Status.Maintain == status_;
		// An area with an empty or missing host counts as under maintenance, whatever its status
		// says.
		if (!result) {
			result = string.IsNullOrEmpty(host_);
		}
		return result;
	}


	// 区服是否被删除
	public virtual bool IsDeleted()
	{
		return Status.Deleted == status_;
	}
    // 获取区域状态图标
    public virtual string GetStatusIcon()
	{
        // Deleted areas borrow the maintenance icon. For example, Crowd gives "status_crowd" and
        // Deleted gives "status_maintain".
        return !IsDeleted() ?
            string.Format(ICON_FORMAT, status_.ToString().ToLower()) :
            string.Format(ICON_FORMAT, Status.Maintain.ToString().ToLower());
	}

	// 获取区域状态文本
	public virtual string GetStatusText()
	{
		// Unlike the icon, Deleted is not remapped here, so it looks up "server_status_deleted".
		return LanguageManager.GetInstance().GetText(string.Format(STATUS_FORMAT, 
			status_.ToString().ToLower()));
	}

	public virtual string GetHost()
	{
		return host_;
	}
	
	public virtual int GetPort()
	{
		return port_;
	}
	
}
