/*
 * Moves a character around. Every 2 seconds the child named pirate turns 90 degrees about its
 * vertical axis, and each frame the object moves along that child's forward direction at 2 units
 * per second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BlobController : MonoBehaviour
{
    private Quaternion projector_rotation;

    private Transform projector;

    private Transform charTransform;

    public BlobController()
    {
    }

    public virtual void Start()
    {
        charTransform = transform.FindChild("pirate");
        // The first turn happens at once, before the first wait.
        StartCoroutine_Auto(Walk());
    }

    public virtual IEnumerator Walk()
    {
        while (true)
        {
            charTransform.Rotate(0f, -90f, 0f);
            yield return new WaitForSeconds(2f);
        }
    }

    public virtual void Update()
    {
        transform.Translate(charTransform.forward * 2f * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
