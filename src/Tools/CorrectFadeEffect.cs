/*
 * Runs a flashing shader over a texture for a set number of cycles. Run starts it; each Update
 * raises a flash amount by increase until an internal timer passes MAX_EFFECT_TIME, then resets
 * the flash and counts a cycle, and the effect turns off after iterations cycles. Draw applies the
 * Correct shader with the current flash amount while active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using DreamEngine;

namespace SelnoVia.Tools
{
    public class CorrectFadeEffect
    {
        const int MAX_EFFECT_TIME = 200;

        Effect effect;
        Texture2D texture;

        int iterations, count;
        float increase, value, time;
        bool isActive;

        public CorrectFadeEffect(int iterations, float increase)
        {
            this.iterations = iterations;
            this.increase = increase;
        }

        public void LoadContent(ContentManager content, Texture2D texture)
        {
            effect = content.Load<Effect>("Effects/Correct");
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
            if (isActive && (count != iterations))
            {
                // time grows by 5 per Update, so from 0 a cycle lasts 41 updates (41 × 5 = 205 >
                // 200), with the drawn flash peaking at 40 × increase; with iterations 2 the
                // effect stays on for 82 updates.
                time += 5;
                value += increase;
                if (time > MAX_EFFECT_TIME && count < iterations)
                {
                    time = 0;
                    value = 0;
                    count++;
                }
            }
            else
            {
                // With iterations at 0, the first Update after Run turns the effect off.
                isActive = false;
                count = 0;
            }

        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {

            if (isActive)
            {
                // Immediate mode draws the sprite at once, while the shader pass is active.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
                effect.Begin();

                effect.CurrentTechnique.Passes[0].Begin();
                effect.Parameters["correctActive"].SetValue(isActive);
                effect.Parameters["flashAmount"].SetValue(value);

                // The origin at half the texture size centres the texture on position.
                spriteBatch.Draw(texture, position, null, Color.White, 0, new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0);
                
                spriteBatch.End();
                effect.CurrentTechnique.Passes[0].End();
                effect.End();
                
            }
        }
    }
}
