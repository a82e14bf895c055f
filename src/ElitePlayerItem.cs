/*
 * A lineup card on the elite-story panel, showing an enemy or a player unit in one slot. Create
 * builds it from the prefab, and Init caches the slot index, the ability info and the owning
 * controller. Only player cards react to input. Dragging spawns a floating drag copy that tracks
 * the touch. On release, a raycast over the gui layer looks for another player card under the
 * touch and asks the controller to swap the two members; the controller then rebuilds every slot,
 * which destroys this card together with its drag copy.
 */
using System;
using UnityEngine;

[Serializable]
public class ElitePlayerItem : ListItemController {
	public Transform iconTrans;
	public Transform nameTrans;
	public GameObject starPoint;
	public UILabel levelTxt;

	public GameObject preDragObject;

	public static ElitePlayerItem Create(GameObject prePlayerItem, EliteStoryController eliteStoryController, Transform parent, int index, AbilityInfo abilityInfo) {
    	GameObject obj = HTUtility.BuildPrefab(prePlayerItem, parent);
    	ElitePlayerItem playerItem = obj.GetComponent<ElitePlayerItem>();
        playerItem.Init(eliteStoryController, index, abilityInfo);

        return playerItem;
    }

	private GameObject starObject_;
	private int index_;
	private AbilityInfo abilityInfo_;

	private EliteStoryController eliteStoryController_;
    public virtual void Init(EliteStoryController eliteStoryController, int index, AbilityInfo abilityInfo) {
    	index_ = index;
    	abilityInfo_ = abilityInfo;
    	eliteStoryController_ = eliteStoryController;

    	bool isEliteStoryEnemy = abilityInfo_.GetInfoType() == AbilityInfoType.storyEnemy;
		
		NameIconHelper nameIconHelper = new NameIconHelper();
		nameIconHelper.SetName(abilityInfo_.GetName(), abilityInfo_.GetStar(), nameTrans, isEliteStoryEnemy);
		nameIconHelper.SetIcon(abilityInfo_.GetIcon(), iconTrans, isEliteStoryEnemy);

		levelTxt.text = abilityInfo_.GetLevel().ToString();

    	// 如果是敌方角色 则显示星星
		if (abilityInfo_.GetInfoType() == AbilityInfoType.storyEnemy) {
			this.AddStar(abilityInfo_.GetStar());	
		}
    }

    public virtual int GetIndex() {
    	return index_;
    }

    /// <summary>
    /// Runs on both press and release, but only the release of a player card does anything. The
    /// drag copy is never destroyed here: it is a child of this card and goes away when
    /// RefreshSelectPlayers rebuilds the slots.
    /// </summary>
    public virtual void OnPress(bool isDown) {
    	// 如果不是角色 则更换无效
    	if (abilityInfo_.GetInfoType() != AbilityInfoType.player) {
    		return;
    	}

    	// 如果按键按下 则不任何处理
    	if (isDown) {
    		return;
    	}

    	Debug.Log("isDown now " + isDown);
    	Camera cam = UIManager.GetInstance().camera2D_; 
    	Ray ray = cam.ScreenPointToRay(UICamera.lastTouchPosition);
    	// RaycastAll returns every gui-layer collider at the release point, so the card under the
    	// finger is still found when this card or the drag copy lies in front of it.
    	RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, 1 << LayerMask.NameToLayer("gui")); 
    	for (int i = 0; i < hits.Length; i++) {
    		RaycastHit hit = hits[i];

    		// Skips this card and any hit that carries no ElitePlayerItem.
    		if (hit.collider.gameObject == gameObject || hit.collider.gameObject.GetComponent<ElitePlayerItem>() == null) {
    			continue;
    		}

    		// 如果该角色 只能是角色
    		ElitePlayerItem playerItem = hit.collider.gameObject.GetComponent<ElitePlayerItem>();
    		AbilityInfo playerItemAbilityInfo = playerItem.GetAbilityInfo();
    		if (playerItemAbilityInfo.GetInfoType() != AbilityInfoType.player) {
    			continue;
    		}

    		// The swap happens only when the target member is in the selected lineup, and the loop
    		// stops at the first such card. For example, dropping the card in slot 0 onto the card
    		// in slot 2 makes ExchangeMember put the two infos in each other's slots.
    		if (playerItem != this) {
    			if (eliteStoryController_.Exist((PlayerAbilityInfo)playerItemAbilityInfo)) {
    				eliteStoryController_.ExchangeMember((PlayerAbilityInfo)abilityInfo_, (PlayerAbilityInfo)playerItemAbilityInfo);
    				break;
    			}
    		}
    	}

        // Rebuilds only after an actual drag, so a plain tap leaves the slots untouched.
        if (dragObject_ != null) {
    	   eliteStoryController_.RefreshSelectPlayers();
        }
    	dragObject_ = null;
    }

    private GameObject dragObject_;
    /// <summary>
    /// Creates one drag copy per gesture, parented to this card, and moves it to the touch point on
    /// every drag event. dragObject_ is reset on release, so the next drag makes a new copy.
    /// </summary>
    public virtual void OnDrag(Vector2 delta) {
    	// 如果不是角色 则更换无效
    	if (abilityInfo_.GetInfoType() != AbilityInfoType.player) {
    		return;
    	}

    	// 如果drag object不存在
    	if (dragObject_ == null) {
    		dragObject_ = EliteDragPlayerItem.Create(preDragObject, transform, abilityInfo_).gameObject;
    	}

    	Camera cam = UIManager.GetInstance().camera2D_; 
		Vector3 pos = cam.ScreenToWorldPoint(UICamera.lastTouchPosition);
		dragObject_.transform.position = pos;
		Vector3 localPos = dragObject_.transform.localPosition;
		// ScreenToWorldPoint takes its depth from the touch position, so local z is forced to -10
		// afterwards to keep the copy at a fixed depth relative to this card.
		localPos.z = -10;
		dragObject_.transform.localPosition = localPos;
    }

    public virtual AbilityInfo GetAbilityInfo() {
    	return abilityInfo_;
    }
   
    /// <summary>
    /// Replaces any existing star object. The old one is detached before Destroy because Destroy
    /// only takes effect at the end of the frame. A star prefab chosen by the star count is then
    /// loaded and parented to starPoint.
    /// </summary>
    private void AddStar(int star) {
		// 如果star 已然存在
		if (starObject_ != null) {
			starObject_.transform.parent = null;
			UnityEngine.Object.Destroy(starObject_);
		}
		
		// 加载星星
		starObject_ = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(star))));
		NGUIUtility.SetParent(starObject_, starPoint);
    }
}
