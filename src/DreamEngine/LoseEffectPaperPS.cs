/*
 * Configures the paper version of the lose effect: one to three paper litter pieces thrown upward
 * and tilted to the left, living 0.3 to 0.8 seconds. Like the metal version, it overrides the
 * base's constants, launch direction and particle setup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// Used to show particle sparkles for a player losing points!

    public class LoseEffectPaperPS : ParticleSystem
    {
        public LoseEffectPaperPS(int howManyEffects)
            : base(howManyEffects) { }

        protected override void InitializeConstants()
        {
            // rand.Next(0, 2) returns 0 or 1, so one of two paper textures is chosen each time the
            // constants are initialized.
            textureFilename = "Textures/LitterPieces/Paper/paperp" + rand.Next(0, 2);

            minInitialSpeed = 500;
            maxInitialSpeed = 750;

            minAcceleration = 30;
            maxAcceleration = 50;

            minLifetime = 0.3f;
            maxLifetime = 0.8f;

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
                 MathHelper.ToRadians(-20), MathHelper.ToRadians(0), rand);

             Vector2 direction = Vector2.Zero;
            // The angle range here is -20 to 0 degrees, so the unit vector runs from straight up
            // (0, -1) to about (-0.34, -0.94), leaning left.
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);
            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // After the base setup, the X acceleration is lowered by 10 to 30, which adds to the
            // leftward lean instead of opposing it.
            base.InitializeParticle(p, where);

            // set random acceleration
            p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30,rand);
        }
    }
}
