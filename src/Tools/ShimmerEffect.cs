/*
 * Wraps the Shimmer shader. After Run, Update moves a frequency value in a sawtooth between a
 * minimum and a maximum. Draw pushes that frequency and a fixed amplitude into the shader while
 * drawing one texture. LoadContent must load the effect before Draw runs on an active instance,
 * and nothing shown turns the effect off once Run is called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelnoVia.Tools
{
    public class ShimmerEffect
    {
        private bool isActive;

        private float shimmerFrequencyMax;
        private float shimmerFrequencyMin;
        /// <summary>
        /// Starts at 0, not at the minimum, so the first ramp climbs from 0.
        /// </summary>
        private float shimmerFrequency;
        private float shimmerAmplitude;

        private float increase;

        private Effect effect;

        /// <summary>
        /// The integer bounds are stored as floats. The min-above-max check runs after the fields
        /// are set, so a bad pair throws from the constructor.
        /// </summary>
        public ShimmerEffect(int shimmerFrequencyMin, int shimmerFrequencyMax, float shimmerAmplitude, float increase)
        {
            this.shimmerFrequencyMax = shimmerFrequencyMax;
            this.shimmerFrequencyMin = shimmerFrequencyMin;
            this.shimmerAmplitude = shimmerAmplitude;
            this.increase = increase;

            if (shimmerFrequencyMin > shimmerFrequencyMax)
            {
                throw new Exception("minShimmer must be a lower number than maxShimmer");
            }
        }

        public void LoadContent(ContentManager content)
        {
            effect = content.Load<Effect>("Effects/Shimmer");
        }

        public bool Active()
        {
            return isActive;
        }

        public void Run()
        {
            isActive = true;
        }

        public void Update(GameTime gameTime)
        {
            if (isActive)
            {
                // The frequency climbs by increase each frame and wraps to the minimum once it
                // reaches or passes the maximum.
                if (shimmerFrequency < shimmerFrequencyMax)
                {
                    // Example: with min 2, max 5 and increase 1, successive frames give 1, 2, 3,
                    // 4, 5, then 2.
                    shimmerFrequency += increase;
                }
                else
                {
                    if (shimmerFrequency >= shimmerFrequencyMax)
                    {
                        shimmerFrequency = shimmerFrequencyMin;
                    }
                }
            }

        }
        public void Draw(SpriteBatch spriteBatch, Texture2D texture, Vector2 position)
        {
            if (isActive)
            {
                // Immediate sort mode sends the sprite to the device during the Draw call, inside
                // the active effect pass, so the shader applies to it.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);

                effect.Begin();
                effect.CurrentTechnique.Passes[0].Begin();
                effect.Parameters["shimmerFrequency"].SetValue(shimmerFrequency);
                effect.Parameters["shimmerAmplitude"].SetValue(shimmerAmplitude);

               

              spriteBatch.Draw(texture, position, Color.White);

              

               spriteBatch.End();

               // The pass and the effect end after spriteBatch.End, which keeps the shader bound
               // until the batch finishes.
               effect.CurrentTechnique.Passes[0].End();
               effect.End();
            }
        }
        
    }
}
