// Replacement for Unity's BlurEffect image effect: a camera component that blurs what the camera renders.
// Nothing is rendered here, so it has nothing to do; the game only checks whether one is set.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
