/*
 * Particle system for a single spanner sprite in which every tuning range has equal bounds. Each
 * burst therefore emits one particle with speed 40, acceleration 40, a 2 second lifetime, scale 1
 * and no spin. It overrides direction picking and adds an extra upward pull to each new particle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    public class SpannerGainedPS : ParticleSystem
    {
        public SpannerGainedPS(int howManyEffects)
            : base(howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/spanner";
            
            minInitialSpeed = 40f;
            maxInitialSpeed = 40f;
            
            minAcceleration = 40f;
            maxAcceleration = 40f;
            minLifetime = 2.0f;
            maxLifetime = 2.0f;

            minScale = 1f;
            maxScale = 1f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override Vector2 PickRandomDirection()
        {
            // With an angle of zero both sine terms are 0, so the direction returned is always the
            // zero vector.
            float angle = MathHelper.ToRadians(0);

            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Sin(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Microsoft.Xna.Framework.Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Both bounds are 20, and subtracting on Y pulls the particle toward the top of the
            // screen.
            p.Acceleration.Y -= CalculationHelper.RandomBetween(20f, 20f, rand);
        }
    }
}
