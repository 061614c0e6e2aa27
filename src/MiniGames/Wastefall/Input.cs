using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelnoVia.Tools;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Handles all input for seperate players to control the bin/controller depending on who's playing the game
    /// </summary>
    public class Input : PadInput
    {
        Player player;
        Timer binLockTimer;
        Timer binHelpTimer;

        BinLock binLock;
        BinHelper helper;
        Ai ai;

        bool isBinLocked;
        bool isBinHelped;
        bool isAi;
        float binLockDuration;
        float binHelpDuration;

        /// <summary>
        /// Initializes the variables associated to this input.
        /// </summary>
        /// <param name="playerNumber">Joystick number</param>
        /// <param name="player">The player, aids to initiliaze the ai if this isAi</param>
        /// <param name="rand"></param>
        /// <param name="stream">Used to initialize the ai</param>
        /// <param name="bin">Used to initialize the ai</param>
        /// <param name="isAi">determines wether or not to utilize this input for ai</param>
        public Input(int playerNumber, Player player, Random rand, LitterStream stream, LitterBin bin, bool isAi)
        {
            this.player = player;
            // Player numbers are 1-based while PlayerIndex is 0-based, so player 1 maps to
            // PlayerIndex.One.
            playerIndex = (PlayerIndex)(playerNumber - 1);

            binLockTimer = new Timer();
            binHelpTimer = new Timer();

            // Both handlers filter by power-up type, so other power-ups raised through these
            // events are ignored here.
            player.OnNegativePowerUpBegin += onBinLock;
            player.OnPowerUpBegin += onBinHelp;

            if (isAi)
            {
                ai = new Ai(rand, player, stream, bin);
            }

            this.isAi = isAi;
        }

        /// <summary>
        /// Begins the negative powerups duration
        /// </summary>
        /// <param name="p">PowerUp acquired</param>
        /// <param name="player">player who acquired it</param>
        private void onBinLock(PowerUp p, Player player)
        {
            // A lock is ignored for a player who is out; a new lock restarts the timer and
            // replaces the stored one.
            if (p is BinLock && !(player.IsOut))
            {
                BinLock bin = (BinLock)p;
                binLockDuration = bin.Duration;
                binLockTimer.Start();
                isBinLocked = true;
                this.binLock = bin;

                if (!isAi)
                {
                    // Humans feel the lock as a rumble lasting its whole duration; AI players get
                    // none.
                    RumblePadOverTime(.25f, .25f, bin.Duration);
                }
            }
        }

        /// <summary>
        /// Begins the powerups duration
        /// </summary>
        /// <param name="p">PowerUp acquired</param>
        /// <param name="player">player who acquired it</param>
        private void onBinHelp(PowerUp p, Player player)
        {
            if (p is BinHelper)
            {
                BinHelper help = (BinHelper)p;

                binHelpDuration = help.Duration;
                binHelpTimer.Start();
                isBinHelped = true;
                this.helper = help;
            }
        }

        /// <summary>
        /// Checks for input given from the user controlling the bin/controller
        /// Determines if any power up timer has finished if so toggle back to standard control
        /// Updates timers acordingly
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            binLockTimer.Update(gameTime);
            binHelpTimer.Update(gameTime);

            // The flag check keeps OnPowerUpEnd from being raised more than once per power-up.
            if (binLockTimer.Seconds >= binLockDuration && isBinLocked)
            {
                binLockTimer.Reset();
                isBinLocked = false;
                player.OnPowerUpEnd(binLock, player);
            }

            if (binHelpTimer.Seconds >= binHelpDuration && isBinHelped)
            {
                binHelpTimer.Reset();
                isBinHelped = false;
                player.OnPowerUpEnd(helper, player);
            }

            if (!isAi)
            {
                // While locked or helped the bin cannot be switched, but face buttons still
                // register.
                if (!(isBinLocked) && !(isBinHelped))
                {
                    if (DPadLeft || LeftStickLeft)
                    {
                        player.OnPreviousBin();
                    }
                    if (DPadRight || LeftStickRight)
                    {
                        player.OnNextBin();
                    }
                }

                if (A)
                {
                    // Face buttons map to indices A=0, X=1, Y=2, B=3.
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
            {
                // The AI also loses bin switching during a power-up but keeps its other updates.
                if (!(isBinLocked) && !(isBinHelped))
                {
                    ai.UpdateBinSwitch(gameTime);
                }

                ai.Update(gameTime);
            }

            // Runs last so the pad state read above stays the frame's current state until the base
            // refreshes it.
            base.Update(gameTime);
        }
    }
}
