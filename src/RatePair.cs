/*
 * Pairs an id with a float rate, both set by the constructor.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class RatePair
{
    public float rate_;
    public int id_;
    public RatePair(int id, float rate)
    {
        rate_ = rate;
        id_ = id;
    }
}
