/*
 * Extends UVMover with a startAlpha field; its Update defers entirely to UVMover.
 */
using UnityEngine;

public class UVColorMover : UVMover {
    public float startAlpha;

    public override void Update()
    {
        base.Update();
    }
}
