/*
 * Holds fixed build settings as constants: platform and version identifiers, a development switch,
 * network endpoints and timeout, a switch for using the local endpoint, and the crypt strings.
 */
using System;
using UnityEngine;

[Serializable]
public class SystemConstant
{
	[NonSerialized]
	public static readonly PlatformGroupType PLATFORM = PlatformGroupType.ND;
	/// <summary>
	/// SystemStartup compares against the literal 27 and sends the literal "1.5", which equal
	/// GAME_VERSION and VERSION.
	/// </summary>
	[NonSerialized]
	public const int GAME_VERSION = 27;
	[NonSerialized]
	public const string VERSION = "1.5";
	[NonSerialized]
	public const int VERSION_CODE = 15;
	[NonSerialized]
	public const bool DEVELOP_MODE = false;
	[NonSerialized]
	public const string SLB_HOST = "203.0.113.10";
	[NonSerialized]
	public const int SLB_PORT = 2234;
	[NonSerialized]
	public const int LIMIT_TIMEOUT = 10;
	[NonSerialized]
	public const bool IS_USE_LOCAL = false;
	[NonSerialized]
	public const string LOCAL_HOST = "203.0.113.20";
	[NonSerialized]
	public const int LOCAL_PORT = 1234;
	[NonSerialized]
	public const string CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";
	[NonSerialized]
	public const string CRYPT_IV = "CRYPT_IV_PLACEHOLDER";
	public SystemConstant()
	{
	}
}
