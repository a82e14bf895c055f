/*
 * Lays out widgets left to right from the first one's x position; y and z are not changed.
 */
using UnityEngine;


[System.Serializable]
public class WidgetsSequence  {
	
	public UIWidget[] labels;
	
	public virtual void Refresh()
	{
		if(labels== null|| labels.Length<=0)
			return;
		
		float totalW = 0;
		var rootX = labels[0].transform.localPosition.x;
		for(var i=0;i<labels.Length;++i)
		{
			var curLabel = labels[i];
			var pos = curLabel.transform.localPosition;
			pos.x = rootX+totalW;
			curLabel.transform.localPosition = pos;
			// Width counts the local scale. For example, widths 30 and 50 at scale 1 place three
			// labels at rootX, rootX+30 and rootX+80.
			totalW+= curLabel.relativeSize.x*curLabel.transform.localScale.x;
			
		}
		
		
	}
}
