/*
 * Lays out the ship interior along the z axis: a head, a row of cabin groups placed end to end,
 * and a tail. Each group's placeholder children are swapped for cabin behaviors from CabinFactory.
 * Init builds the head, then calls ChangeShipBody, which adds groups up to the count in the
 * player's level config, fills the living slots and places the tail at the running position
 * curPosition_. Behaviors are kept in cabinContentMap_ by index, so RefreshCabin and
 * RefreshLivingCabin can swap them in place. The z positions of the Limit children in the head and
 * tail serve as the left and right limits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShipInsideController : MonoBehaviour {
    public GameObject preCabinGroup;
    public GameObject preShipHead;
    public GameObject preShipTail;
    public GameObject[] preLivingWalls;

    /// <summary>
    /// Placeholder child names are a LayerProp entry plus a slot number, such as Living0 or
    /// Business2; the array index is the cabin row type.
    /// </summary>
    private static readonly string[] LayerProp = {"Living", "Business", "Military"};
    /// <summary>
    /// Keys are cabin indices from GlobalConfig.GetCabinIndex for ordinary cabins and group indices
    /// for living cabins.
    /// </summary>
    private Dictionary<int,CabinBehavior> cabinContentMap_;
    private List<Transform> cabinGroups_;
    private Transform shipHead_;
    private Transform shipTail_;
    private float limitLeftX_;
    private float limitRightX_;
    private static string kBottomRightName = "LivingPillar";
    private static string kLimitName = "Limit";
    /// <summary>
    /// Placement cursor: each new group is put here, and the cursor's z then moves to that group's
    /// LivingPillar, where the next group or the tail goes.
    /// </summary>
    private Vector3 curPosition_;
    private GameObject tailWallObj_;

    public ShipInsideController(){
        cabinContentMap_ = new Dictionary<int, CabinBehavior>();
        cabinGroups_ = new List<Transform>();
    }

    public virtual void Init(){
        GameObject head = (GameObject)Instantiate(preShipHead);
        GameObject wall = HTUtility.BuildPrefab(preLivingWalls[0],head.transform);

        shipHead_ = head.transform;
        shipHead_.parent = transform;
        curPosition_ = shipHead_.position;
        ChangeShipBody();

        Transform limit = shipHead_.FindChild(kLimitName);
        // The left limit stores the world z coordinate of the head's Limit child.
        limitLeftX_ = limit.position.z;
    }

    protected virtual void BuildCabinGroup(){
        GameObject group_go = (GameObject)Instantiate(preCabinGroup);
        Transform group = group_go.transform;
        group.parent = transform;
        cabinGroups_.Add(group);
        group.position = curPosition_;
        Transform bottomRight = group.FindChild(kBottomRightName);
        curPosition_.z = bottomRight.position.z;
        
        BuildCabin(group,cabinGroups_.Count - 1);
    }

    public virtual void ChangeShipBody(){
        // add cabins
        ShipInfo ship = PlayerInfo.GetInstance().GetCurShip();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(((UserEntity)PlayerInfo.GetInstance()).GetLevel());
        int newGroupNum = pc.cabinGroupNum_;
        // Builds only the missing groups; for example, a config of 3 groups with 1 already built
        // adds 2, and a smaller config removes nothing.
        int buildNum = newGroupNum - cabinGroups_.Count ;
        for(int i=0; i < buildNum; i++){
            BuildCabinGroup();
        }
        BuildLivingCabin();
        // add tail
        GameObject tail_go;
        if(shipTail_ == null){
            tail_go = (GameObject)Instantiate(preShipTail);
            shipTail_ = tail_go.transform;
            shipTail_.parent = transform;
        }
        shipTail_.position = curPosition_;
        // The tail wall cycles through preLivingWalls by group count; for example, 5 groups with 3
        // walls picks index 1.
        tailWallObj_ = HTUtility.BuildPrefab(preLivingWalls[(newGroupNum-1)%preLivingWalls.Length],shipTail_);
        Transform limit = shipTail_.FindChild(kLimitName);
        limitRightX_ = limit.position.z;
    }

    public virtual CabinBehavior GetCabin(int index){
        // Returns null for an unknown index instead of throwing.
        return cabinContentMap_.ContainsKey(index) ? cabinContentMap_[index] : null;
    }

    public virtual CabinBehavior GetCabin(CabinInfo cabin){
        return GetCabin(cabin.GetIndex());
    }

    public virtual int GetCabinCount(){
        return cabinContentMap_.Count;
    }

    public virtual int GetCabinGroup(){
        return cabinGroups_.Count;
    }

    public virtual void RefreshCabin(CabinInfo newCabinInfo){
        CabinBehavior behavior = GetCabin(newCabinInfo);
        if(behavior == null){
            Debug.LogError("cabin info error");
            return;
        }
        CabinBehavior newBehavior = CabinFactory.GetInstance().GetCabinBehavior(newCabinInfo);
        GameObject replacedObject = behavior.gameObject;
        // The new behavior takes the old object's place in the hierarchy and in the map, under the
        // same index.
        HTUtility.UIReplace(replacedObject.transform,newBehavior.transform);
        cabinContentMap_[newCabinInfo.GetIndex()] = newBehavior;
    }

    public virtual void RefreshLivingCabin()
    {
        CabinInfo livingCabin = CabinManager.GetInstance().GetLivingCabin();
        // The living behavior refreshed is the one stored under the last group's index.
        int livingGroupIndex = cabinGroups_.Count - 1;
        Transform group = cabinGroups_[livingGroupIndex];
        CabinBehavior behavior = GetCabin(livingGroupIndex);
        if(behavior == null){
            Debug.LogError("null cabin behavior "+livingGroupIndex);
            return;
        }
        CabinBehavior newBehavior = CabinFactory.GetInstance().GetLivingCabinBehavior(livingCabin,livingGroupIndex);
        GameObject replacedObject = behavior.gameObject;
        HTUtility.UIReplace(replacedObject.transform,newBehavior.transform);
        cabinContentMap_[livingGroupIndex] = newBehavior;
        
        if(livingCabin.IsBuilding())
            tailWallObj_.SetActive(false);
        else
            tailWallObj_.SetActive(true);
    }

    // build living cabins
    protected virtual void BuildLivingCabin()
    {
        CabinInfo livingCabin = CabinManager.GetInstance().GetLivingCabin();
        // A missing living cabin is only logged; the factory is still called with null.
        if(livingCabin == null)
            Debug.LogError("no cabinInfo found");
        for(int groupIndex =0;groupIndex<cabinGroups_.Count;groupIndex++)
        {
            Transform cabinGroup = cabinGroups_[groupIndex];
            CabinBehavior cabinBehavior = null;
            cabinBehavior = CabinFactory.GetInstance().GetLivingCabinBehavior(livingCabin,groupIndex);
            Transform replacedObject = cabinGroup.FindChild(LayerProp[0] + 0);
            HTUtility.UIReplace(replacedObject,cabinBehavior.transform);

            //store it
            cabinContentMap_.Add(groupIndex,cabinBehavior);
        }
    }

    protected virtual void BuildCabin(Transform cabinGroup,int groupIndex){
        for(int type = 1;type<GlobalConfig.CABIN_ROW_COUNT;type++){
            for(int i=0;i<GlobalConfig.CABIN_PER_TYPE[type];i++){
                // Offsets continue across groups; for example, 4 cabins per type in group 1 give
                // offsets 4 to 7.
                int offset = i + groupIndex * GlobalConfig.CABIN_PER_TYPE[type];
                // build ordinary cabin behavior
                int index = GlobalConfig.GetCabinIndex(type,offset);
                CabinInfo cabin = PlayerInfo.GetInstance().GetCabinData(index);
                if(cabin == null)
                {
                    Debug.LogError("[error] no cabinInfo found "+ index);
                    // When data is missing, a closed cabin is set up for this index and added to
                    // the current ship, so every slot still gets a behavior.
                    cabin = new CabinInfo();
                    cabin.SetupData(index,PlayerInfo.GetInstance().GetCurShip());
                    PlayerInfo.GetInstance().GetCurShip().AddClosedCabin(cabin);
                }
                CabinBehavior cabinBehavior = CabinFactory.GetInstance().GetCabinBehavior(cabin);
                Transform replacedObject = cabinGroup.FindChild(LayerProp[type]+i+"");
                HTUtility.UIReplace(replacedObject,cabinBehavior.transform);
                cabinContentMap_.Add(index,cabinBehavior);
            }
        }
    }

    public virtual void SetCabinsVisible(bool isAtive){
        // Toggles the whole ship hierarchy, then lets each mapped cabin update its own objects.
        gameObject.SetActiveRecursively(isAtive);
        foreach(CabinBehavior cabin in cabinContentMap_.Values){
            cabin.UpdateObjectsVisible(isAtive);
        }
    }

    public virtual float GetLeftLimitX(){
        return limitLeftX_;
    }

    public virtual float GetRightLimitX(){
        return limitRightX_;
    }

    public virtual void Main(){}
}
