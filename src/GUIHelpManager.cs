/*
 * Lazily created singleton whose Init loads the GUIHelpSetting JSON object into a key-to-text
 * dictionary. ShowHelp is an empty virtual hook.
 */
using System.Collections.Generic;
using UnityEngine;

// UI帮助管理
public class GUIHelpManager : RootManager
{
	// 设置路径
	private const string SETTING_PATH = "GUIHelpSetting";

	// 索引-名称
	private Dictionary<string, string> data_;

	// 单例
	private static GUIHelpManager instance_;

	public GUIHelpManager()
	{
		data_ = new Dictionary<string, string>();
	}

	// 得到单例
	public static GUIHelpManager GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new GUIHelpManager();
		}
		return instance_;
	}

	// 初始化
	public override void Init()
	{
		// 加载设置
		JsonValue setting = HTUtility.LoadJsonSetting(SETTING_PATH);
		// If the setting is missing, the dictionary stays as it was.
		if (setting.IsNull())
		{
			return; // 配置没有存在
		}
		// 帮助文本
		JsonValue value;
		foreach (string key in setting.GetKeys())
		{
			value = setting.Get(key);
			// Uses indexer assignment, so running Init again overwrites existing keys instead of
			// throwing; Clear empties the map.
			data_[key] = value.GetString();
		}
	}

	// 清除数据
	public virtual void Clear()
	{
		data_.Clear();
	}

	// 显示帮助
	public virtual void ShowHelp(UIComponent ui)
	{
	}
}
