/*
 * Configures a particle effect that throws one to three metal litter pieces upward, tilted to the
 * right, while pulling them back to the left. The three overrides adjust the rand, settings fields
 * and particle setup that the ParticleSystem base provides.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// Used to show particle sparkles for a player losing points!

    public class LoseEffectMetalPS : ParticleSystem
    {
        public LoseEffectMetalPS(int howManyEffects)
            : base(howManyEffects) { }

        protected override void InitializeConstants()
        {
            // rand.Next(0, 2) returns 0 or 1, so one of two metal textures is chosen each time the
            // constants are initialized.
            textureFilename = "Textures/LitterPieces/Metal/metalp" + rand.Next(0, 2);

            minInitialSpeed = 500;
            maxInitialSpeed = 750;

            minAcceleration = 30;
            maxAcceleration = 50;

            minLifetime = 0.3f;
            maxLifetime = 0.9f;

            minScale = 1f;
            maxScale = 1f;

            minNumParticles = 1;
            maxNumParticles = 3;

            minRotationSpeed = 1f;
            maxRotationSpeed = 2f;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }


        protected override Vector2 PickRandomDirection()
        {
             float angle = CalculationHelper.RandomBetween(
                 MathHelper.ToRadians(20), MathHelper.ToRadians(0), rand);

             Vector2 direction = Vector2.Zero;
            // Sine for X and negated cosine for Y give a unit vector measured from straight up on
            // screen: 0 degrees gives (0, -1) and 20 degrees about (0.34, -0.94), leaning right.
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);
            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // The base setup runs first, and the next line then lowers the X acceleration by 10 to
            // 30, pulling the piece back against its rightward tilt.
            base.InitializeParticle(p, where);

            // set random acceleration
            p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30, rand);
        }

    }
}
