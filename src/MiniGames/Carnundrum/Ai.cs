/*
 * Plays a Carnundrum player by making the same vertical, horizontal and button calls on it that
 * input would. For the active category it works through the navigators from left to right,
 * counting how many downward steps reach each answer, sometimes aiming at a wrong answer and
 * sometimes stepping back up, and it submits after the last navigator. Random delays on two
 * looping timers pace every step. The player's OnNextCategory event reloads the category data and
 * clears the waiting state, and the shared game clock forces a submit at 40 seconds.
 */
using Microsoft.Xna.Framework;
using DreamEngine;

using System;
using System.Collections.Generic;

namespace SelnoVia.MiniGames.Carnundrum
{
    class Ai
    {
        // Move delays in seconds.
        private const float MIN_MOVE_DELAY = 0.2f;
        private const float MAX_MOVE_DELAY = 0.75f;

        // CPU behavior (percents).
        private const float FORGET_CHANCE = 0.55f;
        /// <summary>
        /// FORGET_CHANCE is the chance, per navigator, of aiming at a wrong answer; DOUBT_CHANCE is
        /// the chance, per step, of moving up instead of down.
        /// </summary>
        private const float DOUBT_CHANCE =  0.15f;

        // Delay when switching between categories.
        private const float MIN_NAV_SWITCH_DELAY = 0.5f;
        private const float MAX_NAV_SWITCH_DELAY = 1.0f;

        private Player player;
        private Random rand;

        private float moveDelay;
        private float navSwitchDelay;
        
        /// <summary>
        /// isWaiting is set on submit and cleared by setCategoryData; moves holds the steps left
        /// for navigator index, and -1 means none are planned yet.
        /// </summary>
        private bool isWaiting;
        private int index;
        private int moves = -1;

        private Timer moveTimer;
        private Timer navigatorSwitchTimer;
        /// <summary>
        /// Passed in from outside and only read here.
        /// </summary>
        private Timer gameClock;

        // Pick by category.
        private Category currentCategory;
        private List<int> currentAnswers;
        private List<int> currentMaxChoices;
        private List<int> currentPositions;
        /// <summary>
        /// currentState[i] becomes true once steps for navigator i are planned; executeCategoryMove
        /// only moves past a navigator whose flag is set.
        /// </summary>
        private List<bool> currentState;

        /// <summary>
        /// Constructor
        /// </summary>
        public Ai(Player player, Random rand, Timer gameClock)
        {
            this.gameClock = gameClock;
            this.rand = rand;
            this.player = player;
            navigatorSwitchTimer = new Timer();
            moveTimer = new Timer();
            navigatorSwitchTimer.IsLooping = true;
            moveTimer.IsLooping = true;

            moveTimer.Start();
            navigatorSwitchTimer.Start();
            

            player.OnNextCategory += setCategoryData;
            setCategoryData();
            setVerticalMoveDelay();
        }

        /// <summary>
        /// Sets category data.
        /// </summary>            
        private void setCategoryData()
        {
            // With no active category, the previous category data is kept.
            if (player.ActiveCategory == null) { return; }

            index = 0;
            isWaiting = false;
            moves = -1;

            currentCategory = player.ActiveCategory;
            currentAnswers = player.ActiveCategory.GetAnswers;
            currentPositions = new List<int>();
            currentMaxChoices = new List<int>();

            foreach (Navigator nav in player.ActiveCategory.Navigators)
            {
                currentMaxChoices.Add(nav.MaxChoices);
                currentPositions.Add(nav.Index);
            }

            currentState = new List<bool>();
            for (int i = 0; i < player.ActiveCategory.Navigators.Count; i++)
            {
                currentState.Add(false);
            }

            setNavSwitchDelay();
        }

        /// <summary>
        /// Allows the AI to play all by itself.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            moveTimer.Update(gameTime);
            navigatorSwitchTimer.Update(gameTime);

            // Moves right once the current navigator's steps are used up and the switch delay has
            // passed.
            if (!isWaiting && moves == 0 && navigatorSwitchTimer.Seconds >= navSwitchDelay)
            {
                executeCategoryMove();
            }

            // Time limit: at 40 seconds on the game clock, the AI submits whatever is selected.
            if (gameClock.Seconds >= 40 && !isWaiting)
            {
                submitAnswers();
            }

            if (navigatorSwitchTimer.Seconds > navSwitchDelay)
            { 
                // A moves value of -1 (new navigator) or 0 triggers planning for navigator index.
                // The return means the first step waits for the timers that setVerticalMoves just
                // reset.
                if (moves <= 0)
                {
                    setVerticalMoves();
                    currentState[index] = true;
                    return;
                }

                executeMoves();
            }
        }

        /// <summary>
        /// Executes vertical moves to answer a category.
        /// </summary>
        private void executeMoves()
        {
            if (moveTimer.Seconds > moveDelay)
            {
                // A doubt step goes up and adds one to moves, which counts the extra downward step
                // needed to undo it.
                if (rand.NextDouble() < DOUBT_CHANCE)
                {
                    player.OnVerticalDirection(-1);
                    moves++;
                }
                else
                {
                    player.OnVerticalDirection(1);
                    moves--;
                }

                // Both timers restart after every step, so the next step waits for the longer of
                // the two new random delays.
                setVerticalMoveDelay();
                setNavSwitchDelay();
            }
        }

        /// <summary>
        /// Executes horizontal navigator movement.
        /// </summary>
        private void executeCategoryMove()
        {
            if (currentState[index] && index < currentAnswers.Count - 1)
            {
                player.OnHorizontalDirection(1);
                index++;

                if (index == currentAnswers.Count - 1)
                {
                    // Reaching the last navigator returns without submitting, so its answer is
                    // still planned and entered before a later call submits.
                    return;
                }
            }

            if (index == currentAnswers.Count - 1)
            {
                submitAnswers();
            }
        }

        /// <summary>
        /// Fake-submit answers for AI user.
        /// </summary>
        private void submitAnswers()
        {
            // isWaiting blocks further submits until setCategoryData runs for the next category.
            player.OnButtonPressed((int)GameButtons.A);
            isWaiting = true;
        }

        /// <summary>
        /// Decides how many more moves the CPU code need to make to 
        /// reach their current answer.
        /// </summary>
        private void setVerticalMoves()
        {
            // How many moves away from current position 
            // the target is (in any direction)
            int moves = 0;

            int target = currentAnswers[index];
            int position = currentPositions[index];

            // Brain damage (forgetting which answer it was supposed to pick)
            if (rand.NextDouble() < FORGET_CHANCE)
            {
                int forgetTarget = target;
                while (forgetTarget == target)
                {
                    forgetTarget = rand.Next(0, currentMaxChoices[index] - 1);
                }
                target = forgetTarget;
            }

            // Counts only downward steps, with wraparound; for example, with 5 choices, position 3
            // and target 1, the path 4, 0, 1 gives 3 moves.
            while (target != position)
            {
                moves++;
                position++;

                // Wraparound to top.
                if (position > currentMaxChoices[index] - 1)
                {
                    position = 0;
                }
            }

            this.moves = moves;
            setVerticalMoveDelay();
        }

        /// <summary>
        /// Sets the vertical move delay.
        /// </summary>        
        private void setVerticalMoveDelay()
        {
            navigatorSwitchTimer.Reset();
            moveTimer.Reset();

            // The new delay is drawn between MIN_MOVE_DELAY and MAX_MOVE_DELAY using the shared
            // Random.
            moveDelay = CalculationHelper.RandomBetween(MIN_MOVE_DELAY, MAX_MOVE_DELAY, rand);
        }

        /// <summary>
        /// Time in seconds before the CPU is allow to navigate to the next category.
        /// </summary>        
        private void setNavSwitchDelay()
        {
            navSwitchDelay =
                CalculationHelper.RandomBetween(MIN_NAV_SWITCH_DELAY, MAX_NAV_SWITCH_DELAY, rand);
        }
    }
}
