using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography.X509Certificates;
using DreamEngine;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Yellow firework burst, with weaker gravity than the other colours: a factor of 200 instead
    /// of 300.
    /// </summary>
    public class FireWorksYellowPS : ParticleSystem
    {
        public FireWorksYellowPS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/yellow";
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
                // A factor of 200 makes these particles fall more slowly than the other firework
                // colours.
                p.Acceleration += new Vector2(0, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 200);
            }

            base.Update(gameTime);
        }
    }
}
