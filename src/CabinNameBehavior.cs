/*
 * Colours and fills the name label, and the level label too when one is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinNameBehavior : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	
	public virtual void  SetName (string name, string level, Color clr)
	{
		nameLabel.color = clr;
		nameLabel.text = name;
		if (levelLabel != null) {
			levelLabel.color = clr;
			levelLabel.text = level;
		}
	}
	
	public virtual void  Main ()
	{
		
	}
}
