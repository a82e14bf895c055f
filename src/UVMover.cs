/*
 * Scrolls the texture's x offset at uvOffsetSpeed per second, starting from startPosY, on a
 * per-object material copy that is destroyed with the object. Subclasses can extend Update.
 */
using UnityEngine;

public class UVMover : MonoBehaviour {
    public float uvOffsetSpeed;
    
    public float startPosY;

    protected float curY = 0;

    protected Material mat_ = null;

    public void Start() 
    {
        curY = startPosY;
        mat_ = renderer.material;
        renderer.material = mat_;
        mat_.mainTextureOffset = new Vector2(curY, 0);
    }

    public virtual void Update() 
    {
        curY += Time.deltaTime * uvOffsetSpeed;
        curY = adjust(curY);
        mat_.mainTextureOffset = new Vector2(curY, 0);
    }

    void OnDestroy()
    {
        Destroy(mat_);
    }

    private float adjust(float p)
    {
        // Only negative values wrap, jumping to 1; e.g. -0.02 becomes 1.
        return p >= 0 ? p : 1f;
    }

    public void Main() { }
}
