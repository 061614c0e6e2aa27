/*
 * Configures a small burst of 5 to 10 particles from the Particles/music texture, slow at 100 to
 * 150 initial speed, lasting 0.3 to 0.5, with no forces beyond the base system.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;
using System.Security.Cryptography.X509Certificates;

namespace SelnoVia.Tools.Particles
{
    public class PlayerReadyPS : ParticleSystem
    {
        public PlayerReadyPS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/music";
            minInitialSpeed = 100f;
            maxInitialSpeed = 150f;
            minLifetime = .3f;
            maxLifetime = .5f;
            minScale = 0.25f;
            maxScale = 0.3f;

            minNumParticles = 5;
            maxNumParticles = 10;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }
    }
}
