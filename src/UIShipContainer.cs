/*
 * A slot in the ship carousel. At Start it records the placeholder model's local position,
 * rotation and scale, then destroys the placeholder. Ships given through SetShipController are
 * reparented and snapped to that pose. GetPosition converts the stored local point to world space
 * each call, so UIShipArea's tweens aim at the slot's current place.
 */
using System;
using UnityEngine;

[Serializable]
public class UIShipContainer : MonoBehaviour
{
    public Transform shipModel_;
    public ColorAnimation lockAnimation_;

    ShipController shipController_;
    Vector3 shipModelPos_;
    Quaternion shipModelRot_;
    Vector3 shipModelScale_;
    SuitShipRotate shipRotate_;

    public virtual void Start ()
    {
        // Position is kept relative to the container; rotation and scale are the placeholder's
        // local values.
        shipModelPos_ = transform.InverseTransformPoint(shipModel_.position);
        shipModelRot_ = shipModel_.localRotation;
        shipModelScale_ = shipModel_.localScale;
        DestroyObject(shipModel_.gameObject);

        shipRotate_ = transform.GetComponent<SuitShipRotate>();
        if(shipRotate_ != null)
            shipRotate_.Init (UIManager.GetInstance ().GetUICamera(), "Ship");
    }

    public virtual Vector3 GetScale()
    {
        return shipModelScale_;
    }

    public virtual void SetScale(Vector3 scale)
    {
        shipModel_.localScale = scale;
    }

    public virtual Vector3 GetPosition()
    {
        return transform.TransformPoint(shipModelPos_);
    }

    public virtual Quaternion GetRotation()
    {
        return shipModelRot_;
    }

    public virtual ShipController GetShipController()
    {
        return shipController_;
    }

    public virtual Transform GetShipModel ()
    {
        return shipModel_;
    }

    public virtual void SetShipController(ShipController shipController) {
        shipController_ = shipController;
        // The model is the controller's own transform, so DestroyShip also destroys the
        // controller's GameObject.
        shipModel_ = shipController.transform;
        ReplaceShip ();
    }

    public virtual void DestroyShip()
    {
        // On an already empty slot this does nothing.
        if(shipModel_ != null) {
            Destroy(shipModel_.gameObject);
            shipModel_ = null;
            shipController_ = null;
        }
    }

    public virtual void ActiveLock(bool isLock)
    {
        if (lockAnimation_ == null)
            return;
        if (isLock) {
            lockAnimation_.gameObject.SetActive(true);
            lockAnimation_.PlayAnimation();
        } else
            lockAnimation_.gameObject.SetActive(false);
    }

    void ReplaceShip()
    {
        shipModel_.parent = transform;
        shipModel_.position = transform.TransformPoint(shipModelPos_);
        shipModel_.localRotation = shipModelRot_;
        shipModel_.localScale = shipModelScale_;
        // Puts the model and its children on the gui layer, then tells SuitShipRotate which model
        // to rotate.
        HTUtility.ChangeLayer (shipModel_.gameObject, "gui", true);

        if(shipRotate_ != null)
            shipRotate_.SelectNewShip (shipModel_.gameObject);
    }
}
