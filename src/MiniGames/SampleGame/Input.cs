/*
 * Sample game pad input that turns the left stick and the A and B buttons into calls on its
 * Player's movePlayer, changePlayerColor and resetAvatar delegates. DefineInput fills A and B from
 * the current and previous pad states, and Update reads them before the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DreamEngine;


namespace SelnoVia.MiniGames.SampleGame
{
     public class Input : PadInput
    {
        Player samplePlayer;

        public Input(int pNumber, Player samplePlayer)
        {
            this.samplePlayer = samplePlayer;
            // Player numbers are 1-based, so player 1 reads PlayerIndex.One.
            playerIndex = (PlayerIndex)(pNumber - 1);
        }
        public override void Update(GameTime gameTime)
        {
            // The left stick moves the player every frame; A changes the color once per press and
            // B resets the avatar while held.
            samplePlayer.movePlayer.Invoke(LeftStick);

            if(A)
            {
                samplePlayer.changePlayerColor.Invoke(null);
            }

            if (B)
            {
                samplePlayer.resetAvatar.Invoke(null);
            }

            base.Update(gameTime);
        }

        public override void DefineInput(GamePadState padState, GamePadState previousPadState)
        {
            // pressOnce compares the current state against the previous one, while B checks only
            // the current state.
            A = InputHelper.pressOnce(padState, previousPadState, Buttons.A);
            B = padState.IsButtonDown(Buttons.B);
            base.DefineInput(padState, previousPadState);
        }
    }
}
