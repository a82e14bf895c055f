// Replacement for NGUI: UICamera (delivers touches to the touched object), UIButtonMessage (a button's
// message to a target) and UIButtonSound (a button's click sound; nothing is played here).
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Screen position of the last touch.
	/// </summary>
	public static Vector2 lastTouchPosition;

	/// <summary>
	/// For the start program, which does the player's input part: a tap on go as NGUI delivers it. The touch
	/// is put where go appears on the camera that draws its layer, then go gets OnPress(true), OnPress(false)
	/// and OnClick.
	/// </summary>
	public static void Tap(GameObject go)
	{
		Camera camera = NGUITools.FindCameraForLayer(go.layer);
		if (camera != null) {
			Vector3 point = camera.WorldToScreenPoint(go.transform.position);
			lastTouchPosition = new Vector2(point.x, point.y);
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// On its trigger, sends functionName to target (to its own object when target is null), with its object as
/// the argument when the receiving method takes one.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	/// <summary>
	/// Set by code only (not a prefab field), so a missing prefab leaves it null: the button's own object.
	/// </summary>
	[System.NonSerialized]
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	public virtual void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	public virtual void OnPress(bool isPressed)
	{
		if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	private void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		bool takesArgument = receiver.GetComponents<MonoBehaviour>().Any(script => script.GetType()
			.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
			.Any(m => m.Name == functionName && m.GetParameters().Length > 0));
		if (takesArgument) receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public float volume = 1;
	public float pitch = 1;
}
