/*
 * Plays a one-shot vertical texture scroll. DoAnim resets the y offset to startPos and starts it,
 * and Update advances it at uvOffsetSpeed per second. The run ends once the offset leaves range.x
 * to range.y, which IsFinish reports. The material copy is destroyed with the object.
 */
using UnityEngine;
using System.Collections;

public class UVYMover : MonoBehaviour 
{
    public float uvOffsetSpeed;
    public Vector2 range;
    public float startPos;

    private float curY_;
    private Material mat_ = null;
    private bool isAnim_;

    public void Start() 
    {
        mat_ = renderer.material;
        renderer.material = mat_;
        curY_ = startPos;
        mat_.mainTextureOffset = new Vector2(0, curY_);
    }

    virtual public void DoAnim()
    {
        isAnim_ = true;
        curY_ = startPos;
        mat_.mainTextureOffset = new Vector2(0, curY_);
    }

    public void Update() 
    {
        if(!isAnim_) return;
        
        if(IsOver()) {
            isAnim_ = false;
            return;
        }
        curY_ += Time.deltaTime * uvOffsetSpeed;
        mat_.mainTextureOffset = new Vector2(0, curY_);
    }

    // test
    IEnumerator delayTestDoAnim() {
        yield return 5;
        DoAnim();
    }

    // is Anim finish
    virtual public bool IsFinish() {
        return !isAnim_;
    }
    void OnDestroy()
    {
        Destroy(mat_);
    }

    private bool IsOver()
    {
        // Bounds are inclusive, so a startPos outside them ends the run on the first Update.
        if(curY_ >= range.x && curY_ <= range.y) return false;
        return true;
    }

    public void Main() { }
}
