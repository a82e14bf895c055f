using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LabelSequence : MonoBehaviour {
	/// <summary>
	/// Sets the label texts.
	/// The elements will be sub-labels.
	/// </summary>
	// The prefab's two labels: a caption and its value.
	public UILabel[] sequenceLabels_ = new UILabel[2];
	
	/// <summary>
	/// Lays the labels out left to right from the first label's x, each one starting where the
	/// previous label's scaled width ends. textList needs at least as many entries as there are
	/// labels.
	/// </summary>
	public virtual void RefreshContents(List<string> textList) {
		float pos = 0;
		float deltaX = sequenceLabels_[0].transform.localPosition.x;
		for (int i = 0; i < sequenceLabels_.Length; ++i) {
			UILabel label = sequenceLabels_[i];
            label.text = textList[i];
			label.transform.localPosition = 
				new Vector3(deltaX + pos, label.transform.localPosition.y, 
					label.transform.localPosition.z);
			pos += label.relativeSize.x * label.transform.localScale.x;
		}
	}
}
