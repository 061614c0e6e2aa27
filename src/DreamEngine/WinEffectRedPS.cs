/*
 * Configures a red burst of one to three particles at 0.3 to 0.7 scale, thrown upward and tilted
 * right, then pulled back left. It uses the same speed, lifetime and direction settings as the
 * metal lose effect, but with one fixed texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    public class WinEffectRedPS : ParticleSystem
    {
        public WinEffectRedPS(int howManyEffects)
            : base(howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/red";

            minInitialSpeed = 500;
            maxInitialSpeed = 750;

            minAcceleration = 30;
            maxAcceleration = 50;

            minLifetime = 0.3f;
            maxLifetime = 0.9f;

            minScale = 0.3f;
            maxScale = 0.7f;

            minNumParticles = 1;
            maxNumParticles = 3;

            minRotationSpeed = 1f;
            maxRotationSpeed = 2f;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }


        protected override Vector2 PickRandomDirection()
        {
             // An angle of 0 to 20 degrees becomes a unit vector through sine and negated cosine,
             // ranging from straight up (0, -1) to about (0.34, -0.94).
             float angle = CalculationHelper.RandomBetween(
                 MathHelper.ToRadians(20), MathHelper.ToRadians(0), rand);

            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);
            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // After the base setup, the X acceleration is reduced by 10 to 30, curving each
            // particle back toward the left.
            base.InitializeParticle(p, where);

            // set random acceleration
            p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30, rand);
        }

    }
}
