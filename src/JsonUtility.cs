/*
 * Turns JSON text into JsonValue trees by parsing it with System.Text.Json and converting each
 * element recursively, and turns trees back into text through JsonValue.ToString. The GetInt,
 * GetString and GetBoolean helpers need no null checks because JsonValue.Get returns JsonNull, not
 * null, for a missing member. EscapeJavascriptString and UnEscapeJavascriptString are a pair for
 * backslash escapes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// Reads and writes JsonValue text, and reads members with a fallback.
/// </summary>
public class JsonUtility
{
	private static readonly JsonDocumentOptions OPTIONS = new JsonDocumentOptions
	{
		AllowTrailingCommas = true,
		CommentHandling = JsonCommentHandling.Skip
	};

	/// <summary>
	/// Parses JSON text; empty text gives JsonNull, malformed text throws.
	/// </summary>
	public static JsonValue ToObject(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return JsonNull.GetInstance();
		}
		// The document can be disposed here because Convert copies every value into new JsonValue
		// objects, so nothing refers to the document afterwards.
		using (JsonDocument document = JsonDocument.Parse(text, OPTIONS))
		{
			return Convert(document.RootElement);
		}
	}

	/// <summary>
	/// Parses the JSON text that a string field carries; null or empty text gives JsonNull.
	/// </summary>
	public static JsonValue ToObjectFromJS(string text)
	{
		return ToObject(text);
	}

	public static string ToString(JsonValue json)
	{
		// A null reference is written the same way JsonNull is.
		return json == null ? "null" : json.ToString();
	}

	public static int GetInt(JsonValue json, string key, int defaultValue)
	{
		// json must not be null. A missing key and an explicit null value both come back as
		// JsonNull, so IsNull covers both cases.
		JsonValue value = json.Get(key);
		// A value that is present but not numeric does not take the default: {"n":"abc"} gives 0,
		// because GetInt falls back to GetDouble.
		return value.IsNull() ? defaultValue : value.GetInt();
	}

	public static string GetString(JsonValue json, string key, string defaultValue)
	{
		JsonValue value = json.Get(key);
		return value.IsNull() ? defaultValue : value.GetString();
	}

	public static bool GetBoolean(JsonValue json, string key, bool defaultValue)
	{
		JsonValue value = json.Get(key);
		return value.IsNull() ? defaultValue : value.GetBoolean();
	}

	/// <summary>
	/// Replaces the list's content with the array's items read as ints.
	/// </summary>
	public static void CopyJsonToIntList(JsonValue json, List<int> list)
	{
		list.Clear();
		// JsonNull has length 0, so the list is left empty.
		for (int i = 0; i < json.GetLength(); i++)
		{
			list.Add(json.Get(i).GetInt());
		}
	}

	/// <summary>
	/// Backslash-escapes quotes, backslashes and control characters, as in a JavaScript string.
	/// </summary>
	public static string EscapeJavascriptString(string text)
	{
		if (text == null)
		{
			return null;
		}
		StringBuilder builder = new StringBuilder();
		foreach (char c in text)
		{
			switch (c)
			{
				case '"': builder.Append("\\\""); break;
				case '\'': builder.Append("\\'"); break;
				case '\\': builder.Append("\\\\"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				default: builder.Append(c); break;
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// Undoes EscapeJavascriptString, \uXXXX included.
	/// </summary>
	public static string UnEscapeJavascriptString(string text)
	{
		// Text with no backslash is returned as it is, without building a new string.
		if (text == null || text.IndexOf('\\') < 0)
		{
			return text;
		}
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			// A backslash at the very end has nothing to escape and is kept.
			if (c != '\\' || i + 1 >= text.Length)
			{
				builder.Append(c);
				continue;
			}
			char next = text[++i];
			switch (next)
			{
				case 'n': builder.Append('\n'); break;
				case 'r': builder.Append('\r'); break;
				case 't': builder.Append('\t'); break;
				case 'b': builder.Append('\b'); break;
				case 'f': builder.Append('\f'); break;
				case 'u':
					int code;
					if (i + 4 < text.Length && int.TryParse(text.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
					{
						builder.Append((char)code);
						i += 4;
					}
					else
					{
						builder.Append(next);
					}
					break;
				// Any other escaped character stands for itself, so \" \' and \\ give " ' and \.
				default: builder.Append(next); break;
			}
		}
		return builder.ToString();
	}

	private static JsonValue Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				JsonValue json = new JsonValue();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					json.Add(property.Name, Convert(property.Value));
				}
				return json;
			case JsonValueKind.Array:
				JsonValue array = JsonValue.Array();
				foreach (JsonElement item in element.EnumerateArray())
				{
					array.Add(Convert(item));
				}
				return array;
			case JsonValueKind.String:
				return JsonValue.FromString(element.GetString());
			case JsonValueKind.Number:
				// The raw text is kept, so a large id such as 9007199254740993 is not rounded by
				// passing through a double.
				return JsonValue.FromNumberText(element.GetRawText());
			case JsonValueKind.True:
				return JsonValue.FromBoolean(true);
			case JsonValueKind.False:
				return JsonValue.FromBoolean(false);
			default:
				// Null and any other kind become the shared JsonNull.
				return JsonNull.GetInstance();
		}
	}
}
