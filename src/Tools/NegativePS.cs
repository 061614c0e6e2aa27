/*
 * Configures a quick burst of 5 to 7 particles from the neg texture, at 400 to 450 initial speed
 * and lifetimes of 0.2 to 0.3; it keeps the base Update, so no gravity is added.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography.X509Certificates;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class NegativePS : ParticleSystem
    {
        public NegativePS(int howMany)
            : base(howMany)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Textures/Particles/neg";
            minInitialSpeed = 400f;
            maxInitialSpeed = 450f;
            minLifetime = .2f;
            maxLifetime = .3f;
            minScale = 0.25f;
            maxScale = 0.3f;

            minNumParticles = 5;
            maxNumParticles = 7;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }
    }
}
