using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Red firework burst that falls under a per-frame added gravity.
    /// </summary>
    public class FireWorksRedPS : ParticleSystem
    {
        public FireWorksRedPS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/red";

            // Since we do not specify initial direction, random direction will be chosen internally
            minInitialSpeed = 350;
            maxInitialSpeed = 400;

            // We do not specify acceleraton as we will use gravity later...

            minLifetime = 0.35f;
            maxLifetime = 0.65f;

            minScale = 0.25f;
            maxScale = 0.3f;

            minNumParticles = 20;
            maxNumParticles = 30;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        /// <summary>
        /// Applies gravity on our particle updating its direction
        /// </summary>
        /// <param name="gameTime">Timing info</param>
        public override void Update(GameTime gameTime)
        {
            // Acceleration grows every frame, so the fall speeds up over each particle's life. At
            // 60 fps each frame adds about 49 to the y value.
            foreach (Particle p in particles)
            {
                // Add a constant gravity with multiplier, so it will act on particles correctly.
                p.Acceleration += new Vector2(0,(float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 300);
            }

            base.Update(gameTime);
        }
    }
}
