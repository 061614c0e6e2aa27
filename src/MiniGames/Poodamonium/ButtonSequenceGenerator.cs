/*
 * Builds three button sequences for one Poodamonium player along a single row, then passes each
 * update, load and draw call on to all of them in list order. The generator owns the list, and
 * hands itself, the shared Random and a 0-based slot index to each sequence it creates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace SelnoVia.MiniGames.Poodamonium
{
    public class ButtonSequenceGenerator
    {
      
        #region Fields
        private List<Vector2> sequencePositions;
        private List<ButtonSequence> sequences;
        #endregion

        #region Properties
        public List<ButtonSequence> ButtonSequences { get { return sequences; } }
        #endregion

        #region Constructor
        public ButtonSequenceGenerator(float positionY, Random rand, Player player)
        {
            // The row sits 30 pixels below the given Y, and the slots run right to left at x 820,
            // 580 and 350.
            positionY += 30;
            sequences = new List<ButtonSequence>();
            sequencePositions = new List<Vector2>();
            sequencePositions.Add(new Vector2(820, positionY));
            sequencePositions.Add(new Vector2(580, positionY));
            sequencePositions.Add(new Vector2(350, positionY));

            // This array runs parallel to sequencePositions: the x 820 slot gets a count of 1 and
            // the other two get 2. Adding a position without adding a count here would index past
            // the end of the array.
            int[] count = new int[3] { 1, 2, 2 };
            int i = 0;

            foreach (Vector2 position in sequencePositions)
            {
                sequences.Add(new ButtonSequence(position, count[i], rand, player, this,i));
                i++;
            }

        }
        #endregion

        #region Update
        public void Update(GameTime gameTime)
        {
            foreach (ButtonSequence seq in sequences)
                seq.Update(gameTime);

        }
        #endregion

        #region LoadContent
        public void LoadContent(SpriteSheet globalSprites, SpriteSheet sprites, string contentRoot, Dictionary<int, SpriteSheet> spriteAnimations, ContentManager content)
        {
            // The content root and the animation dictionary are passed in swapped order, to match
            // the parameter order of ButtonSequence.LoadContent.
            foreach (ButtonSequence seq in sequences)
                seq.LoadContent(globalSprites, sprites, spriteAnimations, contentRoot, content);
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (ButtonSequence seq in sequences)
                seq.Draw(spriteBatch);
        }

        public void DrawButtonArrows(SpriteBatch spriteBatch)
        {
            foreach (ButtonSequence seq in sequences)
                seq.DrawButtonArrows(spriteBatch);
        }

        public void DrawDarkenedObstacles(SpriteBatch spriteBatch)
        {
            foreach (ButtonSequence seq in sequences)
                seq.DrawDarkenedObstacles(spriteBatch);
        }
        #endregion
    }
}
