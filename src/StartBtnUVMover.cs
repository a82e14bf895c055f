/*
 * Scrolls the texture offset at uvOffsetVel per second, starting from startVel, on a per-object
 * material copy that is destroyed with the object.
 */
using UnityEngine;

public class StartBtnUVMover : MonoBehaviour {
    public Vector2 uvOffsetVel;

    public Vector2 startVel;

    private Material mat_;

    public void Start() 
    {
        mat_ = renderer.material;
        renderer.material = mat_;
        mat_.mainTextureOffset = startVel;
    }

    void OnDestroy()
    {
        Destroy(mat_);
    }

    public void Update() 
    {
        Vector2 curVel = mat_.mainTextureOffset;
        curVel += Time.deltaTime * uvOffsetVel;
        curVel.x = adjust(curVel.x);
        curVel.y = adjust(curVel.y);
        mat_.mainTextureOffset = curVel;
    }

    private float adjust(float p)
    {
        // Each axis wraps across the ±0.5 range, e.g. 0.52 becomes -0.5.
        if(p < -0.5f) return 0.5f;
        if(p > 0.5f) return -0.5f;
        return p;
    }

    public void Main() { }
}
