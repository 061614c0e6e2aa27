/*
 * Plays a shader flash over a texture a set number of times. Run starts it, each Update raises
 * flashAmount and restarts the flash after a fixed span, and while active, Draw renders through
 * the ChangePiece effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelnoVia.Tools
{
    public class RepeatingFade
    {
        /// <summary>
        /// time grows by 5 per Update, so each flash lasts 31 updates (155 &gt; 150); with increase
        /// 0.02, the drawn flashAmount peaks at 0.6.
        /// </summary>
        private const int MAX_EFFECT_TIME = 150;
        Effect effect;
        Texture2D texture;
        private int iterations;
        private float increase;

        private int count;
        private bool isActive = false;
        private float value = 0.0f;
        private float time = 0;

        public RepeatingFade(int iterations, float increase)
        {
            this.iterations = iterations;
            this.increase = increase;
        }

        public void LoadContent(ContentManager content, Texture2D texture)
        {
            effect = content.Load<Effect>("Effects/ChangePiece");
            this.texture = texture;
        }

        public bool Active()
        {
            return isActive;
        }

        public void Run()
        {
            count = 0;
            isActive = true;
        }

        public void Update(GameTime gameTime)
        {
            if (isActive && count != iterations)
            {
                time += 5;
                value += increase;

                if (time > MAX_EFFECT_TIME && count < iterations)
                {
                    time = 0;
                    value = 0.0f;
                    count++;
                }
            }
            else
            {
                // Once count reaches iterations, the next Update clears isActive and Draw stops.
                isActive = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            if (isActive)
            {
                // Immediate sort mode draws the sprite while the effect pass is active, so the
                // shader applies to it.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                effect.Begin();
                effect.CurrentTechnique.Passes[0].Begin();
                effect.Parameters["fadeActive"].SetValue(isActive);
                effect.Parameters["flashAmount"].SetValue(value);
                spriteBatch.Draw(texture, position, Color.White);
                spriteBatch.End();
                effect.CurrentTechnique.Passes[0].End();
                effect.End();
            }
        }

    }
}
