/*
 * Draws a fading Skip prompt: a button icon and the word Skip share one alpha, which Update
 * advances each frame through SpriteBatchFadingColor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class ContinueGraphic
    {
        /// <summary>
        /// The sheet is read from GameContent when the graphic is constructed, so it must be loaded
        /// by then.
        /// </summary>
        SpriteSheet sheet = GameContent.GlobalSheet;
        SpriteBatchFadingColor color = new SpriteBatchFadingColor();

        public ContinueGraphic()
        {
        }

        public void Update(GameTime gameTime)
        {
            color.GetColor(Color.White, 0.01f, 0.6f);
        }

        public void Draw(SpriteBatch spriteBatch, Color txtColor)
        {
            SpriteFont font = GameContent.MenuFont;

            spriteBatch.Draw(sheet.Texture, new Rectangle(120, 576, 60, 60), sheet.SourceRectangle("button0"), new Color(Color.White, color.Alpha));
            spriteBatch.DrawString(font, "Skip", new Vector2(190, 570), new Color(txtColor, color.Alpha), 0, Vector2.Zero, 1.3f, SpriteEffects.None, 0);
        }
    }
}
