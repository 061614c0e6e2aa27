/*
 * Configures a particle system that emits one shutter sprite per effect. Each sprite lives exactly
 * 2 seconds at a fixed scale of 1 with no spin, and its motion comes from acceleration rather than
 * launch direction.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace DreamEngine
{
    public class ShutterGainedPS : ParticleSystem
    {
        

         public ShutterGainedPS(int howManyEffects) : base(howManyEffects)
        {
            
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/shutter";
            minInitialSpeed = 40;
            maxInitialSpeed = 40;

            minAcceleration = 40;
            maxAcceleration = 40;

            minLifetime = 2f;
            maxLifetime = 2f;
            minScale = 1;
            maxScale = 1f;
            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;


            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }


        protected override Vector2 PickRandomDirection()
        {
            
            // An angle of 0 gives sin(0) = 0 on both axes, so the returned direction is the zero
            // vector.
            float angle = MathHelper.ToRadians(0);
            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Sin(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // This runs after the base initializer, so it lowers the Y acceleration the base
            // already set. Because screen Y grows downward, this pushes the particle upward.
            p.Acceleration.Y -= CalculationHelper.RandomBetween(20, 20,  rand); // the acceleration holds the gravity effect.

        }


    }
}
