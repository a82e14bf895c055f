/*
 * One row of the trade message list. Create instantiates the prefab under the parent, sets local z
 * to -1 and calls Init. Init fills the two labels from the StoreTradeInfo, then refreshes the
 * widget sequence.
 */
using System;

	public class StoreTradeListItemController : ListItemController
	{
		#region
		
		private const string GUI_PATH = "GUI/Store/StoreTradeListItem";
	
		#endregion
		
		
		
		public UnityEngine.Transform nameTrans;
		
		public UnityEngine.Transform valueTrans;
		
		public WidgetsSequence widgetsSequence;
		
		private StoreTradeInfo item_;
		
		public static StoreTradeListItemController Create (StoreTradeInfo item, UnityEngine.GameObject parent)
		{
			UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load (GUI_PATH));
			
			NGUIUtility.SetParent(go, parent);
			
			UnityEngine.Vector3 position = go.transform.localPosition;
			position.z = -1;
			go.transform.localPosition = position;
			
			StoreTradeListItemController controller = (StoreTradeListItemController)go.GetComponent (typeof (StoreTradeListItemController));
			controller.Init (item);
			
			return controller;
		}

		public virtual void Init (StoreTradeInfo item)
		{
			item_ = item;
			
			// The localized template gets the message name as its first argument and an empty
			// string as its second; the item name goes to the separate value label.
			NGUIUtility.SetLabelText( string.Format(LanguageManager.GetInstance().GetText("dialog_store_buy_thing_notify"), item_.GetName() ,string.Empty) , nameTrans);
			
			NGUIUtility.SetLabelText( item_.GetItemName(), valueTrans);
			
			widgetsSequence.Refresh();
		}
		
		public virtual  StoreTradeInfo GetItem ()
		{
			return item_;
		}
	}
