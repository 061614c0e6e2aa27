using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    // The AutoPilotGainedPS class encapsulates a system that controls the particles used for the autopilot gained effect. It derives
    // from ParticleSystem, which manages all aspects of drawing and updating the particles.
    // This class only needs to specify the constant values that control how many particles to initialize, and
    // what size and color they should be.
    public class AutoPilotGainedPS : ParticleSystem
    {
        /// <summary>
        /// howManyEffects sets how many autopilot markers can show at once.
        /// </summary>
        public AutoPilotGainedPS(int howManyEffects)
            : base(howManyEffects) 
        {
        }

        // These are the constants that control how these particles behave. This class derives from
        // ParticleSystem, which will call this method when initializing the particle system. Here,
        // we can specify min/max values for speed, lifetime, angle, color, and other
        // properties. One min/max combination will be chosen for each particle, at random.
        protected override void InitializeConstants()
        {
            // The min and max values below are all equal, so every particle is the same: one
            // sprite, 2 seconds, scale 1, no spin.
            textureFilename = "Wastefall/Textures/Particles/autopilot";

            minInitialSpeed = 40;
            maxInitialSpeed = 40;

            minAcceleration = 40;
            maxAcceleration = 40;


            minLifetime = 2f;
            maxLifetime = 2f;

            minScale = 1f;
            maxScale = 1f;

            // Generally, improving performance means keeping the number of particles down.
            // Any time you're using particle systems, it's worth testing to see how much of
            // a difference it makes to turn down the number of particles.
            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            // Additive particle effects look brighter than alpha blended ones. Experiment with using different
            // blend modes.
            spriteBlendMode = SpriteBlendMode.Additive;
        }

        protected override Vector2 PickRandomDirection()
        {
            // At 0 degrees, both Sin terms are 0, so the direction is (0, 0). Any movement then
            // comes from Acceleration only.
            float angle = MathHelper.ToRadians(0);
            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Sin(angle);

            return direction;
        }


        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // RandomBetween(20, 20) always gives 20, so this adds a fixed upward pull of 20.
            p.Acceleration.Y -= CalculationHelper.RandomBetween(20, 20, rand);
        }
    }
}
