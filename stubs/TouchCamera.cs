// Stand-in for the BitBenderGames touch-camera plug-in: only the switches the scripts touch, no camera motion.
using UnityEngine;

namespace BitBenderGames
{
    public class TouchInputController : MonoBehaviour
    {
    }

    public class MobileTouchCamera : MonoBehaviour
    {
        public static bool checkCamFollow;
    }
}
