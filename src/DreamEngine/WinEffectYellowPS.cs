using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine {
    /// <summary>
    /// Yellow particles that burst upward in a narrow cone and drift to the right.
    /// </summary>
    public class WinEffectYellowPS : ParticleSystem {

        /// <summary>
        /// Constructs a ParticleSystem with attributes for drawing particles
        /// that are propelled away from the floor.
        /// </summary>
        /// <param name="howManyEffects">The amount of effects that can be shown at once.</param>
        public WinEffectYellowPS(int howManyEffects) : base(howManyEffects) { }

        protected override void InitializeConstants() {
            textureFilename = "Wastefall/Textures/Particles/yellow";

            // Combined with a lifetime of 0.5 to 1 seconds, particles travel roughly 100 to 750
            // pixels.
            minInitialSpeed = 200;
            maxInitialSpeed = 750;

            minAcceleration = 30.0f;
            maxAcceleration = 50.0f;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.3f;
            maxScale = 0.7f;

            minNumParticles = 1;
            maxNumParticles = 3;

            minRotationSpeed = 1;
            maxRotationSpeed = 2;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override Vector2 PickRandomDirection() {

            // use a random angle limited to a cone around the up/negative y axis
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(20), MathHelper.ToRadians(0), rand);

            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);

            return direction;
        }

        /// <summary>
        /// Override to add some acceleration on the x axis to the particle.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="where"></param>
        protected override void InitializeParticle(Particle p, Vector2 where) {
            base.InitializeParticle(p, where);

            // Adds to the base acceleration, so the drift is always toward +X.
            p.Acceleration.X += CalculationHelper.RandomBetween(10f, 30f, rand);
        }
    }
}
