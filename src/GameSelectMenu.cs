/*
 * Shows a three-game carousel that the players step through with wrap-around to choose a game.
 * HandleInput moves selectionIndex within 0..2 on left or right presses, and on a menu select
 * passes it to a new Lobby screen. Draw works out the two neighbour indexes from selectionIndex
 * every frame. It draws the selected thumbnail large between its grey neighbours, then a
 * description image. In trial mode only index 0 can be started, and every other index shows
 * description 3 instead.
 */
using SelnoVia.MiniGames;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelnoVia.MiniGames.Carnundrum;
using SelnoVia.Tools;
using Microsoft.Xna.Framework.GamerServices;

namespace SelnoVia
{
    /// <summary>
    /// The Game Selection Menu screen
    /// </summary>
    public class GameSelectMenu : MenuScreen
    {
        #region member variables

        private Arrow leftArrow;
        private Arrow rightArrow;
        /// <summary>
        /// Stays within 0..2 and starts at 0, so the first game is selected when the screen opens.
        /// </summary>
        private int selectionIndex;
        /// <summary>
        /// These start values match index 0 (previous wraps to 2, next is 1), but Draw overwrites
        /// both every frame before using them.
        /// </summary>
        private int previousIndex = 2;
        private int nextIndex = 1;
        #endregion

        #region constructor

        public GameSelectMenu() : base("")
        {
            // The 270 and 90 degree rotations point the two arrows opposite ways, and their x
            // positions of 470 and 815 put them on either side of the centre thumbnail drawn from
            // x 500.
            leftArrow = new Arrow(MathHelper.ToRadians(270),1,
                new Vector2(470, 140));
            rightArrow = new Arrow(MathHelper.ToRadians(90), 1,
                new Vector2(815, 140));
        }
        #endregion

        #region member methods
        public override void HandleInput(InputState input)
        {
            PlayerIndex? playerIndex;
            // Select is read before the direction presses, so a select arriving in the same frame
            // as a move starts the game that was highlighted before the move.
            if (input.IsMenuSelect(null, out playerIndex))
            {
                selectGame();
            }

            if (input.IsNewButtonPress(Buttons.DPadLeft, null, out playerIndex) ||
                input.IsNewButtonPress(Buttons.LeftShoulder, null, out playerIndex))
            {
                leftArrow.use();
                SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                // Moving left from 0 wraps to 2; otherwise it steps down, so 2 goes to 1 and 1
                // goes to 0.
                if (selectionIndex == 0)
                {
                    selectionIndex = 2;
                }
                else
                {
                    selectionIndex--;
                }
            }
            if (input.IsNewButtonPress(Buttons.DPadRight, null, out playerIndex) || 
                input.IsNewButtonPress(Buttons.RightShoulder, null, out playerIndex))
            {
                rightArrow.use();
                SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                // Moving right from 2 wraps to 0; otherwise it steps up, so 0 goes to 1.
                if (selectionIndex == 2)
                {
                    selectionIndex = 0;
                }
                else
                {
                    selectionIndex++;
                }
            }
            base.HandleInput(input);
        }

        /// <summary>
        /// Picks the currently selected game in the game selection menu
        /// </summary>
        protected void selectGame()
        {
            // In trial mode, any choice other than index 0 only plays the bad-event sound and the
            // menu stays open.
            if (Guide.IsTrialMode && selectionIndex != 0)
            {
                SoundPlayer.PlaySound(SoundContent.EventBadSound);
                return;
            }
            SoundPlayer.PlaySound(SoundContent.SelectSound);
            // The lobby receives the current selection index directly.
            ScreenManager.AddScreen(new Lobby(selectionIndex,4), null);
        }

        /// <summary>
        /// Event handler for when the user cancels the menu
        /// </summary> 
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            SoundPlayer.PlaySound(SoundContent.BackSound);
            ExitScreen();
        }

        /// <summary>
        /// Overridden empty event handler for a menu entry being selected
        /// </summary>
        /// <param name="entryIndex">Index of selected entry</param>
        /// <param name="playerIndex">Triggering player</param>
        protected override void OnSelectEntry(int entryIndex,
            PlayerIndex playerIndex)
        {
        }

        /// <summary>
        /// Overriden draw method for this screen
        /// </summary>
        /// <param name="gameTime">Current game time</param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            // The arrow animations advance here in Draw, so their timing follows draw calls.
            leftArrow.update(gameTime);
            rightArrow.update(gameTime);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(GameContent.TextBox, Vector2.Zero,
                new Color(Color.White, TransitionAlpha));

            Color selectedColor = new Color(Color.White, TransitionAlpha);

            #region Logic for the game select menu change animations
            // Neighbours wrap at both ends: with selectionIndex 0 this gives previous 2 and next
            // 1, and with 2 it gives previous 1 and next 0.
            previousIndex = selectionIndex - 1;
            nextIndex = selectionIndex + 1;
            if (previousIndex < 0)
            {
                previousIndex = 2;
            }
            if (nextIndex > 2)
            {
                nextIndex = 0;
            }
            #endregion

            #region Images for the game selection menu
            // The offset lowers the smaller side thumbnails to y 90, while the enlarged centre
            // thumbnail sits higher at y 45.
            float offset = 20f;
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                            new Vector2(200, 70 + offset),
                            GameContent.GlobalSheet.SourceRectangle("tn" + previousIndex),
                            new Color(Color.Gray, TransitionAlpha), 
                            0, Vector2.Zero, .85f, SpriteEffects.None, 0);
            // The star is drawn before the centre thumbnail in the same batch, so it appears
            // behind it.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                new Vector2(465, 15),
                GameContent.GlobalSheet.SourceRectangle("star"),
                new Color(Color.White, TransitionAlpha),
                0, Vector2.Zero, .95f, SpriteEffects.None, 0);
            // "tn" plus the index names the sheet region, so regions tn0 to tn2 must exist. The
            // selected one is drawn at scale 1.15 in full white, and the neighbours at 0.85 in
            // grey.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                new Vector2(500, 45),
                GameContent.GlobalSheet.SourceRectangle("tn" + selectionIndex),
                selectedColor, 0, Vector2.Zero, 1.15f, SpriteEffects.None, 0);
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                            new Vector2(835, 70+offset),
                            GameContent.GlobalSheet.SourceRectangle("tn" + nextIndex),
                            new Color(Color.Gray, TransitionAlpha), 
                            0, Vector2.Zero, .85f, SpriteEffects.None, 0);

                leftArrow.Draw(spriteBatch, TransitionAlpha);
                rightArrow.Draw(spriteBatch, TransitionAlpha);
                #endregion

            // Locked games in trial mode show description 3, so GameDescriptions needs at least
            // four entries.
            int descriptionIndex = selectionIndex;
            if (Guide.IsTrialMode && selectionIndex != 0)
            {
                descriptionIndex = 3;
            }
            // draw current game description
            spriteBatch.Draw(GameContent.GameDescriptions[descriptionIndex], 
                new Vector2(0,0), new Color(Color.White, TransitionAlpha));
            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion
    }
}
