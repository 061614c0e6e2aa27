/*
 * Turns one gamepad's state into calls on a Carnundrum Player's direction and button delegates.
 * For a computer-controlled player, it hands the frame to an Ai built for that player instead.
 * PadInput supplies the pressed-state flags and playerIndex, and its Update runs after either path
 * each frame.
 */
using System;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// Used to process input for the player automatically by calling the
    /// approiate delegate functions.

    public class Input : PadInput
    {
        Player player;
        Ai ai;
        bool isAi;

        public Input(int number, Player player, bool isAi, Random rand, Timer gameClock)
        {
            this.isAi = isAi;
            this.player = player;
            // Player numbers are 1-based: number 1 becomes PlayerIndex.One and number 4 becomes
            // PlayerIndex.Four.
            this.playerIndex = (PlayerIndex)(number - 1);
            // An Ai is created for every player, but Update only uses it when isAi is set.
            ai = new Ai(player, rand, gameClock);
        }

        public override void Update(GameTime gameTime)
        {
            if (!isAi)
            {
                // Left sends -1 and right sends 1 to OnHorizontalDirection, and up sends 1 and
                // down sends -1 to OnVerticalDirection. The button checks below send 0 for A and 1
                // for B.
                if (DPadLeft || (LeftStickLeft && player.OnHorizontalDirection != null))
                {
                    player.OnHorizontalDirection(-1);
                }
                if (DPadRight || (LeftStickRight && player.OnHorizontalDirection != null))
                {
                    player.OnHorizontalDirection(1);
                }
                if (DPadUp || (LeftStickUp && player.OnVerticalDirection != null))
                {
                    player.OnVerticalDirection(1);
                }
                if (DPadDown || (LeftStickDown && player.OnVerticalDirection != null))
                {
                    player.OnVerticalDirection(-1);
                }
                if (A && player.OnButtonPressed != null)
                {
                    player.OnButtonPressed(0);
                }
                if (B && player.OnButtonPressed != null)
                {
                    player.OnButtonPressed(1);
                }
            }
            else
            {
                ai.Update(gameTime);
            }

            base.Update(gameTime);
        }
    }
}
