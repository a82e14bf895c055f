/*
 * Looks up a shader by name at Start; DoChange logs when none was found, then reads the renderer's
 * materials into materials_ and assigns them back, and End destroys every material collected.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class ChangeShaderHelper : MonoBehaviour
{
    public bool isIncludeChildren;
    public string shaderName;

    private List<Material> materials_;
    private Shader shader_;

    public ChangeShaderHelper()
    {
        materials_ = new List<Material>();
    }

    public virtual void Start()
    {
        shader_ = Shader.Find(shaderName);
    }

    public virtual void Update()
    {

    }

    public virtual void DoChange()
    {
        if(shader_ == null)
            Debug.Log("[*************Error****************] no shader found with name " + shaderName);

        DoChangeImpl();
    }

    void DoChangeImpl()
    {
        // Reading renderer.materials gives this renderer its own material instances, which is why
        // End destroys them explicitly.
        Material[] mats = transform.renderer.materials;
        foreach (Material m in mats)
            materials_.Add(m);

        this.transform.renderer.materials = mats;
    }

    public virtual void End()
    {
        foreach (Material m in materials_)
            GameObject.DestroyImmediate(m);
    }
}
