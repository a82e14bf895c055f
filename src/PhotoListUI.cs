/*
 * Lets the player pick one of eight portraits. Init clones sample1 into a grid whose spacing comes
 * from three samples, names each clone after its id, and marks the photo matching the creator's
 * current id with a selection background. Clicks move that background. OnConfirm reads the id back
 * from the selected clone's name, hands it to the GameCreateUI and closes.
 */
using UnityEngine;
using UnityScript.Lang;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class PhotoListUI : UIMaskComponent 
{
	[System.NonSerialized]
	private  const string SPRITE_SELECT_NORMAL="photo_bg_normal";

	[System.NonSerialized]
	private  const string SPRITE_SELECT_SELECTED="photo_bg_selected";

	[System.NonSerialized]
	private  const string kPrefixPhotoName="photo";

	[System.NonSerialized]
	private  const string kListPath="GUI/Init/photoList";

	[System.NonSerialized]
	private  const string kSpliteKey=".";

	public  Transform titleTrans;

	public  Transform selectButtonTrans;

	private  string photoSelected_;

	public  GameObject preConSelectObj_;

	public  GameObject sample1;

	public  GameObject sample2;

	public  GameObject sample3;

	private  float columnDist_;

	private  float rowDist_;

	private  Transform selectPhoto_;

	private  GameObject selectBack_;

	private  GameCreateUI gameCreateUI_;
	
	public static  PhotoListUI Create(GameCreateUI gameCreateUI)
	{
		GameObject go=((GameObject)Object.Instantiate(Resources.Load(kListPath)));
		PhotoListUI c=((PhotoListUI)go.GetComponent(typeof(PhotoListUI)));
		c.Init(gameCreateUI);
		return c;
	}
	
	public virtual  void  Init(GameCreateUI gameCreateUI)
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_select_photo_title"),titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_select_photo"),selectButtonTrans);
		gameCreateUI_=gameCreateUI;
		// sample2 sits one column right of sample1 and sample3 one row below, so their offsets
		// give the grid spacing.
		columnDist_=sample2.transform.localPosition.x-sample1.transform.localPosition.x;
		rowDist_=sample3.transform.localPosition.y-sample1.transform.localPosition.y;
		float posColOffset=0,posRowOffset=0;
		for(int i=1;i<=8;++i)
		{
			GameObject go=((GameObject)Object.Instantiate(sample1));
			Transform trans=go.transform;
			Transform spriteTrans=trans.FindChild(kPrefixPhotoName);
			trans.parent=this.transform;
			// Names take the form photo.<id>, which OnConfirm and the initial lookup both rely on.
			trans.name=kPrefixPhotoName+kSpliteKey+i;
			trans.localScale=sample1.transform.localScale;
			Vector3 pos=trans.localPosition;
			pos.x=sample1.transform.localPosition.x+posColOffset;
			pos.y=sample1.transform.localPosition.y+posRowOffset;
			pos.z=-3;
			trans.localPosition=pos;
			posColOffset+=columnDist_;
			// Four photos per row: after photo 4 the column resets and the row moves down, so
			// photo 5 starts the second row at sample1's x.
			if(i%4==0)
			{
				posColOffset=0;
				posRowOffset+=rowDist_;
			}
			NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(i),spriteTrans);
		}
		// The samples are hidden only after cloning, so the clones keep sample1's active state.
		sample1.SetActive(false);
		sample2.SetActive(false);
		sample3.SetActive(false);
		selectPhoto_=transform.FindChild(kPrefixPhotoName+kSpliteKey+gameCreateUI_.GetPhotoId());
		selectBack_=HTUtility.BuildPrefab(preConSelectObj_,selectPhoto_);
	}
	
	public override  void  Start()
	{
		base.Start();
	}
	
	public virtual  void  OnSelectPhoto(GameObject clickObject)
	{
		// Clicking the current photo keeps its background instead of rebuilding it.
		if(clickObject.transform==selectPhoto_)	return;
		Destroy(selectBack_);
		selectPhoto_=clickObject.transform;
		selectBack_=HTUtility.BuildPrefab(preConSelectObj_,selectPhoto_);
	}
	
	public virtual  void  OnConfirm(GameObject clickObject)
	{
		string str=selectPhoto_.name;
		// Parses the text after the last dot: photo.6 gives 6.
		int selectId=((int)UnityBuiltins.parseInt(str.Substring(str.LastIndexOf(kSpliteKey)+1)));
		gameCreateUI_.SetPhotoID(selectId);
		End();
	}
	
	public override  void  End()
	{
		UIManager.GetInstance().HideMaskLayer();
		base.End();
	}
}
