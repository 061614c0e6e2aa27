using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;


namespace SelnoVia.MiniGames.PooPatrol
{
    /// <summary>
    /// Represents input for Poo Patrol
    /// </summary>
    public class Input : PadInput
    {
        /// <summary>
        /// Called when moving to the left
        /// </summary>
        public PooPatrolInputEvent OnMoveLeft;

        /// <summary>
        /// Called when moving to the right
        /// </summary>
        public PooPatrolInputEvent OnMoveRightPressed;

        /// <summary>
        /// Called when moving up
        /// </summary>
        public PooPatrolInputEvent OnMoveUpPressed;

        /// <summary>
        /// Called when moving down
        /// </summary>
        public PooPatrolInputEvent OnMoveDownPressed;

        /// <summary>
        /// Called when picking up
        /// </summary>
        public PooPatrolInputEvent OnPickUpPressed;

        private Level level;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="playerNumber"></param>
        public Input(int playerNumber, Level level)
        {
            // Player numbers start at 1, while PlayerIndex starts at One = 0.
            playerIndex = (PlayerIndex)(playerNumber - 1);
            this.level = level;
        }

        /// <summary>
        /// Calls the correct events if the user presses the correct buttons on the controller
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // The events are called without null checks, so every handler must be attached before
            // the first Update.
            if (A)
            {
                OnPickUpPressed();
            }

            if (B)
            {
                level.OnShowPickups();
            }

            if (DPadUp)
            {
                OnMoveUpPressed();
            }

            if (DPadDown)
            {
                OnMoveDownPressed();
            }

            if (DPadLeft)
            {
                OnMoveLeft();
            }

            if (DPadRight)
            {
                OnMoveRightPressed();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Gets the buttons
        /// </summary>
        /// <param name="padState">the current state of controller</param>
        /// <param name="previousPadState">the state of the controller last update</param>
        public override void DefineInput(GamePadState padState, GamePadState previousPadState)
        {
            // A and B fire once per press, while the D-pad fires on every frame it is held.
            B = InputHelper.pressOnce(padState, previousPadState, Buttons.B);
            A = InputHelper.pressOnce(padState, previousPadState, Buttons.A);
            DPadUp = padState.IsButtonDown(Buttons.DPadUp);
            DPadDown = padState.IsButtonDown(Buttons.DPadDown);
            DPadLeft = padState.IsButtonDown(Buttons.DPadLeft);
            DPadRight = padState.IsButtonDown(Buttons.DPadRight);
           
        }

    }
}
