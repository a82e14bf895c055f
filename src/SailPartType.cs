/*
 * Plain data tying a sail part id to an equipment id and texture path.
 */
using System;

[Serializable]
public class SailPartType
{
    public int id_;
    public string equipId_;
    public string texturePath_;
}
