/*
 * Configures a small burst of three to eight gain particles that move slowly, do not spin and rise
 * for about a third of a second.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class PlusScorePS : ParticleSystem
    {
        public PlusScorePS(int howMany) : base(howMany) { }

        protected override void InitializeConstants()
        {
            textureFilename = "Textures/Particles/gain";

            minInitialSpeed = 50;
            maxInitialSpeed = 55;

            minLifetime = 0.3f;
            maxLifetime = 0.35f;

            minScale = 0.1f;
            maxScale = 0.2f;

            minRotationSpeed = 0f;
            maxRotationSpeed = 0f;

            minNumParticles = 3;
            maxNumParticles = 8;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // After the base setup, rotation is forced to 0 so each particle stays upright. The Y
            // acceleration is then lowered by 550 to 600, which pushes the particle up the screen
            // because screen Y grows downward.
            p.Rotation = 0f;

            // set random acceleration
            p.Acceleration.Y -= CalculationHelper.RandomBetween(550, 600,rand);
        }

    }
}
