/*
 * Sets up a one-shot particle effect in which a single "lockout" sprite appears and lasts two
 * seconds, with every random range fixed to a single value so each emission behaves the same.
 * InitializeConstants supplies the fixed ranges, PickRandomDirection gives the launch direction,
 * and InitializeParticle adjusts each particle's acceleration after the base class has set it up.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace DreamEngine
{
    public class BinlockGainedPS : ParticleSystem
    {

        public BinlockGainedPS(int howManyEffects) : base(howManyEffects) { }
        /// <summary>
        /// Sets the particle system constants
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/lockout";

            // Min and max are equal in every pair below, so each particle gets exactly these
            // values rather than a random spread.
            minInitialSpeed = 40;
            maxInitialSpeed = 40;

            minAcceleration = 40;
            maxAcceleration = 40;

            minLifetime = 2f;
            maxLifetime = 2f;

            minScale = 1.0f;
            maxScale = 1.0f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        /// <summary>
        /// Picks a random direction in which to shoot particles
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            // The angle is fixed at zero, so both Sin terms are 0 and the returned direction is
            // the zero vector.
            float angle = MathHelper.ToRadians(0);

            Vector2 to = Vector2.Zero;

            to.X = (float)Math.Sin(angle);
            to.Y = -(float)Math.Sin(angle);

            return to;

        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // The base call must run first, so that the Y adjustment below changes the
            // acceleration it set rather than being overwritten by it.
            base.InitializeParticle(p, where);

            // Both bounds are 20, so this lowers the Y acceleration by that one value; in screen
            // coordinates a smaller Y points upward.
            p.Acceleration.Y -= CalculationHelper.RandomBetween(20, 20, rand);
        }
    }
}
