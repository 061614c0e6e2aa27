using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    // The WinEffectGreenPS class encapsulates a system that controls the particles used for the Win effect. It derives
    // from ParticleSystem, which manages all aspects of drawing and updating the particles.
    // This class only needs to specify the constant values that control how many particles to initialize, and
    // what size and color they should be.
    public class WinEffectGreenPS : ParticleSystem
    {
        /// <summary>
        /// howManyEffects sets how many bursts this system can show at once.
        /// </summary>
        public WinEffectGreenPS(int howManyEffects)
            : base(howManyEffects) 
        {
        }

        // These are the constants that control how these particles behave. This class derives from
        // ParticleSystem, which will call this method when initializing the particle system. Here,
        // we can specify min/max values for speed, lifetime, angle, color, and other
        // properties. One min/max combination will be chosen for each particle, at random.
        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/green";

            minInitialSpeed = 200;
            maxInitialSpeed = 300;

            // A little forward acceleration along the launch direction. InitializeParticle also
            // adds a leftward pull.
            minAcceleration = 30;
            maxAcceleration = 50;


            minLifetime = 0.5f;
            // The wide lifetime range makes particles fade out at different times, so the effect
            // trails off instead of ending at once.
            maxLifetime = 2f;

            minScale = 0.3f;
            maxScale = 0.7f;

            // Generally, improving performance means keeping the number of particles down.
            // Any time you're using particle systems, it's worth testing to see how much of
            // a difference it makes to turn down the number of particles.
            minNumParticles = 1;
            // Only 1 to 3 particles per burst, so many bursts can be layered.
            maxNumParticles = 3;

            minRotationSpeed = 1;
            maxRotationSpeed = 2;

            // Additive particle effects look brighter than alpha blended ones. Experiment with using different
            // blend modes.
            spriteBlendMode = SpriteBlendMode.Additive;
        }

        /// <summary>
        /// The angle is from -20 to 0 degrees from straight up, so particles go up and slightly
        /// left. For example, -20 degrees gives a direction of about (-0.34, -0.94).
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(-20), MathHelper.ToRadians(0), rand);
            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);

            return direction;
        }


        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // An added leftward pull of 10 to 30 on top of the base acceleration makes the paths
            // curve left.
            p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30, rand);
        }
    }
}
