/*
 * Shows a short flash over a button. Run starts it with the correctbutton or incorrectbutton
 * graphic, Update fades and spins it on each call, and Draw renders it centred on a given
 * position. LoadContent must supply the sprite sheet before Draw is called.
 */
using Microsoft.Xna.Framework;
using SpriteSheetRuntime;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    public class ButtonUseEffect
    { 
        #region Fields

        private SpriteSheet sheet;
        /// <summary>
        /// Alpha starts at 0, so the first Run always takes effect.
        /// </summary>
        private float alpha;
        private bool isUseCorrectGraphic = true;
        private float rotation;
        #endregion

        #region LoadContent

        public void LoadContent(SpriteSheet sheet)
        {
            this.sheet = sheet;
        }
        #endregion

        #region Update

        public void Update()
        {
            // From full opacity the fade reaches 0 after 20 calls. The rotation keeps growing and
            // Run does not reset it.
            alpha -= 0.05f;
            rotation += 0.07f;

            alpha = MathHelper.Clamp(alpha, 0f, 1f);
           
        }

        public void Run(bool isUseCorrectGraphic)
        {
            // A Run that arrives before the fade has finished is ignored, including its choice of
            // graphic.
            if (alpha <= 0)
            {
                this.isUseCorrectGraphic = isUseCorrectGraphic;
                alpha = 1f;
            }
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch, Vector2 position, float scale)
        {
            string name = "correctbutton";

            if (!isUseCorrectGraphic)
                name = "incorrectbutton";

            // The origin is the centre of the chosen source rectangle, so the graphic spins in
            // place. At alpha 0 it is still drawn, fully transparent.
            spriteBatch.Draw(sheet.Texture, 
                             position,
                             sheet.SourceRectangle(name), 
                             new Color(Color.White,alpha), 
                             rotation,
                             new Vector2(sheet.SourceRectangle(name).Width / 2, sheet.SourceRectangle(name).Height / 2),
                             scale,
                             SpriteEffects.None,
                             0f);
        }
        #endregion
    }
}
