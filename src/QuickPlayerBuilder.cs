/*
 * Fixes a quick-login ID (prefix plus MAC address) and a temporary name (prefix plus a file-time
 * number) once, at construction.
 */
using UnityEngine;

[System.Serializable]
public class QuickPlayerBuilder 
{	
	string			id_;
	string			name_;
	
	const string	kLoginIDPrefix	= "quick_";
	const string	kNamePrefix		= "P00";
	
	public QuickPlayerBuilder()
	{
		id_						= kLoginIDPrefix + PlatformUtility.GetMacAddress();
		int time				= HTUtility.GetStandardFileTime();
		name_					= kNamePrefix + time;
	}
	
	public virtual string GetID()
	{
		return id_;
	}
	
	public virtual string GetTempName()
	{
		return name_;
	}
}
