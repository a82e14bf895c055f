/*
 * Handles the battle screen buttons. Return leaves for the ship scene. Restart sends a Restart
 * message to the object named _BattleManager, and the message is ignored if that object has no
 * such handler.
 */
using UnityEngine;

[System.Serializable]
public class BattleUIPanelController : UIComponent
{
    [System.NonSerialized]
    private static string kPreBarUIPath = "GUI/Sailor/BarUI";

    [System.NonSerialized]
    private static string kBattleManager = "WarFare/_BattleManager";

    public BattleUIPanelController()
    {
    }

    public override void Start()
    {
        base.Start();
        // This runs after the base setup, so input masking ends up off for this panel.
        SetIsMaskInput(false);
    }

    public override bool IsMaskInput()
    {
        return isMask_;
    }

    public virtual void OnEnterSailors()
    {
    }

    public virtual void OnReturn()
    {
        GameManager.GetInstance().SceneToShipOutSide();
    }

    public virtual void OnRestart()
    {
        GameObject.Find("_BattleManager").SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
