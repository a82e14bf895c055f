using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 of a text's UTF-8 bytes as 32 lowercase hex digits, for request signs.
/// </summary>
[System.Serializable]
public class Md5Sum
{
	public static string Encode(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}
