using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using SelnoVia.Tools;
using DreamEngine;
using SpriteSheetRuntime;

namespace SelnoVia.MiniGames.Poodamonium
{
    /// <summary>
    /// Represents a colored button
    /// </summary>
    public class Button : IBoundingBox
    {
        private Rectangle box;
        private SpriteSheet sprites;
        private Vector2 position;
        private Vector2 arrowPos;
        private ButtonUseEffect useEffect;
        private Bounce bounce;
        private int id;
        private bool isUsed;
        private bool isVisible;

        /// <summary>
        /// Gets the rectangle of the button
        /// </summary>
        public Rectangle Box
        {
            get { return box; }
        }

        /// <summary>
        /// Gets the id of the button (this corresponds to the id of the player whoses button it is)
        /// </summary>
        public int Id
        {
            get { return id; }
        }

        public bool IsUsed
        {
            get { return isUsed; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sprites">The sprite sheet holding the button images</param>
        /// <param name="position">The position of the button</param>
        public Button(SpriteSheet sprites, Vector2 position, Random rand, int id)
        {
            isVisible = true;
            this.sprites = sprites;
            this.position = position;
            this.id = id;
            var src = sprites.SourceRectangle("button" + id);
            box = new Rectangle(0, 0, src.Width, src.Height);
            RectangleExtensions.SetRectanglePosition(ref box, position);
            // A random bounce speed between 6 and 11 keeps the arrows of different buttons out of
            // step.
            bounce = new Bounce(.08f, rand.Next(6, 12), 55);
            useEffect = new ButtonUseEffect();
            useEffect.LoadContent(sprites);
            arrowPos = new Vector2(position.X, position.Y);
        }

        /// <summary>
        /// Update the arrow position
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The bounce offset is added to the base y, so the arrow moves around the button's own
            // height.
            arrowPos.Y = bounce.Update(gameTime, arrowPos) + position.Y;
            useEffect.Update();
        }

        public void Use(bool isCorrect)
        {
            isUsed = true;
            useEffect.Run(isCorrect);
        }

        /// <summary>
        /// This hides the button as well as clearing it; ShowButton must be called to draw it
        /// again.
        /// </summary>
        public void Reset()
        {
            isVisible = false;
            isUsed = false;
        }

        public void ShowButton()
        {
            isVisible = true;
        }

        /// <summary>
        /// draws the button and arrow
        /// </summary>
        /// <param name="spriteBatch">To draw with</param>
        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            // The use effect is drawn even when the button is hidden or used, so the feedback can
            // finish playing.
            useEffect.Draw(spriteBatch, position + new Vector2(20, 20), 1);
            if (isVisible && !isUsed)
            {
                // A faint black copy 8 pixels to the left acts as a drop shadow under the button.
                spriteBatch.Draw(sprites.Texture, position - new Vector2(8, 0), sprites.SourceRectangle("button" + id), new Color(Color.Black, .3f));
                spriteBatch.Draw(sprites.Texture, position, sprites.SourceRectangle("button" + id), color);
            }
        }

        public void DrawArrow(SpriteBatch spriteBatch)
        {
            if (isVisible && !isUsed)
            {
                spriteBatch.Draw(sprites.Texture, new Rectangle((int)arrowPos.X, (int)arrowPos.Y - 60, 45, 55), sprites.SourceRectangle("bigarrow"), Color.White);
            }
        }
        


    }
}
