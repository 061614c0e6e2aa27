/*
 * Particle system for short bursts of 3 to 8 small particles that do not rotate. Each particle
 * lives about a third of a second and starts slowly, at speed 50 to 55.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools {
    public class MinusScorePS : DreamEngine.ParticleSystem {

        public MinusScorePS(int howMany) : base(howMany) { }

        protected override void InitializeConstants() {
            textureFilename = "Textures/Particles/loss";

            minInitialSpeed = 50;
            maxInitialSpeed = 55;

            minLifetime = 0.3f;
            maxLifetime = 0.35f;

            minScale = 0.1f;
            maxScale = 0.2f;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            minNumParticles = 3;
            maxNumParticles = 8;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }


        protected override void InitializeParticle(DreamEngine.Particle p, Vector2 where) {
            base.InitializeParticle(p, where);

            // Sets rotation to zero whatever the base setup assigned.
            p.Rotation = 0;
            // Screen Y grows downward, so subtracting 550 to 600 makes each particle accelerate
            // upward.
            p.Acceleration.Y -= DreamEngine.CalculationHelper.RandomBetween(550f, 600f, rand);
        }
    }
}
