/*
 * Holds one wheel of choices in a Carnundrum round: an index that the player steps up or down
 * through a fixed number of options, which can later be marked right or wrong. The class starts on
 * a random index other than a banned one. Switch wraps the index and flashes an arrow. Update
 * turns the arrow flashes into colours, and Draw renders the current option, the arrows while
 * selected, and a tick or cross once marked. Exactly which artwork is drawn depends on which
 * LoadContent overload was called, and one must be called before Draw, since each one sets
 * gameSheet, which drawResults reads.
 */
using System;
using System.Collections.Generic;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
namespace SelnoVia.MiniGames.Carnundrum
{
    /// <summary>
    /// Carnundrum choice that cycles through a list of options
    /// </summary>
    public class Navigator
    {
        private List<Texture2D> textures;
        private List<SpriteSheet> multipleSheets;
        private SpriteSheet gameSheet, otherSheet;
        private SoundEffect navSound;
        private Vector2 position;
        private Random rand;
        private Player player;
        private int index;
        private int maxChoices;
        /// <summary>
        /// Index the random start must avoid; Switch can still move onto it.
        /// </summary>
        private int bannedIndex;
        private bool wasMarked, isCorrect;
        /// <summary>
        /// Each LoadContent overload sets exactly one of these flags. Draw tests them
        /// independently, so calling more than one overload draws several layers.
        /// </summary>
        private bool isUsingGameSheetOnly, isUsingOtherSheet,isUsingTextures,isUsingMultipleSheets,isUsingNumberPlate;
        private bool isSelected,areArrowsHidden;
        private TimedColorFeedback upArrow, downArrow;
        private Color upColor, downColor;
        private List<int> plateNumbers;
        private SpriteFont plateFont;
        /// <summary>
        /// Written by drawResults on every Draw and read by Mark, so Mark places its effect using
        /// the position from the most recent draw (a zero vector before the first one).
        /// </summary>
        private Vector2 theMarkPosition;

        public int Index { get { return index; } }
        public int MaxChoices { get { return maxChoices; } }
        public bool WasMarked { get { return wasMarked; } }
        private string spriteSheetId = "";
        private string assetName = "";
        /// <summary>
        /// Arrow feedback and references are stored before setRandomIndex runs, because that method
        /// needs rand, bannedIndex and maxChoices already assigned.
        /// </summary>
        public Navigator(int maxChoices, Vector2 position, int bannedIndex, Random rand, Player player)
        {
            upArrow = new TimedColorFeedback(0.1f, Color.White);
            downArrow = new TimedColorFeedback(0.1f, Color.White);
            this.player = player;
            this.rand = rand;
            this.bannedIndex = bannedIndex;

            this.maxChoices = maxChoices;

            this.position = position;

            setRandomIndex();
        }

        public void Select(bool isSelected)
        {
            this.isSelected = isSelected;
        }

        /// <summary>
        /// A direction of 1 flashes the up arrow; any other value flashes the down arrow.
        /// </summary>
        public void Switch(int direction)
        {
            if (direction == 1)
                upArrow.ChangeColor(Color.Black);
            else
                downArrow.ChangeColor(Color.Black);

            SoundPlayer.PlaySound(navSound);

            int newIndex = this.index + direction;

            // Wraps at both ends. With maxChoices 4: index 3 + 1 = 4 becomes 0, and index 0 - 1 =
            // -1 becomes 3.
            if (newIndex > maxChoices - 1)
                newIndex = 0;
            if (newIndex < 0)
                newIndex = maxChoices - 1;

            index = newIndex;
        }

        /// <summary>
        /// Draws from 0 to maxChoices - 1 until the result differs from bannedIndex. Starting at
        /// bannedIndex forces at least one draw. There must be some allowed index: with maxChoices
        /// 1 and bannedIndex 0 the loop never ends.
        /// </summary>
        private void setRandomIndex()
        {
            int randomed = bannedIndex;

            while (randomed == bannedIndex)
            {
                randomed = rand.Next(0, maxChoices);
            }

            index = randomed;
        }

        /// <summary>
        /// Stores the result for drawResults to choose between tick and cross, triggers the
        /// player's mark effect at the last drawn mark position, sets wasMarked (which hides the
        /// arrows and keeps the option lit), and plays the score sound or the bad-event sound.
        /// </summary>
        public void Mark(bool isCorrect)
        {
            this.isCorrect = isCorrect;
            player.OnMarkEffect(theMarkPosition, isCorrect);
            wasMarked = true;
            if (isCorrect)
                SoundPlayer.PlaySound(player.ScoreSound);
            else
                SoundPlayer.PlaySound(player.BadEventSound);

        }

        /// <summary>
        /// Also clears isSelected, so the option goes back to dark gray unless it has been marked.
        /// </summary>
        public void HideArrows()
        {
            areArrowsHidden = true;
            isSelected = false;
        }
        public void LoadContent(SpriteSheet gameSheet, SoundEffect navSound,string spriteSheetId)
        {
            this.gameSheet = gameSheet;
            this.navSound = navSound;
            this.spriteSheetId = spriteSheetId;
            isUsingGameSheetOnly = true;
        }

        /// <summary>
        /// Number-plate mode draws one fixed sprite from spriteSheetId plus text taken from
        /// plateNumbers[index], so plateNumbers needs at least maxChoices entries.
        /// </summary>
        public void LoadContent(SpriteSheet gameSheet, SoundEffect navSound, string spriteSheetId,List<int> plateNumbers,SpriteFont plateFont)
        {
            this.gameSheet = gameSheet;
            this.navSound = navSound;
            this.spriteSheetId = spriteSheetId;
            this.plateNumbers = plateNumbers;
            this.plateFont = plateFont;
            isUsingNumberPlate = true;
        }
        public void LoadContent(SpriteSheet gameSheet, SpriteSheet otherSheet, SoundEffect navSound,string spriteSheetId)
        {
            this.gameSheet = gameSheet;
            this.navSound = navSound;
            this.spriteSheetId = spriteSheetId;
            this.otherSheet = otherSheet;
            isUsingOtherSheet = true;
        }

        /// <summary>
        /// Textures are indexed by the current choice, so the list needs at least maxChoices
        /// entries.
        /// </summary>
        public void LoadContent(SpriteSheet gameSheet, SoundEffect navSound,List<Texture2D> textures)
        {
            this.gameSheet = gameSheet;
            this.navSound = navSound;
            this.textures = textures;
            isUsingTextures = true;
        }

        /// <summary>
        /// Each choice has its own sheet, and the same assetName is looked up in each, so
        /// multipleSheets is indexed by choice.
        /// </summary>
        public void LoadContent(SpriteSheet gameSheet, SoundEffect navSound, List<SpriteSheet> multipleSheets,string assetName)
        {
            this.gameSheet = gameSheet;
            this.navSound = navSound;
            this.multipleSheets = multipleSheets;
            this.assetName = assetName;
            this.isUsingMultipleSheets = true;
        }
        /// <summary>
        /// Switch sets an arrow's feedback to black. These calls read each feedback's current
        /// colour every frame for Draw to use.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            upColor = upArrow.Update(gameTime);
            downColor = downArrow.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch,Vector2 offset,Vector2 markPosition)
        {
            Color mainColor = Color.DarkGray;
            // Options are lit when selected or already marked, and gray otherwise.
            if (isSelected || wasMarked)
                mainColor = Color.White;

            if(isUsingGameSheetOnly)
                spriteBatch.Draw(gameSheet.Texture, position + offset, gameSheet.SourceRectangle(spriteSheetId + index), mainColor);

            if(isUsingTextures)
                spriteBatch.Draw(textures[index], position, mainColor);
            if (isUsingOtherSheet)
                spriteBatch.Draw(otherSheet.Texture, position + offset, otherSheet.SourceRectangle(spriteSheetId + index), mainColor);
            if(isUsingMultipleSheets)
                spriteBatch.Draw(multipleSheets[index].Texture, position + offset, multipleSheets[index].SourceRectangle(assetName), mainColor);

            if(isUsingNumberPlate)
            {
                spriteBatch.Draw(gameSheet.Texture, position + offset, gameSheet.SourceRectangle(spriteSheetId), mainColor);
                // The plate text is placed 115 px right and 55 px down from position, without
                // offset.
                spriteBatch.DrawString(plateFont, "TIPPER" + plateNumbers[index], position + new Vector2(115, 55), Color.Black);
            }
            if (isSelected && !wasMarked && !areArrowsHidden)
            {
                // The arrows' X follows this navigator plus markPosition, but their Y comes from
                // the player's position, 47 px and 190 px below it. The lower arrow is the same
                // sprite flipped vertically.
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X - 18 + markPosition.X, player.Position.Y  + 47), GameContent.GlobalSheet.SourceRectangle("choicearrow"), upColor, 0, Vector2.Zero, 1, 0, 0);

                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X - 18 + markPosition.X, player.Position.Y + 190), GameContent.GlobalSheet.SourceRectangle("choicearrow"), downColor, 0, Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
            }

            drawResults(spriteBatch, markPosition);
        }

        /// <summary>
        /// Uses the caller's rectangle only for its size: X and Y are replaced by position. Unlike
        /// the other Draw, a marked option is not lit unless it is still selected, and number-plate
        /// mode is not drawn.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Rectangle destination,Vector2 markPosition)
        {
            destination.X = (int)position.X;
            destination.Y = (int)position.Y;
            Color mainColor = Color.DarkGray;
            if (isSelected)
                mainColor = Color.White;

            if (isUsingGameSheetOnly)
                spriteBatch.Draw(gameSheet.Texture, destination, gameSheet.SourceRectangle(spriteSheetId + index), mainColor);

            if (isUsingTextures)
                spriteBatch.Draw(textures[index], destination, mainColor);
            if (isUsingOtherSheet)
                spriteBatch.Draw(otherSheet.Texture, destination, otherSheet.SourceRectangle(spriteSheetId + index), mainColor);
            if (isUsingMultipleSheets)
                spriteBatch.Draw(multipleSheets[index].Texture, destination, multipleSheets[index].SourceRectangle(assetName), mainColor);

            if (isSelected && !wasMarked && !areArrowsHidden)
            {
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X - 18 + markPosition.X, player.Position.Y + 47), GameContent.GlobalSheet.SourceRectangle("choicearrow"), upColor, 0, Vector2.Zero, 1, 0, 0);

                spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X - 18 + markPosition.X, player.Position.Y + 190), GameContent.GlobalSheet.SourceRectangle("choicearrow"), downColor, 0, Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);
            }

           drawResults(spriteBatch, markPosition);
        }


        /// <summary>
        /// Half the tick sprite's width is used as the shift on both axes, so the mark sits around
        /// position + markPosition. theMarkPosition is stored before the wasMarked check so that
        /// Mark has it even before any mark is drawn.
        /// </summary>
        private void drawResults(SpriteBatch spriteBatch,Vector2 markPosition)
        {

            string spriteName = "tick";
            int offset  = (gameSheet.SourceRectangle(spriteName).Width / 2);
            theMarkPosition = new Vector2(position.X - offset + markPosition.X, position.Y - offset + markPosition.Y);
            // The cross is used whenever isCorrect is false, including before any Mark call;
            // nothing is drawn until wasMarked is set.
            if (!isCorrect)
                spriteName = "cross";
            if (wasMarked)
                spriteBatch.Draw(gameSheet.Texture, new Vector2(position.X - offset + markPosition.X, position.Y - offset + markPosition.Y), gameSheet.SourceRectangle(spriteName), Color.White);
        }
    }
}
