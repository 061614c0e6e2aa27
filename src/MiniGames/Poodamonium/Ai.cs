using System;
using DreamEngine;
using Microsoft.Xna.Framework;
namespace SelnoVia.MiniGames.Poodamonium
{
    /// <summary>
    /// The ai struct for the AI players
    /// </summary>
    class Ai
    {
        #region member variables

        private const int INVALID_BUTTON = -1;
        private const float MIN_INTERVAL_TIME = 0.40f;
        private const float MAX_INTERVAL_TIME = 0.75f;
        private const float DEFAULT_BASH_TIME = 0.065f;
        /// <summary>
        /// Chance per wrong-answer opportunity; it only applies while some player errors remain
        /// unconsumed.
        /// </summary>
        private const float ERROR_CHANCE = 0.2f;
        private Random rand;
        private Player player;
        private Timer timer;
        private Timer bashTimer;
        private ButtonSequenceGenerator generator;
        private ButtonBash bash;
        // random interval between a min and max for button pressing
        private float interval;
        private float bashTime;
        /// <summary>
        /// Starts at the default until a player reports an average bash time.
        /// </summary>
        private float bestBashTimeAverage = DEFAULT_BASH_TIME;
        /// <summary>
        /// One slot per player number 1 to 4; a zero slot means that player has not reported yet.
        /// </summary>
        private float[] pAverages;
        private int playerErrorCount; 
        #endregion

        #region constructor

        public Ai(Player player, ButtonSequenceGenerator generator, Random rand, ButtonBash bash)
        {
            this.bash = bash;
            this.rand = rand;
            this.generator = generator;
            this.player = player;
            timer = new Timer();
            bashTimer = new Timer();
            timer.IsLooping = true;
            bashTimer.IsLooping = true;
            timer.Start();
            bashTimer.Start();
            resetTiming();
            resetBashTiming();
            // Each human error lets the AI make one mistake, so its accuracy tracks the players it
            // competes with.
            player.Game.OnPlayerError += delegate { playerErrorCount++; };
            player.Game.OnNotifyAverageBashTime += new PoodamoniumGame.OnPlayerNotficationEvent(setBestBashTimeAverage);
            pAverages = new float[4];
        }
        #endregion

        #region member methods
        /// <summary>
        /// The update method for the ai
        /// </summary>
        /// <param name="gameTime">The game time</param>
        public void Update(GameTime gameTime)
        {
            // only start timer when intersecting a generator, else don't
            // this stops AI from magically escaping when it shouldn't
            
            if (!getTorchIntersectState())
            {
                // Keeps the interval timer at zero while the torch is off every unused button, so
                // a press can only happen after a full interval spent on a button.
                resetTiming();
            }
            
            timer.Update(gameTime);
            bashTimer.Update(gameTime);

            // Because the timer loops and is reset here, presses come at most once per 0.40 to
            // 0.75 seconds.
            if (timer.Seconds >= interval)
            {
                // only press the button when you are meant to
                if (player.Direction < 0)
                {
                    int pressButton = getNextButton();
                    
                    if (pressButton != INVALID_BUTTON)
                    {
                        player.OnButtonPressed(pressButton);
                    }
                }
                // set a new random interval
                resetTiming();
            }
            
            // Bashing runs on its own timer so it can go much faster than sequence presses;
            // Direction > 0 and Direction < 0 pick bashing or the sequence, never both at once.
            if (player.Direction > 0 && bash.Enabled && bashTimer.Seconds > this.bashTime)
            {
                // Alternates the two bash buttons using the press count kept by the bash logic.
                if (bash.BtnPressedCount == 0)
                {
                    player.OnButtonPressed(bash.Button1);
                }
                else
                {
                    player.OnButtonPressed(bash.Button2);
                }
                // reset the bash timing
                resetBashTiming();
            }
            
        }

        /// <summary>
        /// Checks if any of the button sequences from the generator intersect
        /// with the player's torch
        /// </summary>
        /// <returns>True or false depending on whether or not the torch is
        /// is intersecting one of the button sequences from the generator</returns>
        private bool getTorchIntersectState()
        {
            bool state = false;
            foreach (ButtonSequence seq in generator.ButtonSequences)
            {
                foreach (Button button in seq.Buttons)
                {
                    // Buttons already used do not count, so a sequence that is fully cleared stops
                    // holding the timer.
                    if (button.Box.Intersects(player.TorchBox) && !(button.IsUsed))
                    {
                        state = true;
                        break;
                    }
                }

                if (state)
                {
                    break;
                }
            }
            return state;
        }

        /// <summary>
        /// Gets the next button for the AI to check on button logic
        /// </summary>
        /// <returns>The next button</returns>
        private int getNextButton()
        {
            int nextButton = INVALID_BUTTON;
            ButtonSequence seq = null;
            foreach(ButtonSequence candidate in generator.ButtonSequences)
            {
                // Only the first sequence whose obstacle is not yet used is the target; later ones
                // are ignored until it is done.
                if (!(candidate.IsObstacleUsed)) 
                {
                    seq = candidate;
                    break;
                }
            }

            if (seq == null)
            {
                return nextButton;
            }

             // Scans from the end of the list, so the last unused button in the list is taken as
             // the next one expected.
             for (int i = seq.Buttons.Count - 1; i >= 0; i--)
                {
                    Button button = seq.Buttons[i];
                    if (!(button.IsUsed))
                    {
                        nextButton = getAnswer(button.Id);
                        break;
                    }
                } 

            return nextButton;
        }

        /// <summary>
        /// Get the next ai answer for the button sequence, allows for
        /// random chance of errors if player has errors
        /// </summary>
        /// <param name="correctAnswer">The correct button</param>
        /// <returns>Returns the correct answer or a wrong answer</returns>
        private int getAnswer(int correctAnswer)
        {
            int answer = correctAnswer;

            // A mistake uses up one recorded player error; with no errors left the AI always
            // answers correctly.
            if (playerErrorCount > 0 && rand.NextDouble() < ERROR_CHANCE)
            {
                // Picks from buttons 0 to 3 until it differs from the correct one, so the answer
                // is always wrong when this branch runs.
                while (answer == correctAnswer)
                {
                    answer = rand.Next(0, 4);
                }
                playerErrorCount--;
            }

            return answer;
        }

        /// <summary>
        /// Event Handler for getting the best average bash time from the 
        /// bash button logic class
        /// </summary>
        /// <param name="pnumber">The player number</param>
        /// <param name="value">The best average</param>
        private void setBestBashTimeAverage(int pnumber, float value)
        {
            // pnumber is 1-based. Half the reported average is stored, for example 0.2 becomes
            // 0.1.
            pAverages[pnumber - 1] = value / 2;

            // 10 is a ceiling that any real average beats; if every slot is zero the best time
            // becomes 10.
            float smallest = 10;

            foreach (float average in pAverages)
            {
                if (average != 0)
                {
                    if (average < smallest)
                    {
                        smallest = average;
                    }
                }
            }
            // Uses the fastest reported average across all players.
            bestBashTimeAverage = smallest; 
        }

        /// <summary>
        /// resets the bash timer
        /// </summary>
        private void resetBashTiming()
        {
            bashTimer.Reset();
            // The lower bound is 1.5 times the best average and the upper bound is 0.145. With a
            // best of 0.065 the range is 0.0975 to 0.145, so the AI stays a little slower than the
            // fastest player.
            bashTime = CalculationHelper.RandomBetween(bestBashTimeAverage * 1.5f, (DEFAULT_BASH_TIME + 0.08f), rand);
        }

        /// <summary>
        /// Resets the interval timer for the ai methd
        /// </summary>
        private void resetTiming()
        {
            // Assigned before the reset, so every new interval starts from zero elapsed time.
            interval = CalculationHelper.RandomBetween(MIN_INTERVAL_TIME, MAX_INTERVAL_TIME, rand);
            timer.Reset();
        }
        #endregion
    }
}
