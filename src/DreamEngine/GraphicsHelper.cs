using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    public static class GraphicsHelper
    {
        /// <summary>
        /// Draws a 1 pixel line by stretching the 1x1 pixel texture. Needs an open batch.
        /// </summary>
        public static void DrawLine(SpriteBatch spriteBatch, Texture2D pixel, Vector2 start, Vector2 end, Color color)
        {
            Vector2 edge = end - start;
            float angle = (float)Math.Atan2(edge.Y, edge.X);

            spriteBatch.Draw(pixel, start, null, color, angle, Vector2.Zero,
                new Vector2(edge.Length(), 1), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// An alpha that rises and falls over 1.3 seconds and never drops below 10%.
        /// </summary>
        public static byte BlinkColor(GameTime gameTime)
        {
            float time = (float)(gameTime.TotalGameTime.TotalMilliseconds % 1300);

            if (time > 650)
            {
                time = 1300 - time;
            }

            time = MathHelper.Clamp(time / 500f, 0.1f, 1f);
            return (byte)(255 * time);
        }
    }
}
