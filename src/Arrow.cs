/*
 * Draws a choice arrow sprite from the global sheet at a fixed position, rotation and scale, with
 * its tint driven by a TimedColorFeedback. use starts a gray change through that feedback object,
 * and update must run every frame to copy its current color into the field that Draw reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using DreamEngine;
using SelnoVia.Tools;
using SpriteSheetRuntime;

namespace SelnoVia
{
    class Arrow
    {
        private float rotation;
        private float scale;

        private Vector2 position;

        private Color color = Color.White;

        private TimedColorFeedback colorChange;

        public Arrow(float rotation, float scale, Vector2 position)
        {
            this.rotation = rotation;
            this.scale = scale;
            this.position = position;

            colorChange = new TimedColorFeedback(0.15f, Color.White);
        }

        public void update(GameTime gameTime)
        {
            color = colorChange.Update(gameTime);
        }

        public void use()
        {
            colorChange.ChangeColor(Color.Gray);
        }

        public void Draw(SpriteBatch spriteBatch, float alpha)
        {
            SpriteSheet sheet = GameContent.GlobalSheet;
            // The origin is half the "choicearrow" source size, so the sprite rotates and scales
            // about its center. Integer division truncates odd sizes, so a width of 31 gives 15.
            spriteBatch.Draw(sheet.Texture, position, sheet.SourceRectangle("choicearrow"), new Color(color, alpha),
                rotation, new Vector2(sheet.SourceRectangle("choicearrow").Width / 2, sheet.SourceRectangle("choicearrow").Height / 2), scale, SpriteEffects.None, 0f);
        }
    }
}
