/*
 * Plain data for one sail model: its texture, material, color, model path and double-texture flag.
 */
using UnityEngine;
using System;


[Serializable]
public class SailInnerType
{
    public bool isDoubleTexture;
    public string texturePath;
    public string matPath;
    public Color color;
    public string modelPath_;
}
