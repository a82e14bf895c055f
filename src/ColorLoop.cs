/*
 * After one frame, starts an endless linear ping-pong fade of this object's alpha toward alpha
 * over time seconds through iTween.
 */
using UnityEngine;
using System.Collections;

public class ColorLoop : MonoBehaviour {
    public float alpha = 0.8f;
    public float time = 0.5f;
    void Start() {
        StartCoroutine(StartImpl());
    }

    IEnumerator StartImpl() {
        yield return 1;
        iTween.FadeTo(gameObject,iTween.Hash("alpha",alpha,"time",time,"looptype","pingPong","easetype","linear"));
    }

    public void Main() { }
}
