/*
 * Base screen for the minigames. It runs a three-step countdown before play and resumes paused
 * music after a pause. When a subclass calls DeclareWinner, it records the result into the
 * optional RoundData and fades in the results. After a button press or the display time, it either
 * returns to the main menu or has the subclass restart. Update fades introAlpha and steps
 * introIndex, and Draw uses the same two values to show the countdown sprite. The inherited state
 * field is shared by both methods: it moves from CountDown to Playing here and to ChooseWinner in
 * DeclareWinner.
 */
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SpriteSheetRuntime;
using System;
using System.Collections.Generic;

namespace SelnoVia
{
    /// <summary>
    /// Subclasses implement RestartGame and call DeclareWinner when play ends; the countdown and
    /// the end sequence are handled here.
    /// </summary>
    public abstract class MiniGame : MiniGameScreen
    {
        /// <summary>
        /// The colors each player will be
        /// </summary>
        private static Color[] playerColors = new Color[] 
        { 
            new Color(89, 135, 212), 
            new Color(231, 69, 82), 
            new Color(137, 211, 90),
            new Color(229, 222, 71) 
        };

        /// <summary>
        /// Number of countdown steps; once introIndex reaches this value, no further countdown step
        /// runs.
        /// </summary>
        private const int MAX_CHARACTERS = 3;
        /// <summary>
        /// Index of the countdown sprite in the global sheet: sprites 0, 1 and 2 are shown during
        /// CountDown, and the index stops at 3.
        /// </summary>
        private int introIndex;
        private const float CHARACTER_FADE_SPEED = 0.009f;
        /// <summary>
        /// Opacity of the current countdown sprite. It drops by CHARACTER_FADE_SPEED each update
        /// outside Intro and resets to 1 when a step begins, so going from 1.0 to 0.5 at 0.009 per
        /// update takes about 56 updates per step.
        /// </summary>
        private float introAlpha = 1.0f;
        private SpriteSheet spriteSheet;
        /// <summary>
        /// Seconds the results stay on screen before exitOrRestart runs by itself.
        /// </summary>
        private const float WINNER_DISPLAY_TIME = 10f;
        private Timer exitTimer = new Timer();
        private Texture2D pixel;
        private List<int> finalWinnersList = new List<int>();
        private SoundEffect countDownSound, finalCountDownSound;
        private Transition transition;
        private EndGameDisplay endDisplay;
        private GameStateEffects gameStateEffects = new GameStateEffects();
        protected PlayerStateEffects playerStateEffects = new PlayerStateEffects();
        protected ContinueGraphic continueGraphic;
        protected RoundData roundData;
        /// <summary>
        /// Set only when the final round of a set is declared, so exitOrRestart goes back to the
        /// menu instead of restarting.
        /// </summary>
        private bool isLastRound;
        private bool isStarted;

        /// <summary>
        /// True when results go to a RoundData with more than one round left; passed to the end
        /// display with the winners.
        /// </summary>
        private bool isUsingRounds;
        /// <summary>
        /// Started when the game is paused; Update resumes paused music once it reports more than
        /// two seconds.
        /// </summary>
        private Timer pauseTimer;
        /// <summary>
        /// Makes sure the results overlay starts fading in only once per game.
        /// </summary>
        private bool isFadeIn;

        public MiniGame(int[] playerNumbers, RoundData roundData)
            : base(playerNumbers)
        {
            transition = new Transition();
            endDisplay = new EndGameDisplay();
            pauseTimer = new Timer();
            continueGraphic = new ContinueGraphic();
            this.roundData = roundData;
        }

        public override void LoadContent()
        {
            spriteSheet = GameContent.GlobalSheet;
            pixel = GameContent.Dot;
            countDownSound = SoundContent.CountDownSound;
            finalCountDownSound = SoundContent.FinalCountDownSound;
            gameStateEffects.LoadContent(content);
            playerStateEffects.LoadContent(content);
            transition.LoadContent(pixel);
            endDisplay.LoadContent(content);

            if (roundData != null)
            {
                roundData.LoadContent(spriteSheet);
            }
            MusicPlayer.PlayGameSong(this);
            base.LoadContent();
        }

        public override void Initialize()
        {
            gameStateEffects.Initialize();
            // LoadContent passes this manager to several components, so Initialize must run before
            // LoadContent.
            content = new ContentManager(ScreenManager.Game.Services, "Content");
            base.Initialize();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex = PlayerIndex.One;
            // Pausing stops sounds and music and starts pauseTimer; Update advances that timer
            // only while this screen is active, and resumes the music after two seconds.
            if (input.IsPauseGame(null))
            {
                SoundPlayer.PauseSounds();
                MusicPlayer.Pause();
                ScreenManager.AddScreen(new PauseMenu(), null);
                pauseTimer.Start();
            }
            // The continue press is accepted only once the overlay reaches half opacity, the same
            // threshold Draw uses to show the continue graphic.
            if (input.IsNewButtonPress(Buttons.A, null, out playerIndex) && state == States.ChooseWinner && transition.Alpha >= 0.5f)
            {
                SoundPlayer.PlaySound(SoundContent.SelectSound);
                exitOrRestart();
            }
            base.HandleInput(input);
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        private void exitOrRestart()
        {
            MusicPlayer.ResetSpeed();
            ScreenManager.RemoveBackgrounds();
            // Stops vibration on all four controllers so no rumble carries into the next screen.
            for (int i = 0; i < 4; i++)
            {
                GamePad.SetVibration((PlayerIndex)i, 0f, 0f);
            }
            // Without round data the game is a single match, and after the last round the set is
            // over; both cases return to the main menu. Otherwise the subclass restarts for the
            // next round.
            if (roundData == null || isLastRound)
            {
                SoundPlayer.ClearSounds();
                MusicPlayer.PlayMenuSong();
                LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new MainMenu() });
            }
            else
            {
                SoundPlayer.ClearSounds();
                RestartGame();
            }
        }

        protected abstract void RestartGame();

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (IsActive)
            {
                continueGraphic.Update(gameTime);
                pauseTimer.Update(gameTime);
                if (pauseTimer.Seconds > 2f)
                {
                    if (MediaPlayer.State == MediaState.Paused)
                    {
                        MusicPlayer.Resume();
                    }
                    pauseTimer.Reset();
                }
                // The transition is advanced only while below 0.8 alpha, so the fade holds at
                // about that level.
                if (transition.Alpha < 0.8f)
                {
                    transition.Update();
                }

                exitTimer.Update(gameTime);
                gameStateEffects.Update(gameTime);
                playerStateEffects.Update(gameTime);
                // Reachable only after DeclareWinner starts exitTimer; leaves automatically after
                // WINNER_DISPLAY_TIME if nobody presses A.
                if (exitTimer.Seconds >= WINNER_DISPLAY_TIME) { exitOrRestart(); }
                // Two seconds into the results, the black overlay begins fading in once.
                if (exitTimer.Seconds > 2f && !isFadeIn)
                {
                    transition.TransitionIn(0.02f);
                    isFadeIn = true;
                }
                // The fade runs whenever the state is not Intro, including during Playing, where
                // the last countdown sprite keeps fading out.
                if (state != States.Intro) { introAlpha -= CHARACTER_FADE_SPEED; }
                if (state == States.CountDown)
                {
                    // The first countdown sound plays on the first CountDown update, for sprite 0.
                    if (!isStarted)
                    {
                        SoundPlayer.PlaySound(countDownSound);
                        isStarted = true;
                    }
                    //display a new number every half second
                    if (introAlpha <= 0.5f && introIndex != MAX_CHARACTERS)
                    {
                        // At introIndex 0 and 1 a regular beep plays and the index advances. At 2
                        // the final sound plays, play begins and the index becomes 3, which ends
                        // the countdown.
                        if (introIndex != 2)
                        {
                            SoundPlayer.PlaySound(countDownSound);
                        }
                        else
                        {
                            SoundPlayer.PlaySound(finalCountDownSound);
                            state = States.Playing;
                        }
                        introAlpha = 1.0f;
                        if (introIndex < MAX_CHARACTERS) { introIndex++; }
                    }
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Null means nobody won, one entry is a single winner, and more than one is a draw; only a
        /// single winner triggers the game-over effect.
        /// </summary>
        protected void DeclareWinner(List<int> winnersList)
        {
            //tell the gamestate effects that the game is over
            if (winnersList != null && winnersList.Count == 1)
            {
                gameStateEffects.RunGameOver();
            }
            if (roundData != null)
            {
                // Rounds equal to 1 is treated as the final round: the result is recorded and the
                // set's overall winners are shown instead of this game's.
                if (roundData.Rounds == 1)
                {
                    declareRoundsWinner(winnersList);
                    return;
                }
                else
                {
                    // More rounds remain, so the end display is told these results belong to a
                    // round set.
                    isUsingRounds = true;
                    finalWinnersList = winnersList;
                }
            }

            //write down each players results for the game
            if (winnersList != null)
            {
                finalWinnersList = winnersList;

                if (winnersList.Count == 1)
                {
                    //if there is a round instance, send results
                    if (roundData != null)
                    {
                        roundData.AddWinOrLoseResult(winnersList[0]);
                    }
                }
                else
                {
                    //if there is a round instance, send results
                    if (roundData != null)
                    {
                        roundData.AddDrawResult(winnersList);
                    }
                }
            }
            else if (roundData != null)
            {
                //if there is a round instance, send no null data (no one wins)
                roundData.AddWinOrLoseResult(-2);
            }

            // ChooseWinner enables the continue input and the round drawing. Starting exitTimer
            // begins the overlay fade and the automatic exit in Update.
            state = States.ChooseWinner;
            exitTimer.Start();
        }

        /// <summary>
        /// Records the last round's result the same way DeclareWinner does, with -2 for no winner.
        /// It then replaces the winners with the set totals from RoundData and marks the set
        /// finished.
        /// </summary>
        private void declareRoundsWinner(List<int> winners)
        {
            if (winners == null)
            {
                roundData.AddWinOrLoseResult(-2);
            }
            else if (winners.Count == 1)
            {
                roundData.AddWinOrLoseResult(winners[0]);
            }
            else
            {
                roundData.AddDrawResult(winners);
            }

            finalWinnersList = roundData.GetWinners();
            isLastRound = true;
            state = States.ChooseWinner;
            exitTimer.Start();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            // Once the countdown has begun, the black overlay and the current countdown sprite are
            // drawn, using the index and alpha set by Update.
            if (!state.Equals(States.Intro))
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                transition.Draw(spriteBatch, Color.Black);
                spriteBatch.Draw(spriteSheet.Texture, new Vector2(450, 250), spriteSheet.SourceRectangle(introIndex), new Color(Color.White, introAlpha));
                spriteBatch.End();
            }
            // Game-state effects are drawn only while the overlay is above 0.2 alpha.
            if (transition.Alpha > 0.2f)
            {
                gameStateEffects.Draw(spriteBatch, gameTime);
            }
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            if (roundData != null && state.Equals(States.ChooseWinner))
            {
                roundData.Draw(spriteBatch, transition.Alpha);
            }
            endDisplay.Draw(spriteBatch, isUsingRounds, finalWinnersList, transition.Alpha, state);
            if (state == States.ChooseWinner && transition.Alpha >= 0.5f)
            {
                continueGraphic.Draw(spriteBatch, Color.White);
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Gets one of the four player colors based on the number passed in
        /// </summary>
        public static Color GetPlayerColor(int number)
        {
            // Player numbers start at 1, so player 1 reads index 0; a number outside the array's
            // range throws.
            return playerColors[number - 1];
        }

        public static string getPlayerName(int playerNumber, bool isAi)
        {
            if (isAi)
            {
                return "com";
            }
            SignedInGamer signedInGamer = null;
            string playerName = "guest " + playerNumber;
            try
            {
                // Any failure looking up the signed-in gamer falls back to the guest name.
                signedInGamer = Gamer.SignedInGamers[(PlayerIndex)(playerNumber - 1)];
            }
            catch
            {
                signedInGamer = null;
            }
            if (signedInGamer != null)
            {
                playerName = signedInGamer.Gamertag.ToLower();
            }
            // Names longer than seven characters are cut to seven and followed by an ellipsis, so
            // "guest 12" becomes "guest 1...".
            if (playerName.Length > 7)
            {
                playerName = playerName.Substring(0, 7);
                playerName += "...";
            }
            return playerName;
        }

        public static void UpdateColors(Color[] newColors)
        {
            // Replaces the array read by every later GetPlayerColor call, so player numbers must
            // stay within the new array's length.
            playerColors = newColors;
        }
    }
}
