/*
 * Puts a localized no-data notice under a given parent. Create instantiates the panel, parents it,
 * pulls it forward to z -1 and sets the text; End removes it.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class NoDataController : UnityEngine.MonoBehaviour 
{
	[System.NonSerialized]
	private  const string GUI_PATH="GUI/NoDataPanel";

	public  UILabel noDataLabel;
	
	public static  NoDataController Create(GameObject parent)
	{
		GameObject go=((GameObject)Object.Instantiate(Resources.Load(GUI_PATH)));
		NGUIUtility.SetParent(go,parent);
		go.transform.localPosition=new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,-1);
		NoDataController c=((NoDataController)go.GetComponent(typeof(NoDataController)));
		c.Init();
		return c;
	}
	
	public virtual  void  Init()
	{
		noDataLabel.text=LanguageManager.GetInstance().GetText("dialog_no_data_info");
	}
	
	public virtual  void  End()
	{
		// Detaching first takes it off the parent at once, since Destroy only takes effect at the
		// end of the frame.
		transform.parent=null;
		Destroy(gameObject);
	}
}
