// Replacement for HedgehogTeam EasyTouch: the host's tap on the screen raises On_TouchStart with a Gesture.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public int fingerIndex;
    }

    public static class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public static event TouchStartHandler On_TouchStart;

        /// Host side: a finger touches the screen at position.
        public static void Touch(Vector2 position)
        {
            On_TouchStart?.Invoke(new Gesture { position = position });
        }

        internal static void Clear() { On_TouchStart = null; }
    }
}
