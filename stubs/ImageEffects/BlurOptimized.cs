// Stand-in for Unity's Standard Assets image effects (not the real ones): the blur only keeps whether
// it is enabled; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
