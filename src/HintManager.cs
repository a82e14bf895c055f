/*
 * Loads the language-specific hint config into a string array and returns a random entry from it.
 */
using UnityEngine;

/// <summary>
/// 游戏中提示的处理.
/// </summary>
[System.Serializable]
public class HintManager : RootManager
{
    const string CONFIG_PREFIX_NAME = "GameConfigHint";
    public const string JSON_CONTENT = "content";

    string[] data_ = null;

	static HintManager instance_ = null;
	public static HintManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new HintManager();
		return instance_;
	}

	public HintManager()
	{}

	public virtual void Clear()
	{
		data_ = null;
	}

	public override void Init()
	{
		// Config name is the prefix plus the current language suffix; each element of root must
		// have a content string.
		JsonValue configFile = HTUtility.LoadJsonConfig(CONFIG_PREFIX_NAME + 
				LanguageManager.GetInstance().GetLanguageSuffix()).Get("root");
		data_ = new string[configFile.GetLength()];
		for (int index = 0; index < configFile.GetLength(); ++index)
		{
			data_[index] = configFile.Get(index).Get(JSON_CONTENT).GetString();
		}
	}

	public virtual string GetRandomHint()
	{
		// Random.Range with int arguments excludes the upper bound, so the index stays within 0 to
		// Length - 1; Init must have run first.
		return data_[Random.Range(0, data_.Length)];
	}
}
