using System.Net.NetworkInformation;

/// <summary>
/// Device facts for requests and quick login: the device's MAC address and fresh operation ids.
/// </summary>
[System.Serializable]
public class PlatformUtility
{
	/// <summary>
	/// Hex digits of the first network card that has an address, skipping loopback; empty when
	/// there is none.
	/// </summary>
	public static string GetMacAddress()
	{
		foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
		{
			if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				continue;
			string mac = nic.GetPhysicalAddress().ToString();
			if (mac.Length > 0)
				return mac;
		}
		return string.Empty;
	}

	public static string GenerateGUID()
	{
		return System.Guid.NewGuid().ToString("N");
	}
}
