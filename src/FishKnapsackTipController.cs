/*
 * Knapsack reward tip for fishing, loaded as a prefab from Resources. Create instantiates it and
 * runs Init, which sets the localized reward label before passing the tip and callback to the base
 * controller. HandleLayout keeps the prefab layout when the inherited isLarge_ flag is set.
 * Otherwise it moves the goods and the label to the mini y positions and sets the background's y
 * scale.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FishKnapsackTipController : KnapsackTipController
{
    [System.NonSerialized]
    private const string GUI_PATH = "Fish/FishKnapsackTipPanel";
    public UILabel fishRewardLabel;
    public Transform goodsTrans;
    public float miniGoodsY;
    public float miniLabelY;
    public float miniBgSizeY;
    

    static public FishKnapsackTipController Create(WeakTip weakTip, ICallable callback)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        FishKnapsackTipController controller = (FishKnapsackTipController)obj.GetComponent(typeof(FishKnapsackTipController));
        controller.Init(weakTip, callback);
        return controller;
    }

    override public void Init(WeakTip weakTip, ICallable callback)
    {
        fishRewardLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_get_treasure_tip");
        base.Init(weakTip, callback);
    }
    override protected void HandleLayout()
    {
        if (isLarge_)
            return;
        float goodsY = miniGoodsY;
        Vector3 goodPos = goodsTrans.localPosition;
        goodPos.y = goodsY;
        goodsTrans.localPosition = goodPos;

        float labelY = miniLabelY;
        Vector3 labelPos = fishRewardLabel.transform.localPosition;
        labelPos.y = labelY;
        fishRewardLabel.transform.localPosition = labelPos;

        float bgY = miniBgSizeY;
        Vector3 scale = backgroundTrans.transform.localScale;
        scale.y = bgY;
        backgroundTrans.transform.localScale = scale;
    }
}
