/*
 * Configures a green firework burst like the blue one: 20 to 30 particles at 350 to 400 initial
 * speed, with shorter lifetimes of 0.2 to 0.5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography.X509Certificates;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class FireWorksGreenPS : ParticleSystem
    {
        public FireWorksGreenPS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/green";
            minInitialSpeed = 350f;
            maxInitialSpeed = 400f;
            minLifetime = .2f;
            maxLifetime = .5f;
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
                // Downward acceleration grows by 2940 per second of frame time, about 49 per
                // update at 60 updates a second, so particles fall faster the longer they live.
                p.Acceleration += new Vector2(0, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 300);
            }

            base.Update(gameTime);
        }
    }
}
