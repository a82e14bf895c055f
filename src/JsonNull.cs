/// <summary>
/// The JSON null value, shared by every lookup that finds nothing. Adds to it are ignored.
/// </summary>
public class JsonNull : JsonValue
{
	private static JsonNull instance_;

	private JsonNull() : base(Kind.Null, null)
	{
	}

	public static JsonNull GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new JsonNull();
		}
		return instance_;
	}
}
