/*
 * After one frame, tweens the notice transform to the world position of destPointTrans over half a
 * second; Update does nothing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// 公示系统
/// </summary>
[System.Serializable]
public class PublicListController : MonoBehaviour
{
    public Transform noticeTrans;
    public Transform destPointTrans;
    public virtual void Start()
    {
   
        StartCoroutine(LazyStep())  ;

    }


    public virtual IEnumerator LazyStep ()
    {
        // Yielding an int resumes on the next frame.
        yield return 6;
        HOTween.To(noticeTrans, 0.5f, new TweenParms().Prop("position", destPointTrans.position)).Play();
    }

    public virtual void Update()
    {
       
    }

      


  
}
