/*
 * Forwards each trigger entry to the named method on target; a missing receiver is ignored.
 */
using UnityEngine;

public class PassCollission : MonoBehaviour { 
    public string functionName;
    public GameObject target;

    void OnTriggerEnter(Collider collision) {
        target.SendMessage(functionName,collision, SendMessageOptions.DontRequireReceiver);
    }

    public void Main() { }
}
