/*
 * Integer login-kind codes returned by the SDK platforms' GetLoginType.
 */
using UnityEngine;

[System.Serializable()]
public class LoginType {

	public const int normal 		= 0;
	public const int third 			= 1;
	public const int quick 			= 2;
}
