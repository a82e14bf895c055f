/*
 * Drives one milestone box on the sign-in panel. SetLabel writes its caption, and DisplayBox tints
 * the icon white for true and grey for false. SignInTaskController uses that tint to mark finished
 * milestones.
 */
using UnityEngine;
using System;

[Serializable]
public class SignInBoxController : MonoBehaviour
{
    public Transform labelTrans;
    public Transform boxIconTrans;

    public SignInBoxController()
    {
    }

    public virtual void SetLabel(string val)
    {
        NGUIUtility.SetLabelText(val, this.labelTrans);
    }

    public virtual void DisplayBox(bool val)
    {
        if (val)
        {
            NGUIUtility.SetWidgetColor(Color.white, this.boxIconTrans);
        }
        else
        {
            NGUIUtility.SetWidgetColor(Color.grey, this.boxIconTrans);
        }
    }
}
