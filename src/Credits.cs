using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia
{
    /// <summary>
    ///     Game credits screen.
    /// </summary>
    public class Credits : MenuScreen
    {
        int selectionIndex;
        /// <summary>
        /// Texts are indexed 0 to MAX, so with MAX = 6 there are seven entries, "creditstn0" to
        /// "creditstn6".
        /// </summary>
        const int MAX = 6;  // change with max number of texts (minus 1)

        /// <summary>
        /// These start values match selectionIndex 0; Draw recomputes both every frame anyway.
        /// </summary>
        int previousIndex = MAX; // intializes preveousIndex to last index.
        int nextIndex = 1;       // intializes next index to the second index.

        Arrow leftArrow;
        Arrow rightArrow;

        // Creates the navigation arrows
        public Credits()
            : base("")
        {
            // The arrows are rotated 270 and 90 degrees to point left and right beside the middle
            // box.
            leftArrow = new Arrow(MathHelper.ToRadians(270), 1, new Vector2(470, 140));
            rightArrow = new Arrow(MathHelper.ToRadians(90), 1, new Vector2(815, 140));
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The arrows are advanced from Draw, so their animation runs only while the screen is
            // being drawn.
            leftArrow.update(gameTime);
            rightArrow.update(gameTime);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(GameContent.TextBox, Vector2.Zero, new Color(Color.White, TransitionAlpha));

            Color color = new Color(Color.White, TransitionAlpha);

            // The neighbours wrap around: at index 0 the left box shows MAX, and at MAX the right
            // box shows 0.
            previousIndex = selectionIndex - 1; //sets previousIndex to one below selectionIndex.
            if (previousIndex < 0) previousIndex = MAX; //restarts count.

            nextIndex = selectionIndex + 1; // sets nextIndex to one above selection Index.
            if (nextIndex > MAX) nextIndex = 0; // restarts count.

            // Side boxes are drawn at 85% scale in gray and sit lower, so the middle box at 115%
            // stands out.
            float offset = 20;// Offsets the lower text boxes below the middle one.

            // Draws lower text box.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                            new Vector2(200, 70 + offset),
                            GameContent.GlobalSheet.SourceRectangle("creditstn" + previousIndex),
                            new Color(Color.Gray, TransitionAlpha), 0,
                            Vector2.Zero, .85f, SpriteEffects.None, 0);

            // Draws stars
            spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(465, 15), GameContent.GlobalSheet.SourceRectangle("star"),
                             new Color(Color.White, TransitionAlpha), 0,
                             Vector2.Zero, .95f, SpriteEffects.None, 0);

            // Draws middle text box.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                            new Vector2(500, 45),
                            GameContent.GlobalSheet.SourceRectangle("creditstn" + selectionIndex),
                            color, 0,
                            Vector2.Zero,1.15f,SpriteEffects.None, 0);

            // Draws upper text box.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                            new Vector2(835, 70 + offset),
                            GameContent.GlobalSheet.SourceRectangle("creditstn" + nextIndex),
                            new Color(Color.Gray, TransitionAlpha), 0,
                            Vector2.Zero,.85f, SpriteEffects.None, 0);

            // Draws arrows.
            leftArrow.Draw(spriteBatch, TransitionAlpha);
            rightArrow.Draw(spriteBatch, TransitionAlpha);

            // Draws credit descriptions.
            // CreditsDescriptions is indexed by selectionIndex, so it needs at least MAX + 1
            // entries.
            spriteBatch.Draw(GameContent.CreditsDescriptions[selectionIndex], Vector2.Zero, new Color(Color.White, TransitionAlpha));

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// On cancel, exit the credits.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            SoundPlayer.PlaySound(SoundContent.BackSound);
            ExitScreen();
        }

        /// <summary>
        /// Selecting anything does nothing.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            
        }
        /// <summary>
        /// Keeps the selection within the boundaries of the text count.
        /// </summary>
        public override void HandleInput(InputState input)
        {

            // A null controlling player means any connected pad can move the selection.
            PlayerIndex playerIndex;
            if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, null, out playerIndex)
                || input.IsNewButtonPress(Buttons.DPadLeft, null, out playerIndex))
            {
                leftArrow.use();
                SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                // Wraps left past the first text to the last.
                if (selectionIndex == 0)
                    selectionIndex = MAX;
                else selectionIndex--;
            }

            if (input.IsNewButtonPress(Buttons.LeftThumbstickRight, null, out playerIndex)
                || input.IsNewButtonPress(Buttons.DPadRight, null, out playerIndex))
            {
                rightArrow.use();
                SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
                // Wraps right past the last text to the first.
                if (selectionIndex == MAX)
                    selectionIndex = 0;
                else selectionIndex++;
            }            
           
            // The base handler still runs, so cancel reaches OnCancel and leaves the screen.
            base.HandleInput(input);
        }
    }
}
