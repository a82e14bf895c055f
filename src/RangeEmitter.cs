/*
 * Spawns random effect prefabs forever at random times and places. Each loop waits a random time
 * between intervalRange.x and intervalRange.y seconds, picks a point inside the object's
 * BoxCollider, and instantiates a randomly chosen effect as a child.
 */
using UnityEngine;
using System.Collections;

public class RangeEmitter : MonoBehaviour {
    public GameObject[] effects;
    public Vector2 intervalRange;

    BoxCollider boxCollider_;

    void Start() {

        boxCollider_ = (BoxCollider)collider;
        StartCoroutine(Triggle());
    }

    Vector3 judgePosition() {
        Vector3 center = boxCollider_.center;
        center.x += Random.Range(-boxCollider_.size.x / 2, boxCollider_.size.x / 2);
        center.y += Random.Range(-boxCollider_.size.y / 2, boxCollider_.size.y / 2);
        center.z += Random.Range(-boxCollider_.size.z / 2, boxCollider_.size.z / 2);

        return center;
    }

    IEnumerator Triggle() {
        for (; ; ) {
            yield return new WaitForSeconds(Random.Range(intervalRange.x, intervalRange.y));
            Vector3 pos = judgePosition();
            GameObject preEffect = effects[Random.Range(0, effects.Length)];
            GameObject effect = (GameObject)Instantiate(preEffect);

            // Parenting first lets the collider-local point be used directly as localPosition.
            effect.transform.parent = this.transform;
            effect.transform.localPosition = pos;
        }
    }

    public void Main() { }
}
