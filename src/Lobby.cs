/*
 * Lobby screen where players join slots, pick a tint with a color picker and set a round count
 * before the chosen mini-game is loaded. Input goes through HandleInput and the base class, which
 * calls back into requestSlot, requestBegin, cancelButtonPressed and the slot events. A start
 * request reaches newGame with the player list, and that first call only begins a countdown.
 * Update advances the countdown and, when it ends, calls newGame again with null, so the stored
 * players, picker colors and round count go to the game. While isCountingDown is set, most input
 * is blocked and Draw shows an overlay with the countdown digit.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using SelnoVia.Tools;
using SelnoVia.MiniGames.Wastefall;
using DreamEngine;
using SelnoVia.MiniGames.Poodamonium;
using SelnoVia.MiniGames.Carnundrum;

namespace SelnoVia
{
    /// <summary>
    /// Lobby screen, used to choose players, change colors, start the mini-game.
    /// </summary>
    public class Lobby : LobbyScreen
    {
        private const int MAX_ROUNDS = 10;

        /// <summary>
        /// Values of gameType passed to the base constructor; newGame picks the mini-game by
        /// matching gameType against them.
        /// </summary>
        private const int WASTE_FALL = 0;
        private const int POODAMONIUM = 1;
        private const int CARNUNDRUM = 2;

        /// <summary>
        /// Shared by all slot sprites: jumpAnim plays during the countdown, idleAnim at all other
        /// times.
        /// </summary>
        private Animation jumpAnim;
        private Animation idleAnim;

        /// <summary>
        /// Both lists are indexed in step with the base slots array: entry i draws and tints slot
        /// i, and picker i is driven by gamepad i.
        /// </summary>
        private List<Sprite> slotSprites;
        private List<ColorPicker> pickers;

        private Arrow leftArrow;
        private Arrow rightArrow;

        /// <summary>
        /// Started by newGame and checked in Update; each time it passes a third of
        /// COUNT_DOWN_DURATION (about 0.78 s) the countdown moves on one step.
        /// </summary>
        private Timer countDownTimer = new Timer();
        private float COUNT_DOWN_DURATION = 2.35f;

        /// <summary>
        /// countdownIndex (0 to 2) names the digit sprite drawn during the countdown;
        /// countDownAlpha is the opacity of the black overlay, raised in Update.
        /// </summary>
        private bool isCountingDown = false;
        private int countdownIndex = 0;
        private float countDownAlpha = 0;

        /// <summary>
        /// Player list from the first newGame call, kept until the countdown ends and newGame runs
        /// again with null.
        /// </summary>
        private int[] storedPlayers;

        /// <summary>
        /// Round count chosen with left and right, kept between 1 and 5 by HandleInput; a value
        /// above 1 makes newGame pass RoundData to the game.
        /// </summary>
        private int rounds = 1;

        /// <summary>
        /// Constructor.
        /// </summary>        
        public Lobby(int gameType, int playerLimit) : base(gameType, playerLimit)
        {
            // Resets the static Choices flags shared by every ColorPicker before this lobby's
            // pickers are built, so flags from an earlier lobby do not carry over.
            for (int i = 0; i < ColorPicker.Choices.Length; i++)
            {
                ColorPicker.Choices[i] = false;
            }

            // X positions of the four pickers, one under each slot column.
            int[] positions = new int[] { 170, 430, 690, 951 };
            pickers = new List<ColorPicker>();

            for (int i = 0; i < 4; i++)
            {
                pickers.Add(new ColorPicker(new Vector2(positions[i], 310)));
            }

            // Rotations of 270 and 90 degrees point the arrows to either side of the round number
            // drawn at x 310.
            leftArrow = new Arrow(MathHelper.ToRadians(270), .8f, new Vector2(280, 623));
            rightArrow = new Arrow(MathHelper.ToRadians(90), .8f, new Vector2(340, 623));
            minSlots = 1;
            slotSprites = new List<Sprite>();
        }

        public override void LoadContent()
        {
            jumpAnim = new Animation(GameContent.WinAnimSheet, 10, 25, "1", false);
            idleAnim = new Animation(GameContent.LoseAnimSheet, 24, 20, "1", true);

            // Create slot sprites.
            for (int i = 0; i < slots.Length; i++)
            {
                // One sprite per base slot, all starting on the idle animation; later code indexes
                // slotSprites by slot index.
                slotSprites.Add(new Sprite());
                slotSprites[i].Play(idleAnim);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Update the slots.
            foreach (Sprite sprite in slotSprites)
            {
                sprite.Update(gameTime);
            }

            countDownTimer.Update(gameTime);

            leftArrow.update(gameTime);
            rightArrow.update(gameTime);

            // Fades the black overlay in by 0.004 per update while counting down, stopping once it
            // reaches 0.75.
            if (isCountingDown && countDownAlpha < 0.75f) countDownAlpha += 0.004f;

            // With countdownIndex at 0 and 1 this plays a tick and advances the digit. On the
            // third firing, about 2.35 s after newGame started the timer, it plays the final sound
            // and calls newGame(null) to load the game.
            if (countDownTimer.Seconds > COUNT_DOWN_DURATION / 3)
            {
                countDownTimer.Reset();

                if (countdownIndex < 2)
                {
                    SoundPlayer.PlaySound(SoundContent.CountDownSound);

                    countdownIndex++;

                    // Restarts the timer for the next digit; the final branch leaves it reset and
                    // does not restart it.
                    countDownTimer.Update(gameTime);
                    countDownTimer.Start();
                }
                else
                {
                    SoundPlayer.PlaySound(SoundContent.FinalCountDownSound);
                    newGame(null);
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Rounds and colors can only change before the countdown starts.
            if (!isCountingDown)
            {
                // A null player filter lets any connected gamepad change the round count.
                if (input.IsNewButtonPress(Buttons.LeftThumbstickRight, null, out playerIndex) || input.IsNewButtonPress(Buttons.DPadRight, null, out playerIndex))
                {
                    // Caps the count at 5: at 5, a right press is ignored with no arrow animation
                    // and no sound.
                    if (rounds < 5)
                    {
                        rightArrow.use();
                        rounds++;
                        SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                    }
                }

                if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, null, out playerIndex) || input.IsNewButtonPress(Buttons.DPadLeft, null, out playerIndex))
                {
                    if (rounds > 1)
                    {
                        leftArrow.use();
                        rounds--;
                        SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                    }
                }

                // Color selection.
                for (int i = 0; i < 4; i++)
                {
                    // Only pads whose slot value is above -1 and not RESERVED can move their
                    // picker, and pad i always controls picker i.
                    if (slots[i] > -1 && slots[i] != (int)UserState.RESERVED)
                    {
                        if (input.IsMenuUp((PlayerIndex)i))
                        {
                            pickers[i].Navigate(-1);
                        }

                        if (input.IsMenuDown((PlayerIndex)i))
                        {
                            pickers[i].Navigate(1);
                        }
                    }
                }
            }

            // Handle normal input.
            base.HandleInput(input);
        }

        /// <summary>
        /// Event that's called when someone presses X in the lobby.
        /// </summary>        
        public override void cancelButtonPressed(PlayerIndex playerIndex)
        {
            // Outside the countdown, cancel keeps the base behaviour; during it, cancel aborts the
            // countdown instead and leaves the slots filled.
            if (!isCountingDown)
            {
                base.cancelButtonPressed(playerIndex);
            }

            if (isCountingDown)
            {
                int index = 0;

                // Set all slots to play idle animation.
                foreach (int slot in slots)
                {
                    // Only slots with a value above 0 were switched to the jump animation in
                    // newGame, so only those go back to idle.
                    if (slot > 0)
                    {
                        slotSprites[index].Play(idleAnim);
                    }
                    index++;
                }

                // Clearing the timer and these three fields returns the screen to its
                // pre-countdown state, so a later start begins again at digit 0 with no overlay.
                countDownTimer.Reset();

                isCountingDown = false;
                countdownIndex = 0;
                countDownAlpha = 0;

                SoundPlayer.PlaySound(SoundContent.BackSound);
            }
        }

        protected override void requestBegin(int playerNumber)
        {
            // Start requests are ignored during the countdown, so the stored player list cannot
            // change before the game loads.
            if (!isCountingDown)
            {
                base.requestBegin(playerNumber);
            }
        }

        protected override void requestSlot(int playerNumber)
        {
            // Join requests are blocked during the countdown for the same reason.
            if (!isCountingDown)
            {
                base.requestSlot(playerNumber);
            }
        }

        public override void previousScreen()
        {
            SoundPlayer.PlaySound(SoundContent.BackSound);
            ExitScreen();
        }

        /// <summary>
        /// Loads the mini-game!
        /// </summary>        
        public override void newGame(int[] playerNumbers)
        {
            // First call?
            if (playerNumbers != null)
            {
                // First call, from the base class with the chosen players: it only starts the
                // countdown, and Update makes the second call that loads the game.
                SoundPlayer.PlaySound(SoundContent.CountDownSound);

                // Set all slots to play jump animation.
                int index = 0;
                
                foreach (int slot in slots)
                {
                    if (slot > 0)
                    {
                        slotSprites[index].Play(jumpAnim);
                    }
                    index++;
                }

                isCountingDown = true;

                countDownTimer.Start();
                // Kept for the second call, which receives null.
                storedPlayers = playerNumbers;
            }
            else
            {
                // Colors are gathered in picker order, so colors[i] belongs to slot i, and are
                // passed to MiniGame before the game object is built.
                playerNumbers = storedPlayers;

                // Update the player colors.
                Color[] colors = new Color[4];
                int i = 0;

                foreach (ColorPicker colorPicker in pickers)
                {
                    colors[i] = colorPicker.GetColor();
                    i++;
                }

                MiniGame.UpdateColors(colors);

                RoundData data = null;
                // A single round passes null; for example, rounds set to 3 gives new RoundData(3,
                // playerNumbers).
                if (rounds > 1)
                {
                    data = new RoundData(rounds, playerNumbers);
                }

                // Decide what minigame to load.
                switch (gameType)
                {
                    // Each case passes a new game to LoadingScreen.Load; a gameType that matches
                    // no case loads nothing and the lobby stays on screen.
                    case WASTE_FALL:
                        LoadingScreen.Load(ScreenManager, true, null,
                                           new WasteFallGame(playerNumbers, data));
                        break;
                    case POODAMONIUM:
                        LoadingScreen.Load(ScreenManager, true, null,
                                           new PoodamoniumGame(playerNumbers, data));
                        break;
                    case CARNUNDRUM:
                        LoadingScreen.Load(ScreenManager, true, null,
                                   new CarnundrumGame(playerNumbers, data));
                        break;
                }
            }
        }

        /// <summary>
        /// Event that's called when a slot is cleared.
        /// </summary>        
        protected override void OnSlotCleared(int who)
        {
            // Every slot that holds the value who goes back to the idle animation.
            SoundPlayer.PlaySound(SoundContent.ScoreMinusSound);
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == who)
                {
                    slotSprites[i].Play(idleAnim);
                }
            }
        }

        /// <summary>
        /// Event that's called when a slot is filled.
        /// </summary>        
        protected override void OnSlotFilled(int who)
        {
            // Same slot scan as OnSlotCleared, with a different sound; the filled slot starts on
            // idle.
            SoundPlayer.PlaySound(SoundContent.EventGoodSound);
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == who)
                {
                    slotSprites[i].Play(idleAnim);
                }
            }
        }

        /// <summary>
        /// Event that's called when the lobby doesn't have enough players needed to start..
        /// </summary>
        protected override void GameRequestDenied()
        {
            // Only a sound signals the refusal; the screen state is unchanged.
            SoundPlayer.PlaySound(SoundContent.ScoreMinusSound);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Everything on this screen is drawn in one alpha-blended batch, which is ended before
            // base.Draw runs.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            drawSlots(spriteBatch, gameTime);

            // Draw the bottom stick sprite.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(128, 602),
                             GameContent.GlobalSheet.SourceRectangle("bottom"), new Color(Color.White,
                             TransitionAlpha));

            // The overlay covers the full 1280 by 720 screen at countDownAlpha, and the digit
            // sprite named by countdownIndex is drawn on top of it.
            if (isCountingDown)
            {
                spriteBatch.Draw(GameContent.Dot, new Rectangle(0, 0, 1280, 720), new Color(Color.Black, countDownAlpha));
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(450, 250),
                                 GameContent.GlobalSheet.SourceRectangle(countdownIndex.ToString()), new Color(Color.White,
                                 TransitionAlpha));

            }

            drawBottomText(spriteBatch);

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws bottom text (scorpion stick thing).
        /// </summary>        
        private void drawBottomText(SpriteBatch spriteBatch)
        {
            // By default this is the start prompt; during the countdown it becomes a cancel prompt
            // with a different button sprite.
            string action = "play";
            string buttonToPress = "button_start";

            if (isCountingDown)
            {
                action = "cancel";
                buttonToPress = "button3";
            }

            // Press X to cancel/play.
            TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, "Press          to " + action,
                                        new Color(Color.Gray, TransitionAlpha),
                                        new Color(Color.Yellow, TransitionAlpha),
                                        1f, 0f,
                                        new Vector2(950, 625));

            // Buttons X and START button sprite.
            Vector2 position = new Vector2(920, 610);

            // The cancel button sprite sits 10 px further left and 2 px higher than the start
            // button sprite.
            if (isCountingDown)
            {
                position = new Vector2(910, 608);
            }

            // Scaled to .75 so the button sprite fits the run of blank spaces inside the prompt
            // text.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture, position,
                             GameContent.GlobalSheet.SourceRectangle(buttonToPress), new Color(Color.White, TransitionAlpha), 0, Vector2.Zero, .75f, new SpriteEffects(), 0);

            // The round selector is hidden during the countdown, matching the input lock in
            // HandleInput.
            if (!isCountingDown)
            {
                // "Rounds 1", etc.
                TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, "Rounds ",
                                        new Color(Color.Black, TransitionAlpha),
                                        new Color(Color.Pink, TransitionAlpha),
                                        1f, 0f,
                                        new Vector2(200, 625));

                TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, rounds.ToString(),
                                            new Color(Color.Black, TransitionAlpha),
                                            new Color(Color.White, TransitionAlpha),
                                            1f, 0f,
                                            new Vector2(310, 625));

                leftArrow.Draw(spriteBatch, TransitionAlpha);
                rightArrow.Draw(spriteBatch, TransitionAlpha);
            }
        }

        /// <summary>
        /// Draws slots.
        /// </summary>        
        private void drawSlots(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Slots are laid out left to right, 250 px apart (x 130, 380, 630, 880 for four
            // slots). yOffset goes 70, 60, 50, 40 and is passed to each picker's Draw.
            float xStart = 130;

            float yOffset = 70;

            for (int i = 0; i < slots.Length; i++)
            {
                bool drawCharacter = false;

                // Draw this slot's character?
                if (slots[i] != (int)UserState.EMPTY && slots [i] != (int)UserState.RESERVED)
                {
                    // Empty and reserved slots show the join prompt instead of a character.
                    drawCharacter = true;
                }

                Vector2 characterPosition = new Vector2(xStart + 25, 125);
                Color col = new Color(Color.White, TransitionAlpha);

                // Background shape.
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(xStart, 78),
                                 GameContent.GlobalSheet.SourceRectangle("section"), new Color(Color.White,
                                 TransitionAlpha));

                // Character sprite.
                if (drawCharacter)
                {
                    // The character is tinted with its picker's current color, so a change shows
                    // at once; the name drawn below uses the 1-based slot number i + 1.
                    col = new Color(pickers[i].GetColor(), TransitionAlpha);

                    slotSprites[i].Draw(spriteBatch, new Rectangle((int)characterPosition.X, (int)characterPosition.Y, 200, 420), col);

                    // Colour changer.
                    if (!isCountingDown)
                    {
                        // Pickers are hidden during the countdown, when they cannot be changed.
                        pickers[i].Draw(spriteBatch, gameTime, TransitionAlpha, yOffset);
                    }

                    // Draw player name.
                    TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, MiniGame.getPlayerName(i + 1, false),
                                                new Color(Color.Gray, TransitionAlpha),
                                                new Color(Color.White, TransitionAlpha),
                                                1f, 0f,
                                                new Vector2(xStart + (GameContent.GlobalSheet.SourceRectangle("section").Width / 2), 110));
                }
                else
                {
                    // The join prompt shows only before the countdown; its button sprite scales
                    // with total game time through Pulsate.
                    if (!isCountingDown)
                    {
                        // Play an idle text in the center of the slot.
                        spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(xStart + 100, 330),
                                         GameContent.GlobalSheet.SourceRectangle("button0"), new Color(Color.White,
                                         TransitionAlpha), 0f, Vector2.Zero, CalculationHelper.Pulsate((float)gameTime.TotalGameTime.TotalSeconds), SpriteEffects.None, 0f);

                        TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, "Press",
                                            new Color(Color.Gray, TransitionAlpha),
                                            new Color(Color.Yellow, TransitionAlpha),
                                            1f, 0f,
                                            new Vector2(xStart + 120, 300));

                        TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, "to join",
                                                    new Color(Color.Gray, TransitionAlpha),
                                                    new Color(Color.Yellow, TransitionAlpha),
                                                    1f, 0f,
                                                    new Vector2(xStart + 120, 410));
                    }
                }

                yOffset -= 10;
                xStart += 250;
            }
        }
    }
}
