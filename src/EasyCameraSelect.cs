/*
 * Turns a touch into a ray from the attached camera, then sends Select with the touch info to
 * every hit object carrying the configured tag.
 */
using UnityEngine;

// 能选择的摄像机逻辑
public class EasyCameraSelect : MonoBehaviour
{
    public string tag_;

    public virtual void OnTouchBegan(TouchInfo touchInfo)
    {
        // 点中了建筑
        Ray ray = camera.ScreenPointToRay(touchInfo.pos);
        RaycastHit[] hits = null;
        // RaycastAll returns every hit along the ray, not only the nearest one, so several tagged
        // objects can each receive Select.
        hits = Physics.RaycastAll(ray, float.PositiveInfinity);
        foreach (RaycastHit hit in hits)
		{
		    GameObject target = hit.transform.gameObject;
		    if (target != null && target.CompareTag(tag_))
			{
				target.SendMessage("Select", touchInfo, SendMessageOptions.DontRequireReceiver);
			}
		}
    }

    // 继承防止本类没有Update方法
    public virtual void Main()
    {
    }
}
