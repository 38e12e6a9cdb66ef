// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the gesture events; no touch device, so a test or the player raises them with a Gesture as a touch would.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public partial class Gesture
    {
        public Vector2 position, deltaPosition, swipeVector;
        public EasyTouch.SwipeDirection swipe;
        public float deltaPinch;
    }

    public static partial class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event PinchInHandler On_PinchIn;
        public static event PinchOutHandler On_PinchOut;
        public static event PinchEndHandler On_PinchEnd;

        public static void RaiseTouchStart(Gesture gesture) { On_TouchStart?.Invoke(gesture); }
    }
}
