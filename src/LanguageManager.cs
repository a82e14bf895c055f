using System.Globalization;
using UnityEngine;

/// <summary>
/// Texts of the current language, read from the text file Resources/Language/{language}: an object
/// with "texts" (key to text) and "names" (the random-name lists, indexed by the name types of
/// LanguageConstant).
/// </summary>
public class LanguageManager : RootManager
{
	private const string LANGUAGE_PATH = "Language/";
	private const string DEFAULT_LANGUAGE = "en";
	private const string CHINESE = "zh";
	private const string CURRENCY_KEY = "currency";

	private static LanguageManager instance_;

	private string language_;
	private JsonValue texts_;
	private JsonValue names_;

	public LanguageManager()
	{
		language_ = DEFAULT_LANGUAGE;
		texts_ = JsonNull.GetInstance();
		names_ = JsonNull.GetInstance();
	}

	public static LanguageManager GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new LanguageManager();
		}
		return instance_;
	}

	/// <summary>
	/// Takes the system's language, e.g. "en"; Init falls back to English when no text file ships
	/// for it.
	/// </summary>
	public virtual void FetchLanguage()
	{
		language_ = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
	}

	/// <summary>
	/// Loads the text file of the current language.
	/// </summary>
	public override void Init()
	{
		TextAsset asset = Resources.Load(LANGUAGE_PATH + language_) as TextAsset;
		if (asset == null)
		{
			language_ = DEFAULT_LANGUAGE;
			asset = Resources.Load(LANGUAGE_PATH + language_) as TextAsset;
		}
		JsonValue json = asset == null ? JsonNull.GetInstance() : JsonUtility.ToObject(asset.text);
		texts_ = json.Get("texts");
		names_ = json.Get("names");
	}

	/// <summary>
	/// The text of key; a key without a text shows as the key itself.
	/// </summary>
	public virtual string GetText(string key)
	{
		JsonValue text = texts_.Get(key);
		return text.IsNull() ? key : text.GetString();
	}

	/// <summary>
	/// The language code sent to the server, e.g. "en".
	/// </summary>
	public virtual string GetLanguage()
	{
		return language_;
	}

	/// <summary>
	/// Ends the names of per-language configs, e.g. "GameConfigVip_en".
	/// </summary>
	public virtual string GetLanguageSuffix()
	{
		return "_" + language_;
	}

	public virtual bool IsChinese()
	{
		return language_ == CHINESE;
	}

	public virtual string GetCurrency()
	{
		return GetText(CURRENCY_KEY);
	}

	/// <summary>
	/// Switches an image-with-words sprite to the current language's one, e.g. "crit" to "crit_en".
	/// </summary>
	public virtual void RefreshSprite(UISprite sprite)
	{
		if (sprite == null || sprite.spriteName == null || sprite.spriteName.EndsWith(GetLanguageSuffix()))
		{
			return;
		}
		sprite.spriteName = sprite.spriteName + GetLanguageSuffix();
	}

	/// <summary>
	/// A family name with a boy's or girl's name, e.g. "Tom Drake" (family name first in Chinese).
	/// </summary>
	public virtual string GetRandomName()
	{
		string family = PickName(LanguageConstant.FAMILY_NAME_TYPE);
		int givenType = Random.Range(0, 2) == 0 ? LanguageConstant.BOY_NAME_TYPE : LanguageConstant.GIRL_NAME_TYPE;
		string given = PickName(givenType);
		return IsChinese() ? family + given : given + " " + family;
	}

	private string PickName(int nameType)
	{
		JsonValue names = names_.Get(nameType);
		if (names.GetLength() == 0)
		{
			return string.Empty;
		}
		return names.Get(Random.Range(0, names.GetLength())).GetString();
	}
}
