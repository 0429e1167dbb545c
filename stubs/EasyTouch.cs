// Replacement for HedgehogTeam EasyTouch: the host's tap on the screen raises On_TouchStart with a Gesture.

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
    }

    public static class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public static event TouchStartHandler On_TouchStart;

        /// Host side: a finger touches the screen.
        public static void Touch()
        {
            On_TouchStart?.Invoke(new Gesture());
        }

        internal static void Clear() { On_TouchStart = null; }
    }
}
