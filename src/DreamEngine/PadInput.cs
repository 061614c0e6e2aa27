using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DreamEngine
{
    /// <summary>
    /// Base of every player's input. Update reads the pad of playerIndex and sets the flags below,
    /// which subclasses read before calling base.Update, so they see the flags of the previous
    /// Update.
    /// </summary>
    public abstract class PadInput
    {
        protected PlayerIndex playerIndex;

        // Face buttons and d-pad, true on the Update the button goes down.
        protected bool A, B, X, Y;
        protected bool DPadUp, DPadDown, DPadLeft, DPadRight;

        // Left stick pushed in a direction, true on the Update the push begins. Up is up.
        protected bool LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight;

        // Left stick position, each axis -1..1, Y up.
        protected Vector2 LeftStick;

        private GamePadState previousPadState;
        private Timer rumbleTimer = new Timer();
        private float rumbleDuration;

        /// <summary>
        /// Set from the options: while true, RumblePadOverTime starts no vibration.
        /// </summary>
        public static bool IsRumbleDisabled { get; set; }

        public virtual void Update(GameTime gameTime)
        {
            GamePadState padState = GamePad.GetState(playerIndex);

            A = InputHelper.pressOnce(padState, previousPadState, Buttons.A);
            B = InputHelper.pressOnce(padState, previousPadState, Buttons.B);
            X = InputHelper.pressOnce(padState, previousPadState, Buttons.X);
            Y = InputHelper.pressOnce(padState, previousPadState, Buttons.Y);
            DPadUp = InputHelper.pressOnce(padState, previousPadState, Buttons.DPadUp);
            DPadDown = InputHelper.pressOnce(padState, previousPadState, Buttons.DPadDown);
            DPadLeft = InputHelper.pressOnce(padState, previousPadState, Buttons.DPadLeft);
            DPadRight = InputHelper.pressOnce(padState, previousPadState, Buttons.DPadRight);
            LeftStickUp = InputHelper.pressOnce(padState, previousPadState, Buttons.LeftThumbstickUp);
            LeftStickDown = InputHelper.pressOnce(padState, previousPadState, Buttons.LeftThumbstickDown);
            LeftStickLeft = InputHelper.pressOnce(padState, previousPadState, Buttons.LeftThumbstickLeft);
            LeftStickRight = InputHelper.pressOnce(padState, previousPadState, Buttons.LeftThumbstickRight);
            LeftStick = padState.ThumbSticks.Left;

            // Subclasses may map the pad their own way here, over the defaults above.
            DefineInput(padState, previousPadState);
            previousPadState = padState;

            rumbleTimer.Update(gameTime);
            if (rumbleTimer.TimerState == Timer.State.Running && rumbleTimer.Seconds >= rumbleDuration)
            {
                GamePad.SetVibration(playerIndex, 0, 0);
                rumbleTimer.Reset();
            }
        }

        /// <summary>
        /// Called by Update with this and the previous pad state, after the default mapping.
        /// </summary>
        public virtual void DefineInput(GamePadState padState, GamePadState previousPadState)
        {
        }

        /// <summary>
        /// Vibrates the pad at once and stops it after the given seconds; a new call replaces the
        /// running one. (0, 0, 0) stops the vibration.
        /// </summary>
        public void RumblePadOverTime(float leftMotor, float rightMotor, float seconds)
        {
            if (IsRumbleDisabled)
            {
                leftMotor = 0;
                rightMotor = 0;
            }
            GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
            rumbleDuration = seconds;
            rumbleTimer.Start();
        }
    }
}
