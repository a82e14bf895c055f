/*
 * Passes a button press on a list item to a Boo callback with the item as the only argument.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ListItemController : MonoBehaviour
{
    public ImageWordsShift wordsShift;

    protected ICallable callback_;

    public ListItemController()
    {
    }

    public virtual void Start()
    {
        if(wordsShift != null)
            wordsShift.Refresh();
    }

    public virtual void SetCallback(ICallable callback)
    {
        callback_ = callback;
    }

    public virtual void OnButtonDown(GameObject sender)
    {
        if (callback_ == null)
            return;

        callback_.Call(new object[] { this });
    }

    public virtual void End()
    {
        // Unparenting first removes the item from its parent's children at once, because Destroy
        // takes effect only at the end of the frame.
        this.transform.parent = null;
        GameObject.Destroy(this.gameObject);
    }
}
