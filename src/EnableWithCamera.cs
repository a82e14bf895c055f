/*
 * Hides the renderers of this object and its children unless it is between near and far units from
 * the active camera, checked every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class EnableWithCamera : MonoBehaviour {
    private Camera camera_;
    public float near;
    public float far;

     public EnableWithCamera(){
        near = 50;
        far = 500;
     }

    public virtual void Start(){
        camera_ = Camera.current;
    }

    public virtual void Update(){
        // Uses Camera.current on every frame, or Camera.main when none is rendering, rather than the camera saved in Start.
        Camera cam = Camera.current != null ? Camera.current : Camera.main;
        if(cam == null)return;
        float dis = Vector3.Distance(transform.position,cam.transform.position);
        bool isShow = true;
        // Visible only for distances above near and up to far, which default to 50 and 500.
        if(dis >near && dis <=far){
            isShow = true;
        }else{
            isShow = false;
        }
        SetRender(transform, isShow);
    }

    public virtual void SetRender(Transform parent,bool is_render){
        if(parent.renderer != null){
            // A renderer that already matches returns early, so its children are not visited.
            if(parent.renderer.active == is_render)return;
            parent.renderer.active = is_render;
        }
        for(int i =0;i<parent.childCount;i++){
            Transform child = parent.GetChild(i);
            SetRender(child,is_render);
        }
    }

    public virtual void Main(){}
}
