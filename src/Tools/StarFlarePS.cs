/*
 * Star sparkle bursts of 10 to 15 additive particles with short lifetimes, pulled downward by a
 * gravity-like term that Update adds before the base update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class StarFlarePS : ParticleSystem
    {
        public StarFlarePS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Textures/Particles/star";

            minInitialSpeed = 50;
            maxInitialSpeed = 60;

            minLifetime = 0.5f;
            maxLifetime = 0.8f;

            minScale = 0.2f;
            maxScale = 0.5f;

            minNumParticles = 10;
            maxNumParticles = 15;

            spriteBlendMode = SpriteBlendMode.Additive;
        }
        public override void Update(GameTime gameTime)
        {
            // Adds 9.8 × elapsed seconds × 300 to each particle's Y acceleration on every update;
            // at 1/60 second per frame that is about 49 per frame.
            foreach (Particle p in particles)
            {
                //emulate gravity a little by applying to acceleration each update.  Y accel is in UNITS/sec/sec.
                p.Acceleration += new Vector2(0,((float)(9.8*gameTime.ElapsedGameTime.TotalSeconds)) * 300);
            }

            base.Update(gameTime);
        }
    }
}
