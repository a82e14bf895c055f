/*
 * Shows the current ship's crew as a list that grows as the drag panel scrolls, inside a tab. Rows
 * are filled from the ship's sailor list, plus one empty slot while the cabin has room; tapping
 * that slot starts a living-cabin recruit. The first activation builds up to limitItemCount1_ + 1
 * rows. While the tab is active, Update adds up to limitItemCount2_ + 1 more rows each time the
 * drag panel's offset check fires. ReloadSailors resyncs the row count and contents on resume or
 * when a row calls its refresh callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class SailorListController : TabItemController
{
	public UIGrid uiGrid;

	public int screenItemCount = 4;
	protected List<SailorListItemController> sailorItems_ = new List<SailorListItemController>();
	private SailorListItemController currentItem_;
	private SocketNetCommand loadCommand_;
	
	private SailorTabController sailorTabController_;

	static string GUI_PATH = "GUI/Sailor/SailorListPanel";

	private float listPosX_;

	public int itemWidth_ = 150;
	// The prefab's first page: five rows beyond the first.
	public int limitItemCount1_ = 5;
	public int limitItemCount2_;

	public static SailorListController Create( SailorTabController sailorTabController )
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		SailorListController item_controller;
		item_controller = (SailorListController)go.GetComponent(typeof(SailorListController));

		item_controller.Init(sailorTabController);
		return item_controller;
	}
	
	UnityEngine.Bounds bound_;
	UnityEngine.Vector2 max_;
	UnityEngine.Vector3 offset_;

	public virtual void Init(SailorTabController sailorTabController)
	{
		sailorTabController_ = sailorTabController;
		// isOpen makes only the first ActiveTab build the list; later activations keep the
		// existing rows.
		isOpen = false;

		NGUITools.SetActive(gameObject, false);
	}
	
	bool isOpen;
	bool isActive_;

	public override void ActiveTab()
	{
		NGUITools.SetActive(gameObject, true);	
		ResetShineAnchor();

		base.ActiveTab();
		if (!isOpen)
		{
			RefreshSailors();
			isOpen = true;
		}
	}

	public override void NextFrame()
	{
		base.NextFrame();
		listPosX_ = dragPanel.transform.localPosition.x;
		// Update starts growing the list only after NextFrame has run; Unactive stops it again.
		isActive_ = true;
	}

	public override void NextSecFrame()
	{
		DetectDragPanelMove();
	}

	public override void Unactive()
	{
		isActive_ = false;
	}
	
	public override void InActiveTab()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private void RefreshSailors()
	{
		foreach (SailorListItemController sailorItemController in sailorItems_)
			sailorItemController.End();
		sailorItems_.Clear();
		
		dragPanel.isSpringPositive = false;
		AddSailor(limitItemCount1_);
	}

	private void AddSailor(int limitItemCount)
	{
		IList<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		// The target row count is sailors + 1, the extra row being the empty recruit slot; rows
		// are also capped by cabin capacity.
		if (sailors.Count + 1 > sailorItems_.Count)
		{
			CabinInfo cabin = sailorTabController_.GetCabinInfo();
			int addSailorCount = 0;
			// The loop starts at the current row count, so only missing rows are made, and indexes
			// at or past capacity are skipped. Example with 8 sailors, capacity 10, no rows and a
			// limit of 5: rows 0 to 5 are made (six in total), then the loop breaks.
			for (int i = sailorItems_.Count; i < sailors.Count + 1;i ++)
			{
				if (i >= cabin.GetCapacity())
				{
					continue;
				}
				SailorListItemController sailorItemController = null;
				sailorItemController = SailorListItemController.Create( uiGrid.gameObject);
				sailorItemController.SetCallback(new HandleDataDelegate(OnSelectItem));
				sailorItemController.SetRefreshCallback(new VoidDelegate(ReloadSailors));
				if (i < sailors.Count)
				{
					sailorItemController.SetSailor(sailors[i]);
					sailorItemController.SetHasData();
				}
				else
				{
					sailorItemController.SetNoData();
				}
				sailorItems_.Add(sailorItemController);
				addSailorCount = addSailorCount + 1;
				if (addSailorCount > limitItemCount)
				{
					break;
				}
			}
			// isSpringPositive is set true once every sailor plus the slot exists, or once the
			// rows reach capacity, meaning there is nothing further to add.
			if (sailors.Count + 1 <= sailorItems_.Count)
				dragPanel.isSpringPositive = true;
			if (sailorItems_.Count >= cabin.GetCapacity())
				dragPanel.isSpringPositive = true;
			
			uiGrid.Reposition();
		}

	}

	public virtual void Update()
	{
		if (isActive_)
		{
			bound_ = dragPanel.bounds;
			max_ = (UnityEngine.Vector2)bound_.max;
			// The bounds' max x is pulled in by one item width, and a positive x offset from the
			// panel's constraint calculation triggers adding rows.
			max_.x = max_.x - itemWidth_;
			offset_ = dragPanel.panel.CalculateConstrainOffset(bound_.min, max_);
			if (offset_.x > 0)
				AddSailor(limitItemCount2_);
		}
	}

	public override void OnResume()
	{
		base.OnResume();
		ReloadSailors();
	}

	public virtual void OnSelectItem(SailorListItemController item)
	{
		currentItem_ = item;

		if (currentItem_.IsNoData())
		{
			SessionManager.GetInstance().SetLivingCabinRecruit(true);
			SessionManager.GetInstance().SetLivingCabinId(0);
			BarOrPrisonController.Create();
		}
    }

	private void ReloadSailors()
	{
		CabinInfo cabin = sailorTabController_.GetCabinInfo();
		IList<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		SailorListItemController sailorListItemController = null;

		sailorTabController_.RefreshCapacity();

		if (sailors.Count + 1 > sailorItems_.Count)
		{
			// Rows to add equal sailors + 1 minus current rows, one fewer when the cabin is
			// exactly full so no empty slot appears. For example, capacity 6 with 6 sailors and 5
			// rows gives 2 - 1 = 1 row.
			int addCount = sailors.Count + 1 - sailorItems_.Count;
			if (sailors.Count == cabin.GetCapacity())
				addCount--;

			for (int i = 0; i < addCount; i++)
			{
				sailorListItemController = SailorListItemController.Create(uiGrid.gameObject);
				sailorListItemController.SetCallback(new HandleDataDelegate(OnSelectItem));
				sailorListItemController.SetRefreshCallback(new VoidDelegate(ReloadSailors));
				sailorItems_.Add(sailorListItemController);
			}
		}
		else if (sailors.Count + 1 < sailorItems_.Count)
		{
			// Only one surplus row, the last one, is removed per call.
			SailorListItemController sailorItem = sailorItems_[sailorItems_.Count - 1];
			sailorItems_.Remove(sailorItem);
			UnityEngine.Object.DestroyObject(sailorItem.gameObject);
		}

		for (int i = 0; i < sailorItems_.Count; i++)
		{
			sailorListItemController = sailorItems_[i];
			if (i < sailors.Count)
			{
				sailorListItemController.SetSailor(sailors[i]);
				sailorListItemController.SetHasData();
			}
			else
			{
				// Rows past the sailor count become empty slots, with their select callback set
				// again.
				sailorListItemController.SetCallback(new HandleDataDelegate(OnSelectItem));
				sailorListItemController.SetNoData();
			}
		}
		uiGrid.Reposition();
	}
}
