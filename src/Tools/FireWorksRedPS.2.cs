using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography.X509Certificates;
using DreamEngine;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Red firework burst, with the same settings as the blue one apart from its texture.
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
                // The added acceleration scales with frame time, so the downward pull builds at
                // the same rate whatever the frame rate.
                p.Acceleration += new Vector2(0, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 300);
            }

            base.Update(gameTime);
        }
    }
}
