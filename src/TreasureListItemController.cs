/*
 * One row of the treasure list. It is built from a Resources prefab under the given parent and
 * shows the item's icon and its name with its count. It keeps the item so that the panel's OnFight
 * can read its ID and count.
 */
using System;
using UnityEngine;

[Serializable]
public class TreasureListItemController : ListItemController {
    
    [NonSerialized]
    const string GUI_PATH = "GUI/Transcript/Treasure/TreasureListItem";
    [NonSerialized]
    const string NAME_FORMATE = "{0} [34e23c]x{1}[-]";
    
    public Transform iconTrans;
    public Transform nameTrans;

    KnapsackItem item_;
    
    public static TreasureListItemController Create( KnapsackItem item, GameObject parent ) {
        GameObject go = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load(GUI_PATH) ) as GameObject;
        NGUIUtility.SetParent( go, parent );
        TreasureListItemController controller = (TreasureListItemController)go.GetComponent(typeof(TreasureListItemController));
        // Keeps the prefab's x and y and sets z to -1.
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -1);
        controller.Init( item );

        return controller;
    }

    public virtual void Init(KnapsackItem item) {
        item_ = item;
        NGUIUtility.SetSprite( item_.GetIcon(), iconTrans, true );
        // NAME_FORMATE puts the name in {0} and the count in {1}. The count is read once here, so
        // it changes only when the row is rebuilt.
        NGUIUtility.SetLabelText( String.Format( NAME_FORMATE,item_.GetName(), item_.GetNum() ), nameTrans );
    }

    public virtual KnapsackItem GetItem() {
        return item_;
    }
    
    
}
