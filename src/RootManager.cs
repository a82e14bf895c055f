/*
 * Base for managers: InitConfig runs the overridable Init, then logs the subclass name and the
 * seconds Init took.
 */
using System;
using UnityEngine;

public class RootManager
{
	public virtual void InitConfig()
	{	
		DateTime beforTime = System.DateTime.Now;  
		
		Init();
		
		System.DateTime currentTime = System.DateTime.Now;  
		// Duration keeps the span non-negative even if the clock stepped back between the two
		// reads.
		TimeSpan elapsed = new TimeSpan(currentTime.Ticks).Subtract(new TimeSpan(beforTime.Ticks)).Duration();  
		
		string ms = elapsed.TotalSeconds.ToString();
		
		Debug.Log(GetType().Name+" : " + ms);
	}

	public virtual void Init(){}
}
