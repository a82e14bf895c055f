/*
 * Plays the ring sound whenever its click event method is invoked.
 */
using UnityEngine;

public class ShipHeadEvent : MonoBehaviour {
 
    public void OnClickEvent()
    {
        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Ring);
    }

    public void Main() { }
}
