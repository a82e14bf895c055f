/*
 * Places a text tip under a parent object and keeps it facing along the main camera's view. The
 * Create overloads differ only in the prefab source: the default GUI/Tip resource, another
 * resource path, or a given object. Each one instantiates the prefab, and Init then parents,
 * scales, positions and labels it.
 */
using UnityEngine;

[System.Serializable]
public class TipController : MonoBehaviour {
	
	private static string kDefaultTipPath = "GUI/Tip";
	private GameObject parent_;
	public static GameObject Create(GameObject parent, Vector3 position, string text, float fontSize)
	{
		return Create(kDefaultTipPath, parent, position, text, fontSize);
	}
	
	public static GameObject Create(string tipPath, GameObject parent, Vector3 position, string text, float fontSize)
	{
		GameObject tipObj_ = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(tipPath, (typeof(GameObject))));
		TipController controller = (TipController)tipObj_.GetComponent<TipController>();
		controller.Init(parent, position, text, fontSize);
		return tipObj_;
	}
	
	public static GameObject Create(GameObject preTipObj, GameObject parent, Vector3 position, string text, float fontSize)
	{
		GameObject tipObj_ = (GameObject)GameObject.Instantiate(preTipObj);
		TipController controller = (TipController)tipObj_.GetComponent<TipController>();
		controller.Init(parent, position, text, fontSize);
		return tipObj_;
	}
	
	private void Init(GameObject parent, Vector3 position, string text, float fontSize)
	{
		// A size of 0 keeps the prefab's x scale; the size sets x and y, while z stays 1.
		if(fontSize == 0)
			fontSize = transform.localScale.x;
		transform.parent = parent.transform;
		transform.localScale = new Vector3(fontSize, fontSize, (float)1.0f);
		transform.localPosition = position;
		NGUIUtility.SetLabelText(text, transform);
		parent_ = parent;
	}

	public virtual void Start() {
		
	}
		
	public virtual System.Object Update()
	{
		if(Camera.main == null) return null;
		// Copying the camera's forward each frame turns the tip with the view; without a main
		// camera nothing changes.
		Vector3 cameraForward = Camera.main.transform.forward;
		transform.forward = cameraForward;
        return null;
	}
	
	public virtual void Complete()
	{
		GameObject.Destroy(gameObject);
	}

    public virtual void Main()
    {
    }
}
