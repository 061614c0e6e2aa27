// Stand-in for Microsoft.Xna.Framework.Input.GamePad, declared under MonoGame's name so the game's
// calls reach it. A connected real pad is read through MonoGame's own GamePad (found by
// reflection, since this class hides it). With no real pad, the keyboard drives player one:
// arrows = D-pad and left thumbstick, Z/X/C/V = A/B/X/Y, Enter = Start, Backspace = Back,
// Q/E = left/right shoulder. A state set by a test wins over both.

using System;
using System.Reflection;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {

        static readonly Type monoGameGamePad =
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Input.GamePad");

        static readonly Func<PlayerIndex, GamePadState> realGetState =
            monoGameGamePad.GetMethod("GetState", new[] { typeof(PlayerIndex) })
                .CreateDelegate<Func<PlayerIndex, GamePadState>>();

        static readonly Func<PlayerIndex, float, float, bool> realSetVibration =
            monoGameGamePad.GetMethod("SetVibration", new[] { typeof(PlayerIndex), typeof(float), typeof(float) })
                .CreateDelegate<Func<PlayerIndex, float, float, bool>>();

        static readonly (Keys key, Buttons button)[] keyButtons = {
            (Keys.Z, Buttons.A),
            (Keys.X, Buttons.B),
            (Keys.C, Buttons.X),
            (Keys.V, Buttons.Y),
            (Keys.Enter, Buttons.Start),
            (Keys.Back, Buttons.Back),
            (Keys.Q, Buttons.LeftShoulder),
            (Keys.E, Buttons.RightShoulder)
        };

        static readonly GamePadState?[] testStates = new GamePadState?[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState? testState = testStates[(int)playerIndex];
            if (testState.HasValue)
                return testState.Value;

            GamePadState state = realGetState(playerIndex);
            if (state.IsConnected || playerIndex != PlayerIndex.One)
                return state;

            return StateFromKeyboard();
        }

        /// <summary>
        /// Forwards to a real pad; MonoGame does nothing and answers false when none is connected.
        /// </summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return realSetVibration(playerIndex, leftMotor, rightMotor);
        }

        /// <summary>
        /// For tests: GetState answers this state for the player until ClearStates.
        /// </summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            testStates[(int)playerIndex] = state;
        }

        /// <summary>
        /// For tests: drops every state set with SetState.
        /// </summary>
        public static void ClearStates()
        {
            Array.Clear(testStates);
        }

        static GamePadState StateFromKeyboard()
        {
            KeyboardState keys = Keyboard.GetState();
            Buttons buttons = 0;
            Vector2 leftStick = Vector2.Zero;

            // Each arrow presses its D-pad button and tilts the left thumbstick fully.
            if (keys.IsKeyDown(Keys.Up))
            {
                buttons |= Buttons.DPadUp;
                leftStick.Y += 1;
            }
            if (keys.IsKeyDown(Keys.Down))
            {
                buttons |= Buttons.DPadDown;
                leftStick.Y -= 1;
            }
            if (keys.IsKeyDown(Keys.Left))
            {
                buttons |= Buttons.DPadLeft;
                leftStick.X -= 1;
            }
            if (keys.IsKeyDown(Keys.Right))
            {
                buttons |= Buttons.DPadRight;
                leftStick.X += 1;
            }

            foreach ((Keys key, Buttons button) in keyButtons)
            {
                if (keys.IsKeyDown(key))
                    buttons |= button;
            }

            return new GamePadState(leftStick, Vector2.Zero, 0, 0, buttons);
        }
    }
}
