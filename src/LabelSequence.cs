using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LabelSequence : MonoBehaviour {
	/// <summary>
	/// Sets the label texts.
	/// The elements will be sub-labels.
	/// </summary>
	public UILabel[] sequenceLabels_;
	
	/// <summary>
	/// Lays the labels out left to right from the first label's x, each one starting where the
	/// previous label's scaled width ends. One label is filled per text; there must be at least
	/// as many labels as texts.
	/// </summary>
	public virtual void RefreshContents(List<string> textList) {
		float pos = 0;
		float deltaX = sequenceLabels_[0].transform.localPosition.x;
		for (int i = 0; i < textList.Count; ++i) {
			UILabel label = sequenceLabels_[i];
            label.text = textList[i];
			label.transform.localPosition = 
				new Vector3(deltaX + pos, label.transform.localPosition.y, 
					label.transform.localPosition.z);
			pos += label.relativeSize.x * label.transform.localScale.x;
		}
	}
}
