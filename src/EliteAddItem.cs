/*
 * Instantiates a prefab under a parent through HTUtility.BuildPrefab and returns its EliteAddItem
 * component.
 */
using UnityEngine;

[System.Serializable]
public class EliteAddItem : ListItemController
{
    public static EliteAddItem Create(GameObject preAddPlayerItem, Transform parent)
    {
        GameObject node = HTUtility.BuildPrefab(preAddPlayerItem, parent);
        return node.GetComponent<EliteAddItem>();
    }
}
