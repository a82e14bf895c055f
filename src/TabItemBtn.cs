/*
 * Holds a tab button's id, its TabItemController and its label; no behavior.
 */
using UnityEngine;

[System.Serializable]
public class TabItemBtn : MonoBehaviour
{
    public int id_;
    public TabItemController tabItemController_;
    public UILabel tabLabel_;
}
