using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Files under the writable path (configs, saves, battle logs), the settings that ship in
/// Resources, object helpers and time/fee texts.
/// </summary>
public class HTUtility
{
	/// <summary>
	/// Configs saved by the config sync live in this folder of the writable path.
	/// </summary>
	private const string CONFIG_FOLDER = "Configs";
	private const string BATTLE_LOG_FOLDER = "BattleLogs";

	/// <summary>
	/// An instance of prefab under parent (or at the root when parent is null), keeping the
	/// prefab's local position, rotation and scale.
	/// </summary>
	public static GameObject BuildPrefab(GameObject prefab, Transform parent)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = obj.transform;
			t.parent = parent;
			t.localPosition = prefab.transform.localPosition;
			t.localRotation = prefab.transform.localRotation;
			t.localScale = prefab.transform.localScale;
		}
		return obj;
	}

	public static string GetWritablePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	/// <summary>
	/// The file's text, or null when it does not exist.
	/// </summary>
	public static string ReadFile(string path)
	{
		return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
	}

	public static void WriteFile(string path, string text)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		File.WriteAllText(path, text, Encoding.UTF8);
	}

	/// <summary>
	/// Reads a JSON file of the writable path (name relative to it); null when it does not exist.
	/// </summary>
	public static JsonValue ReadJsonFromFile(string name)
	{
		string text = ReadFile(GetWritablePath(name));
		return text == null ? null : JsonUtility.ToObject(text);
	}

	public static void WriteJsonToFile(JsonValue json, string name)
	{
		WriteFile(GetWritablePath(name), JsonUtility.ToString(json));
	}

	/// <summary>
	/// A config as the config sync saved it, else the copy that ships in Resources, else JsonNull.
	/// </summary>
	public static JsonValue LoadJsonConfig(string name)
	{
		JsonValue json = ReadJsonFromFile(Path.Combine(CONFIG_FOLDER, name));
		return json != null ? json : LoadJsonSetting(name);
	}

	public static void SaveJsonConfig(string name, JsonValue json)
	{
		WriteJsonToFile(json, Path.Combine(CONFIG_FOLDER, name));
	}

	/// <summary>
	/// Removes every config the config sync saved.
	/// </summary>
	public static void RemoveConfigs()
	{
		string folder = GetWritablePath(CONFIG_FOLDER);
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// A setting that ships in Resources; JsonNull when there is none.
	/// </summary>
	public static JsonValue LoadJsonSetting(string name)
	{
		TextAsset asset = Resources.Load(name) as TextAsset;
		return asset == null ? JsonNull.GetInstance() : JsonUtility.ToObject(asset.text);
	}

	public static void SaveBattleLog(string name, JsonValue json)
	{
		WriteJsonToFile(json, Path.Combine(BATTLE_LOG_FOLDER, name));
	}

	/// <summary>
	/// Saves a battle log under a new name and returns the name for LoadBattleLog.
	/// </summary>
	public static string SaveBattleLogToLocal(JsonValue json)
	{
		string name = Guid.NewGuid().ToString("N");
		SaveBattleLog(name, json);
		return name;
	}

	/// <summary>
	/// The saved battle log, or null when there is none.
	/// </summary>
	public static JsonValue LoadBattleLog(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		return ReadJsonFromFile(Path.Combine(BATTLE_LOG_FOLDER, name));
	}

	public static void RemoveBattleLog(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		string path = GetWritablePath(Path.Combine(BATTLE_LOG_FOLDER, name));
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}

	public static void EnableCollider(Transform t)
	{
		if (t.collider != null)
		{
			t.collider.enabled = true;
		}
	}

	/// <summary>
	/// Moves obj to the named layer, with all its children when recursive.
	/// </summary>
	public static void ChangeLayer(GameObject obj, string layerName, bool recursive)
	{
		obj.layer = LayerMask.NameToLayer(layerName);
		if (!recursive)
		{
			return;
		}
		Transform t = obj.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			ChangeLayer(t.GetChild(i).gameObject, layerName, true);
		}
	}

	/// <summary>
	/// Puts replacement where replaced stands (parent, name, local position, rotation and scale)
	/// and destroys replaced.
	/// </summary>
	public static void UIReplace(Transform replaced, Transform replacement)
	{
		replacement.parent = replaced.parent;
		replacement.localPosition = replaced.localPosition;
		replacement.localRotation = replaced.localRotation;
		replacement.localScale = replaced.localScale;
		replacement.gameObject.name = replaced.gameObject.name;
		UnityEngine.Object.Destroy(replaced.gameObject);
	}

	public static void ClearChildren(GameObject obj)
	{
		Transform t = obj.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Gives target an Animation for the carrier's clips to play on (no clip assets exist here, so
	/// there are none to copy).
	/// </summary>
	public static void LoadAnim(GameObject carrier, GameObject target)
	{
		if (target.GetComponent<Animation>() == null)
		{
			target.AddComponent<Animation>();
		}
	}

	/// <summary>
	/// LoadAnim with the carrier prefab loaded from Resources.
	/// </summary>
	public static void LoadAnim(string carrierPath, GameObject target)
	{
		LoadAnim(Resources.Load(carrierPath) as GameObject, target);
	}

	/// <summary>
	/// Moves t under parent, keeping its place in the world.
	/// </summary>
	public static void WorldAssignParent(Transform t, Transform parent)
	{
		Vector3 position = t.position;
		t.parent = parent;
		t.position = position;
	}

	/// <summary>
	/// How long ago a game time (seconds) was, e.g. "5 min ago".
	/// </summary>
	public static string GetTimeInfoText(long time)
	{
		long seconds = GameManager.GetInstance().GetCurrentTime() - time;
		if (seconds < 60)
		{
			return LanguageManager.GetInstance().GetText("time_info_just_now");
		}
		if (seconds < 3600)
		{
			return string.Format(LanguageManager.GetInstance().GetText("time_info_minutes"), seconds / 60);
		}
		if (seconds < 86400)
		{
			return string.Format(LanguageManager.GetInstance().GetText("time_info_hours"), seconds / 3600);
		}
		return string.Format(LanguageManager.GetInstance().GetText("time_info_days"), seconds / 86400);
	}

	/// <summary>
	/// A fee, e.g. "500 Coins" or "500 Coins 20 Diamonds"; the amounts that are 0 are left out.
	/// </summary>
	public static string GetFeeText(int coin, int money)
	{
		string coinText = coin + " " + LanguageManager.GetInstance().GetText("basic_coin");
		string moneyText = money + " " + LanguageManager.GetInstance().GetText("basic_money");
		if (money == 0)
		{
			return coinText;
		}
		return coin == 0 ? moneyText : coinText + " " + moneyText;
	}

	/// <summary>
	/// The UTC time of milliseconds since 1970.
	/// </summary>
	public static DateTime ToDataTime(long milliseconds)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;
	}

	/// <summary>
	/// Seconds since 1970 (UTC).
	/// </summary>
	public static int GetStandardFileTime()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Length with wide (non-ASCII) characters counted twice, e.g. "Tom" 3 and a Chinese name of
	/// two characters 4.
	/// </summary>
	public static int CalStandardLength(string text)
	{
		int length = 0;
		foreach (char c in text)
		{
			length += c < 128 ? 1 : 2;
		}
		return length;
	}
}
