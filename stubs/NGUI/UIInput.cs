// Replacement for NGUI: UIInput (a text field shown by its label) and UISlider (a bar filled to a value).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The label that shows the entered text.
	/// </summary>
	public UILabel label;

	/// <summary>
	/// The entered text: the label's.
	/// </summary>
	public string text
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}
}

public class UISlider : MonoBehaviour
{
	/// <summary>
	/// The bar, stretched along x to the value.
	/// </summary>
	public Transform foreground;

	/// <summary>
	/// The foreground's scale when full (zero: taken from it when first filled).
	/// </summary>
	public Vector2 fullSize;

	[SerializeField]
	private float rawValue = 1;

	/// <summary>
	/// The value, 0 to 1.
	/// </summary>
	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (foreground == null) return;
			Vector3 scale = foreground.localScale;
			if (fullSize.x == 0 && fullSize.y == 0) fullSize = new Vector2(scale.x, scale.y);
			foreground.localScale = new Vector3(fullSize.x * rawValue, fullSize.y, scale.z);
		}
	}
}
