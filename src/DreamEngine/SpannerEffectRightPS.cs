/*
 * Defines a smoke burst that drifts downward and to the right. The overridden constants set the
 * ranges each particle is drawn from. PickRandomDirection aims every particle near straight down,
 * and InitializeParticle adds a rightward push on top of what the base class sets up.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// Effect used in PooDa when a spanner is triggered
    /// </summary>
    public class SpannerEffectRightPS : ParticleSystem
    {
        public SpannerEffectRightPS(int howManyEffects)
            : base(howManyEffects)
        {
        }
        
        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/smoke";
            
            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            
            minAcceleration = 0;
            maxAcceleration = 0;
            
            minLifetime = 1.0f;
            maxLifetime = 2.0f;
            
            minScale = 0.3f;
            maxScale = 0.7f;
            
            minNumParticles = 7;
            maxNumParticles = 15;
            
            minRotationSpeed = -MathHelper.PiOver4 / 2;
            maxRotationSpeed = MathHelper.PiOver4 / 2;
            
            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override Vector2 PickRandomDirection()
        {
            // An angle in the 80°–100° range fed to (cos, sin) gives a unit vector close to +Y,
            // which points down in screen coordinates; for example, 80° gives about (0.17, 0.98).
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(80), MathHelper.ToRadians(100), rand);
            Vector2 direction = Vector2.Zero;

            direction.X = (float)Math.Cos(angle);
            direction.Y = (float)Math.Sin(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // This runs after the base call, so the 20–70 rightward push adds to the acceleration
            // the base set instead of being overwritten by it.
            p.Acceleration.X += CalculationHelper.RandomBetween(20, 70, rand);
        }
    }
}
