/*
 * Configures a blue firework burst of 20 to 30 fast particles, 350 to 400 initial speed with
 * lifetimes of 0.3 to 0.7, which are pulled down over time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;
using System.Security.Cryptography.X509Certificates;

namespace SelnoVia.Tools
{
    public class FireWorksBluePS : ParticleSystem
    {
        public FireWorksBluePS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/blue";
            minInitialSpeed = 350f;
            maxInitialSpeed = 400f;
            minLifetime = .3f;
            maxLifetime = .7f;
            minScale = 0.25f;
            maxScale = 0.3f;

            minNumParticles = 20;
            maxNumParticles = 30;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        public override void Update(GameTime gameTime)
        {
            foreach (Particle p in particles)
            {
                // Each Update adds downward acceleration of 9.8 × 300 per second of frame time; at
                // 60 updates a second that is about 49 per frame, and it keeps adding up over a
                // particle's life.
                p.Acceleration += new Vector2(0, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 300);
            }

            base.Update(gameTime);
        }
    }
}
