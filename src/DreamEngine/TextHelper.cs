/*
 * Draws the text eight times, shifted one pixel in each direction in the outline colour, then once
 * on top in the text colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    public static class TextHelper
    {
        /// <summary>
        /// Draws text centred on position, outlined one pixel all round. Needs an open batch.
        /// </summary>
        public static void drawOutlinedText(SpriteFont font, SpriteBatch spriteBatch, string text,
            Color outlineColor, Color textColor, float scale, float rotation, Vector2 position)
            {
            // Half the measured size is the text's centre, so it is placed, rotated and scaled
            // about position; for example, text measuring 100x20 gets origin (50,10).
            Vector2 origin = font.MeasureString(text) / 2;

            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    // The unshifted (0,0) copy is skipped here, since the final draw covers it.
                    if (x != 0 || y != 0)
                    {
                        spriteBatch.DrawString(font, text, position + new Vector2(x, y), outlineColor,
                            rotation, origin, scale, SpriteEffects.None, 0f);
                    }
                }
            }

            // Drawn last so it lies over the outline copies.
            spriteBatch.DrawString(font, text, position, textColor, rotation, origin, scale, SpriteEffects.None, 0f);
        }
    }
}
