/*
 * Plays a Wastefall player by raising the same player events that input would. UpdateBinSwitch
 * regularly looks at the first active litter piece, finds how many bin steps forward or backward
 * reach its type, and sometimes aims at a wrong type instead. It then spends those steps one per
 * switch tick. When a power-up spawns, Update waits a random reaction delay and presses the two
 * requested buttons with a random gap between them, sometimes pressing a wrong one. Phase changes
 * raise phaseScore, and an active Shutter raises error chances. Update advances all three timers,
 * while UpdateBinSwitch only reads them.
 */
using System;
using DreamEngine;
using Microsoft.Xna.Framework;

namespace SelnoVia.MiniGames.Wastefall
{
    public class Ai
    {
        private const float MIN_SWITCH_TIME = 0.15f, MAX_SWITCH_TIME = 0.35f;
        private const float MIN_EVAL_TIME = 0.4f, MAX_EVAL_TIME = 0.55f;
        /// <summary>
        /// Probability that an evaluation aims the bin at a wrong litter type.
        /// </summary>
        private const float SWITCH_ERROR_CHANCE = 0.35f;
        /// <summary>
        /// Base probability of pressing a wrong power-up button, before the Shutter and phaseScore
        /// additions in getButton.
        /// </summary>
        private const float BUTTON_ERROR_CHANCE = 0.2f;

        /// <summary>
        /// Added once per phase change. phaseScore has no cap, so delays and error chances keep
        /// growing with each phase.
        /// </summary>
        private const float PHASE_SCORE_INCREASE = 0.2f;

        private const float MIN_POWERUP_BTN_DELAY = 0.1f;
        private const float MAX_POWERUP_BTN_DELAY = 0.4f;
        private const float MIN_POWERUP_REACTION_DELAY = 0.35f;
        private const float MAX_POWERUP_REACTION_DELAY = 0.45f;

        private LitterStream stream;
        private Player player;
        private Random rand;
        private LitterBin bin;
        private Timer switchTimer, evaluationTimer, powerupTimer;
        private float evaluationTime, switchTime;
        private int moves;
        private bool isShutterActive;
        /// <summary>
        /// Copied from the power-up generator when a power-up spawns, so later changes to the
        /// generator don't affect a sequence already under way.
        /// </summary>
        private int button1, button2;
        private float powerupTime;
        /// <summary>
        /// False while waiting to press button1, true while waiting for button2. alertPowerup sets
        /// it back to false.
        /// </summary>
        private bool isOneButtonPressed;
        private float phaseScore;

        public Ai(Random rand, Player player, LitterStream stream, LitterBin bin)
        {
            this.player = player;
            this.rand = rand;
            this.stream = stream;
            this.bin = bin;
            this.evaluationTimer = new DreamEngine.Timer();
            this.switchTimer = new Timer();
            this.powerupTimer = new Timer();
            this.evaluationTimer.IsLooping = true;
            this.switchTimer.IsLooping = true;
            this.powerupTimer.IsLooping = true;
            // powerupTimer is left stopped here. Only alertPowerup starts it.
            this.evaluationTimer.Start();
            this.switchTimer.Start();

            this.setRandomSwitchTime();
            this.setRandomEvaluateTime();

            this.player.OnPowerUpSpawn += new Player.OnPowerUpEvent(alertPowerup);

            this.player.OnPhaseChange += (i, j) => 
                {
                    this.phaseScore += PHASE_SCORE_INCREASE;
                };

            this.player.OnNegativePowerUpBegin += new Player.OnPowerUpEvent(this.setShutterOn);
            this.player.OnPowerUpEnd += new Player.OnPowerUpEvent(this.setShutterOff);
        }

        /// <summary>
        /// A new spawn partway through a sequence restarts it from button1 with a fresh reaction
        /// delay.
        /// </summary>
        private void alertPowerup(object obj, object obj2)
        {
            this.isOneButtonPressed = false;
            this.powerupTimer.Reset();
            this.powerupTimer.Start();
            this.button1 = stream.PowerUpGenerator.Button1;
            this.button2 = stream.PowerUpGenerator.Button2;
            this.setRandomPowerupTime(false);
        }

        public void Update(GameTime gameTime)
        {
            // The first expiry presses button1 and switches to the shorter gap delay. The second
            // presses button2 and stops the timer, so no further presses happen until the next
            // spawn.
            if (this.powerupTimer.Seconds > this.powerupTime)
            {
                if (!this.isOneButtonPressed)
                {
                    this.powerupTimer.Reset();
                    this.isOneButtonPressed = true;
                    this.player.OnButtonPressed.Invoke(this.getButton(this.button1));
                    this.setRandomPowerupTime(true);
                }
                else
                {
                    this.player.OnButtonPressed.Invoke(this.getButton(this.button2));
                    this.powerupTimer.Reset();
                    this.powerupTimer.Stop();
                }
                
            }
            // The timers advance after the checks, so each check sees the time reached at the
            // previous frame.
            this.powerupTimer.Update(gameTime);
            this.evaluationTimer.Update(gameTime);
            this.switchTimer.Update(gameTime);
        }

        public  void UpdateBinSwitch(GameTime gameTime)
        {
            
            // Only one bin step is taken per tick, so a two-step move takes two switch intervals.
            if (this.switchTimer.Seconds > this.switchTime)
            {
                this.executeMoves();
                this.setRandomSwitchTime();
                this.switchTimer.Reset();
            }
            if (this.evaluationTimer.Seconds > this.evaluationTime)
            {
                LitterPiece next = this.getNextPiece();
                // Returning before the reset keeps the evaluation timer past its limit, so the
                // next call tries again instead of waiting a full interval.
                if(next == null)
                {
                    return;
                }
                this.evaluateNextMove(next);
           
                this.setRandomEvaluateTime();
                this.evaluationTimer.Reset();
            }
        }

        /// <summary>
        /// Returns the first list element if it is active, otherwise the first active piece in the
        /// list. Returns null for an empty list, a null first element, or no active pieces.
        /// </summary>
        private LitterPiece getNextPiece()
        {
            LitterPiece lp = null;
            if (this.stream.ActivePieces.Count >= 1 && this.stream.ActivePieces[0] != null)
            {
                if (!this.stream.ActivePieces[0].IsActive)
                {
                    foreach (LitterPiece l in this.stream.ActivePieces)
                    {
                        if (l.IsActive)
                        {
                            lp = l;
                            break;
                        }
                    }
                }
                else
                {
                    lp = this.stream.ActivePieces[0];
                }
            }
            return lp;
        }

        private void evaluateNextMove(LitterPiece lp)
        {
            int type = (int)lp.Type;
            // When the bin already matches, pending moves are cleared so the AI stops switching.
            if (type == (int)this.bin.Type)
            {
                this.moves = 0;
                return;
            }
            float errorchance = SWITCH_ERROR_CHANCE;
            if (this.isShutterActive)
            {
                // Above 1, and NextDouble is always below 1, so under Shutter every evaluation
                // aims at a wrong type.
                errorchance = 2f;
            }
            if (this.rand.NextDouble() <= errorchance)
            {
                int sType = type;
                while (sType == type)
                {
                    // Next(0, 3) yields 0, 1 or 2, and the loop redraws until the result differs
                    // from the real type.
                    sType = rand.Next(0, 3);
                }
                type = sType;
            }
            // Example: bin 0, target 3. Forward takes 3 steps (0, 1, 2, 3); backward takes 1 (0
            // wraps to 3). minus < plus, so moves becomes -1. On a tie the forward count is used.
            int plus = this.countMoves((int)this.bin.Type, type, 1);
            int minus = this.countMoves((int)this.bin.Type, type, -1);
            if (minus < plus)
            {
                // The sign holds the direction for executeMoves: positive means forward steps,
                // negative means backward steps.
                minus *= -1;
                this.moves = minus;
                return;
            }
            moves = plus;
        }

        /// <summary>
        /// Counts steps around a ring of four types, 0 to 3, wrapping at each end. end must lie in
        /// 0 to 3, or the loop never stops.
        /// </summary>
        private int countMoves(int start, int end, int direction)
        {
            int count = 0;
            while (true)
            {
               
                if (start < 0)
                    start = 3;
                if (start > 3)
                    start = 0;

                if (start == end)
                    break;

                start += direction;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Makes one bin switch per switch tick and moves the count one step toward zero, so
        /// several switches are spread over time. The bin wires OnPreviousBin to its next type
        /// and OnNextBin to its previous one, so a forward move is raised as OnPreviousBin.
        /// </summary>
        private void executeMoves()
        {
           if(this.moves == 0){
               return;
           }
           if(this.moves > 0){
               this.player.OnPreviousBin.Invoke();
                 this.moves--;
               return;
           }
           this.player.OnNextBin.Invoke();
           this.moves++;
        }

        private void setRandomSwitchTime()
        {
            this.switchTime = CalculationHelper.RandomBetween(MIN_SWITCH_TIME, MAX_SWITCH_TIME, rand);
        }

        private void setRandomEvaluateTime()
        {
            this.evaluationTime = CalculationHelper.RandomBetween(MIN_EVAL_TIME, MAX_EVAL_TIME, rand);
        }

        private void setRandomPowerupTime(bool isButtonDelay)
        {
            if(isButtonDelay)
            {
                // The gap between the two presses. Example: after two phase changes phaseScore is
                // 0.4, so the gap ranges from 0.1 to 0.5 seconds.
                this.powerupTime = CalculationHelper.RandomBetween(MIN_POWERUP_BTN_DELAY, MAX_POWERUP_BTN_DELAY + phaseScore/4, rand);
            }
            else
            {
                // At phaseScore 0 the reaction delay is 0.35 to 0.45 seconds.
                this.powerupTime = CalculationHelper.RandomBetween(MIN_POWERUP_REACTION_DELAY, MAX_POWERUP_REACTION_DELAY + phaseScore, rand);
            }
            
        }

        /// <summary>
        /// Only a Shutter changes the flag; other negative power-ups leave it unchanged.
        /// </summary>
        private void setShutterOn(PowerUp powerUp, Player player)
        {
            if (powerUp is Shutter)
            {
                this.isShutterActive = true;
            }
        }

        private void setShutterOff(PowerUp powerUp, Player player)
        {
            if (powerUp is Shutter)
            {
                this.isShutterActive = false;
            }
        }

        /// <summary>
        /// Example: with Shutter active and phaseScore at 0.4, the wrong-button chance is 0.2 + 0.5
        /// + 0.04 = 0.74. A wrong button is redrawn from 0 to 3 until it differs from the correct
        /// one.
        /// </summary>
        private int getButton(int correctButton)
        {
            int button = correctButton;
            float shutterButtonIncrease = 0f;
            if (this.isShutterActive)
            {
                shutterButtonIncrease = 0.5f;
            }
            float chance = BUTTON_ERROR_CHANCE + shutterButtonIncrease;
            if(rand.NextDouble() < chance + this.phaseScore/10f)
            {
                while(button == correctButton)
                {   
                    button = rand.Next(0, 4);
                }
            }
            return button;
        }
    }
}
