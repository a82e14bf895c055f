/*
 * Counts down from lifeTime_ (3 seconds by default), copied in Awake or replaced by SetLifeTime,
 * and destroys its GameObject once the remaining time drops below zero.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AutoDestroy : MonoBehaviour
{
    public float lifeTime_;
    private float life_;

    public AutoDestroy()
    {
        lifeTime_ = 3;
    }

    public virtual void Awake()
    {
        life_ = lifeTime_;
    }

    public virtual void SetLifeTime(float lifeTime)
    {
        life_ = lifeTime;
    }

    public virtual void Update()
    {
        life_ -= Time.deltaTime;
        if (life_ < 0)
            GameObject.Destroy(this.gameObject);

    }
}
