// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Input): keyboard and gamepad One are driven by
// an input script read a line at a time from the console; each line is a step of 15 frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        DPadUp = 1 << 0,
        DPadDown = 1 << 1,
        DPadLeft = 1 << 2,
        DPadRight = 1 << 3,
        Start = 1 << 4,
        Back = 1 << 5,
        LeftStick = 1 << 6,
        RightStick = 1 << 7,
        LeftShoulder = 1 << 8,
        RightShoulder = 1 << 9,
        BigButton = 1 << 10,
        A = 1 << 11,
        B = 1 << 12,
        X = 1 << 13,
        Y = 1 << 14,
        LeftThumbstickLeft = 1 << 15,
        RightTrigger = 1 << 16,
        LeftTrigger = 1 << 17,
        RightThumbstickUp = 1 << 18,
        RightThumbstickDown = 1 << 19,
        RightThumbstickRight = 1 << 20,
        RightThumbstickLeft = 1 << 21,
        LeftThumbstickUp = 1 << 22,
        LeftThumbstickDown = 1 << 23,
        LeftThumbstickRight = 1 << 24
    }

    /// <summary>
    /// Values run from 0 in declaration order, unlike XNA, whose Keys carry Windows virtual-key
    /// codes (A is 65), so casts between Keys and int differ.
    /// </summary>
    public enum Keys
    {
        None,
        Back, Tab, Enter, Escape, Space, PageUp, PageDown, End, Home, Left, Up, Right, Down, Insert, Delete,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }

    public enum GamePadType
    {
        Unknown,
        GamePad
    }

    public struct KeyboardState
    {
        readonly Keys down;

        internal KeyboardState(Keys down)
        {
            this.down = down;
        }

        /// <summary>
        /// The state holds a single key, so at most one key is ever down; XNA's KeyboardState can
        /// report many keys down together.
        /// </summary>
        public bool IsKeyDown(Keys key) { return key != Keys.None && key == down; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public static class Keyboard
    {
        internal static Keys Down;

        public static KeyboardState GetState(PlayerIndex playerIndex)
        {
            return new KeyboardState(playerIndex == PlayerIndex.One ? Down : Keys.None);
        }
    }

    public struct GamePadState
    {
        readonly Buttons down;

        internal GamePadState(Buttons down)
        {
            this.down = down;
            IsConnected = true;
        }

        public bool IsConnected { get; private set; }
        public bool IsButtonDown(Buttons button) { return (down & button) == button; }
        public bool IsButtonUp(Buttons button) { return !IsButtonDown(button); }
    }

    public struct GamePadCapabilities
    {
        internal GamePadCapabilities(GamePadType type, bool rightVibration, bool leftVibration, bool voice)
        {
            IsConnected = true;
            GamePadType = type;
            HasRightVibrationMotor = rightVibration;
            HasLeftVibrationMotor = leftVibration;
            HasVoiceSupport = voice;
        }

        public bool IsConnected { get; private set; }
        public GamePadType GamePadType { get; private set; }
        public bool HasRightVibrationMotor { get; private set; }
        public bool HasLeftVibrationMotor { get; private set; }
        public bool HasVoiceSupport { get; private set; }
    }

    /// <summary>
    /// Gamepad One is connected; Two to Four are not.
    /// </summary>
    public static class GamePad
    {
        internal static Buttons Down;

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return playerIndex == PlayerIndex.One ? new GamePadState(Down) : new GamePadState();
        }

        public static GamePadCapabilities GetCapabilities(PlayerIndex playerIndex)
        {
            // Fixed values: pad One always reports a connected gamepad with both vibration motors
            // and no voice support, and the others report disconnected, whatever is plugged in.
            return playerIndex == PlayerIndex.One ? new GamePadCapabilities(GamePadType.GamePad, true, true, false) : new GamePadCapabilities();
        }
    }

    /// <summary>
    /// Reads lines on a background thread: a Buttons name, a Keys name or an empty line is a step of 15 frames
    /// with that button or key down on its first frame; other lines are reported on standard error and skipped.
    /// </summary>
    internal class InputScript
    {
        const int StepFrames = 15;
        readonly Queue<object> steps = new Queue<object>();
        bool ended;
        int framesLeft;

        internal InputScript(TextReader reader)
        {
            Thread thread = new Thread(() => Read(reader));
            thread.IsBackground = true;
            thread.Start();
        }

        void Read(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string name = line.Trim();
                object step;
                if (name.Length == 0)
                {
                    step = "";
                }
                else if (Enum.IsDefined(typeof(Buttons), name))
                {
                    step = Enum.Parse<Buttons>(name);
                }
                else if (Enum.IsDefined(typeof(Keys), name))
                {
                    step = Enum.Parse<Keys>(name);
                }
                else
                {
                    Console.Error.WriteLine("unknown input: " + name);
                    continue;
                }
                lock (steps)
                {
                    steps.Enqueue(step);
                }
            }
            lock (steps)
            {
                ended = true;
            }
        }

        /// <summary>
        /// Sets this frame's keyboard and gamepad One; false when the input has ended and no step remains.
        /// </summary>
        internal bool NextFrame()
        {
            object step = null;
            if (framesLeft > 0)
            {
                framesLeft--;
            }
            else
            {
                lock (steps)
                {
                    if (steps.Count > 0)
                    {
                        step = steps.Dequeue();
                        framesLeft = StepFrames - 1;
                    }
                    else if (ended)
                    {
                        return false;
                    }
                }
            }
            GamePad.Down = step is Buttons ? (Buttons)step : 0;
            Keyboard.Down = step is Keys ? (Keys)step : Keys.None;
            return true;
        }
    }
}
