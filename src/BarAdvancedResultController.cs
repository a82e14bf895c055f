/*
 * Shows the result of an advanced bar refresh as a panel of up to four reward slots. Create
 * instantiates the panel prefab from Resources, fetches this component from it and calls Init.
 * Init stores the reward, fills the fixed labels and then runs RefreshUI. RefreshUI walks the
 * slots in order and hands AddToken either a reward item or null, so each slot ends up either
 * filled or cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo;
using Boo.Lang.Runtime;
[System.Serializable]
	public class BarAdvancedResultController : UIRootComponent
	{
		[System.NonSerialized]
		private const string GUI_PATH = "GUI/Sailor/BarAdvancedResultPanel";
		
		[System.NonSerialized]
		private const int MAX_SIZE = 4;
		
		[System.NonSerialized]
		private const string NUM_FORMAT = "x{0}";
		
		[System.NonSerialized]
		private const string FIELD_ICON = "IconSprite";
		
		[System.NonSerialized]
		private const string FIELD_NAME = "NameLabel";
		
		[System.NonSerialized]
		private const string FIELD_NUM = "NumLabel";
		
		[System.NonSerialized]
		private const string FIELD_STAR_POINT = "StarPoint";
		
		public Transform titleLabelTrans;
		
		public Transform closeTrans;
		
		public Transform tipLabelTrans;
		
		public GameObject[] tokenObjs;
		
		private RewardInfo reward_;
		
		/// <summary>
		/// Sizes tokenObjs to MAX_SIZE. RefreshUI indexes slots 0 to 3 with no length check, so the
		/// array must hold four token objects.
		/// </summary>
		public BarAdvancedResultController()
		{
			tokenObjs = new GameObject[MAX_SIZE];
		}
		
		public static BarAdvancedResultController Create(RewardInfo reward)
		{
			GameObject go = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
			BarAdvancedResultController controller = (BarAdvancedResultController)((BarAdvancedResultController)go.GetComponent(typeof(BarAdvancedResultController)));
			controller.Init(reward);
			return controller;
		}
		
		public virtual void Init(RewardInfo reward)
		{
			// reward_ must be set before RefreshUI runs, because RefreshUI reads it directly.
			reward_ = reward;
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_bar_title"), titleLabelTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_bar_advanced_result_notify"), tipLabelTrans);
			RefreshUI();
		}
		
		public virtual void RefreshUI()
		{
			int i;
			
			// Example: with 2 items, slots 0 and 1 are filled and slots 2 and 3 are cleared. With
			// 6 items only the first four are shown.
			List<KnapsackItem> items = reward_.GetItems();
			for (i = 0; i < MAX_SIZE; i++)
			{
				if(i > items.Count - 1)
				{
					AddToken(tokenObjs[i], null);
				}
				else
				{
					AddToken(tokenObjs[i], items[i]);
				}
			}
		}
		
		/// <summary>
		/// Each token needs children named by the FIELD_ constants, and a missing StarPoint child
		/// throws on the .gameObject access. A filled slot gets the sailor icon, the item name, an
		/// "x{n}" count and a star prefab picked by the sailor's star value, parented under
		/// StarPoint.
		/// </summary>
		public virtual void AddToken(GameObject token, KnapsackItem item)
		{
			Transform iconSprite = token.transform.FindChild(FIELD_ICON);
			Transform nameLabel = token.transform.FindChild(FIELD_NAME);
			Transform numLabel = token.transform.FindChild(FIELD_NUM);
			GameObject starPoint = ((GameObject)token.transform.FindChild(FIELD_STAR_POINT).gameObject);
			
			if(!RuntimeServices.EqualityOperator(item, null))
			{
				SailorInfo sailor = item.GetSailor();
				
				// icon
				NGUIUtility.SetSprite(sailor.GetIconImage(), iconSprite);
				
				// name
				NGUIUtility.SetLabelText(item.GetName(), nameLabel);
				
				// num
				NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, item.GetNum()), numLabel);
				
				//sailor star
				GameObject obj = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(sailor.GetStar())))) as GameObject;
				NGUIUtility.SetParent(obj, starPoint);
			}
			else
			{	
				// An empty slot hides the icon and blanks both labels. Anything already under
				// StarPoint is left as it is.
				NGUITools.SetActive(iconSprite.gameObject, false);
				NGUIUtility.SetLabelText(string.Empty, nameLabel);
				NGUIUtility.SetLabelText(string.Empty, numLabel);
			}
		}
		
		public virtual void OnClose()
		{
			EndWithMask();
		}
	}
