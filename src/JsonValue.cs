using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// One JSON value: an object (keys keep the order they were added in), an array, a string, a
/// number, a boolean, or null (JsonNull). new JsonValue() is an empty object.
/// </summary>
public class JsonValue
{
	protected enum Kind
	{
		Null,
		Object,
		Array,
		String,
		Number,
		Boolean
	}

	private Kind kind_;
	/// <summary>
	/// The text of a string, number or boolean. Numbers keep their text, so long ids survive.
	/// </summary>
	private string text_;
	/// <summary>
	/// Array items, or object values in key order.
	/// </summary>
	private List<JsonValue> items_;
	private List<string> keys_;
	private Dictionary<string, int> index_;

	public JsonValue() : this(Kind.Object, null)
	{
	}

	protected JsonValue(Kind kind, string text)
	{
		kind_ = kind;
		text_ = text;
		if (kind == Kind.Object || kind == Kind.Array)
		{
			items_ = new List<JsonValue>();
		}
		if (kind == Kind.Object)
		{
			keys_ = new List<string>();
			index_ = new Dictionary<string, int>();
		}
	}

	public static JsonValue Array()
	{
		return new JsonValue(Kind.Array, null);
	}

	public static JsonValue Object()
	{
		return new JsonValue();
	}

	/// <summary>
	/// A string value; a null string gives JsonNull.
	/// </summary>
	internal static JsonValue FromString(string value)
	{
		return value == null ? JsonNull.GetInstance() : new JsonValue(Kind.String, value);
	}

	/// <summary>
	/// A number value from its JSON text, e.g. "12" or "0.5".
	/// </summary>
	internal static JsonValue FromNumberText(string text)
	{
		return new JsonValue(Kind.Number, text);
	}

	internal static JsonValue FromBoolean(bool value)
	{
		return new JsonValue(Kind.Boolean, value ? "true" : "false");
	}

	public virtual bool IsNull()
	{
		return kind_ == Kind.Null;
	}

	public virtual bool IsArray()
	{
		return kind_ == Kind.Array;
	}

	public virtual bool IsObject()
	{
		return kind_ == Kind.Object;
	}

	/// <summary>
	/// The member under key; JsonNull when this is no object or lacks the key.
	/// </summary>
	public virtual JsonValue Get(string key)
	{
		int i;
		if (kind_ != Kind.Object || key == null || !index_.TryGetValue(key, out i))
		{
			return JsonNull.GetInstance();
		}
		return items_[i];
	}

	/// <summary>
	/// The array item (or object value, in key order) at index; JsonNull when out of range.
	/// </summary>
	public virtual JsonValue Get(int index)
	{
		if (items_ == null || index < 0 || index >= items_.Count)
		{
			return JsonNull.GetInstance();
		}
		return items_[index];
	}

	public virtual string[] GetKeys()
	{
		return keys_ == null ? new string[0] : keys_.ToArray();
	}

	/// <summary>
	/// 0 on null, the text length on a string or number, the count on an array or object.
	/// </summary>
	public virtual int GetLength()
	{
		if (items_ != null)
		{
			return items_.Count;
		}
		return text_ == null ? 0 : text_.Length;
	}

	/// <summary>
	/// Strings and numbers give their text, booleans "true"/"false", arrays and objects their JSON
	/// text; null gives null.
	/// </summary>
	public virtual string GetString()
	{
		if (kind_ == Kind.Object || kind_ == Kind.Array)
		{
			return ToString();
		}
		return text_;
	}

	public virtual int GetInt()
	{
		int value;
		if (text_ != null && int.TryParse(text_, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return (int)GetDouble();
	}

	public virtual long GetLong()
	{
		long value;
		if (text_ != null && long.TryParse(text_, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return (long)GetDouble();
	}

	public virtual float GetFloat()
	{
		return (float)GetDouble();
	}

	/// <summary>
	/// Numbers and number text parse; true gives 1; anything else 0.
	/// </summary>
	public virtual double GetDouble()
	{
		if (kind_ == Kind.Boolean)
		{
			return text_ == "true" ? 1 : 0;
		}
		double value;
		if (text_ != null && double.TryParse(text_, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return 0;
	}

	/// <summary>
	/// true, "true" and non-zero numbers give true.
	/// </summary>
	public virtual bool GetBoolean()
	{
		if (text_ == null)
		{
			return false;
		}
		if (string.Equals(text_, "true", StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		return GetDouble() != 0;
	}

	/// <summary>
	/// Sets key on an object; an existing key keeps its place and takes the new value.
	/// </summary>
	public virtual void Add(string key, JsonValue value)
	{
		if (kind_ != Kind.Object || key == null)
		{
			return;
		}
		if (value == null)
		{
			value = JsonNull.GetInstance();
		}
		int i;
		if (index_.TryGetValue(key, out i))
		{
			items_[i] = value;
			return;
		}
		index_[key] = items_.Count;
		keys_.Add(key);
		items_.Add(value);
	}

	public virtual void Add(string key, string value)
	{
		Add(key, FromString(value));
	}

	public virtual void Add(string key, int value)
	{
		Add(key, FromNumberText(value.ToString(CultureInfo.InvariantCulture)));
	}

	public virtual void Add(string key, long value)
	{
		Add(key, FromNumberText(value.ToString(CultureInfo.InvariantCulture)));
	}

	public virtual void Add(string key, float value)
	{
		Add(key, FromNumberText(value.ToString("R", CultureInfo.InvariantCulture)));
	}

	public virtual void Add(string key, bool value)
	{
		Add(key, FromBoolean(value));
	}

	/// <summary>
	/// Appends an item to an array.
	/// </summary>
	public virtual void Add(JsonValue value)
	{
		if (kind_ != Kind.Array)
		{
			return;
		}
		items_.Add(value == null ? JsonNull.GetInstance() : value);
	}

	public virtual void Add(string value)
	{
		Add(FromString(value));
	}

	public virtual void Add(int value)
	{
		Add(FromNumberText(value.ToString(CultureInfo.InvariantCulture)));
	}

	public virtual void Add(long value)
	{
		Add(FromNumberText(value.ToString(CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// Compact JSON; text outside ASCII is written as it is, not \u-escaped.
	/// </summary>
	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		Write(builder);
		return builder.ToString();
	}

	private void Write(StringBuilder builder)
	{
		switch (kind_)
		{
			case Kind.Null:
				builder.Append("null");
				break;
			case Kind.String:
				WriteString(builder, text_);
				break;
			case Kind.Number:
			case Kind.Boolean:
				builder.Append(text_);
				break;
			case Kind.Array:
				builder.Append('[');
				for (int i = 0; i < items_.Count; i++)
				{
					if (i > 0)
					{
						builder.Append(',');
					}
					items_[i].Write(builder);
				}
				builder.Append(']');
				break;
			case Kind.Object:
				builder.Append('{');
				for (int i = 0; i < items_.Count; i++)
				{
					if (i > 0)
					{
						builder.Append(',');
					}
					WriteString(builder, keys_[i]);
					builder.Append(':');
					items_[i].Write(builder);
				}
				builder.Append('}');
				break;
		}
	}

	private static void WriteString(StringBuilder builder, string text)
	{
		builder.Append('"');
		foreach (char c in text)
		{
			switch (c)
			{
				case '"': builder.Append("\\\""); break;
				case '\\': builder.Append("\\\\"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				default:
					if (c < ' ')
					{
						builder.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						builder.Append(c);
					}
					break;
			}
		}
		builder.Append('"');
	}
}
