/*
 * Turns one pad's face buttons into Player.OnButtonPressed codes (A 0, X 1, Y 2, B 3) for a human
 * player, or hands each update to an Ai for a computer player, then lets PadInput run its own
 * update.
 */
using System;
using Microsoft.Xna.Framework;
using DreamEngine;

namespace SelnoVia.MiniGames.Poodamonium
{
    public class Input : PadInput
    {
        Ai ai;
        Player player;
        bool isAi;
        public Input(int number, Player player, bool isAi,
            ButtonSequenceGenerator generator, Random rand, ButtonBash bash)
        {
            this.isAi = isAi;
            // ai stays null for human players; Update only reaches it when isAi is true.
            if (isAi)
                ai = new Ai(player, generator, rand, bash);

            playerIndex = (Microsoft.Xna.Framework.PlayerIndex)(number - 1); // must be 0-5, not 1-6
            this.player = player;
        }
        public override void Update(GameTime gameTime)
        {
            // check which button pressed when human player, update ai otherwise
            if (!isAi)
            {
                // The checks are separate ifs, so several buttons held in one update each report.
                if (A)
                {
                    player.OnButtonPressed(0);
                }
                if (B)
                {
                    player.OnButtonPressed(3);
                }
                if (X)
                {
                    player.OnButtonPressed(1);
                }
                if (Y)
                {
                    player.OnButtonPressed(2);
                }
            }
            else
                ai.Update(gameTime);

            base.Update(gameTime);
        }
    }
}
