// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the gesture events; no touch device, so a test or the player raises them with a Gesture as a touch would,
// or moves fingers (a swipe, a pinch) whose gestures are raised frame by frame at each frame's start.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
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

        // What the fingers on the screen raise, one entry a frame.
        static readonly Queue<Action> frames = new Queue<Action>();
        public static bool fingersDown { get { return frames.Count > 0; } }

        static Vector2 ScreenCentre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

        // A finger put down at the screen's centre and dragged by delta pixels over that many frames: the swipe's start, a move each frame with its delta, its end.
        public static void Swipe(Vector2 delta, int steps = 10)
        {
            Vector2 start = ScreenCentre, step = delta * (1f / steps);
            frames.Enqueue(() => { RaiseTouchStart(new Gesture { position = start }); On_SwipeStart?.Invoke(new Gesture { position = start }); });
            for (int i = 1; i <= steps; i++)
            {
                Vector2 moved = step * i;
                frames.Enqueue(() => On_Swipe?.Invoke(new Gesture { position = start + moved, deltaPosition = step, swipeVector = moved, swipe = Direction(moved) }));
            }
            frames.Enqueue(() => On_SwipeEnd?.Invoke(new Gesture { position = start + delta, swipeVector = delta, swipe = Direction(delta) }));
        }

        // Two fingers around the screen's centre drawn apart (a positive distance in pixels) or together (negative) over that many frames:
        // a pinch out or in each frame with the distance it changed by, then its end.
        public static void Pinch(float distance, int steps = 10)
        {
            Vector2 centre = ScreenCentre;
            frames.Enqueue(() => RaiseTouchStart(new Gesture { position = centre }));
            for (int i = 0; i < steps; i++)
                frames.Enqueue(() =>
                {
                    var gesture = new Gesture { position = centre, deltaPinch = Math.Abs(distance) / steps };
                    if (distance > 0) On_PinchOut?.Invoke(gesture); else On_PinchIn?.Invoke(gesture);
                });
            frames.Enqueue(() => On_PinchEnd?.Invoke(new Gesture { position = centre }));
        }

        // The nearest of the eight directions.
        static SwipeDirection Direction(Vector2 v)
        {
            if (v.x == 0 && v.y == 0) return SwipeDirection.None;
            int octant = ((int)Math.Round(Math.Atan2(v.y, v.x) / (Math.PI / 4)) + 8) % 8;
            return new[] { SwipeDirection.Right, SwipeDirection.UpRight, SwipeDirection.Up, SwipeDirection.UpLeft, SwipeDirection.Left, SwipeDirection.DownLeft, SwipeDirection.Down, SwipeDirection.DownRight }[octant];
        }

#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Hook()
        {
            // raised from EasyTouch's own update: a handler's exception is logged, as the engine logs it
            EngineLoop.FrameStarted += () => { try { if (frames.Count > 0) frames.Dequeue()(); } catch (Exception e) { Debug.LogException(e); } };
            EngineLoop.Resetting += frames.Clear;
        }
    }
}
