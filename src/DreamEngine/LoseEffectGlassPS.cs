/*
 * Sets up a burst of one to three spinning glass shards that fly up and slightly left and then
 * drift further left. InitializeConstants picks the shard texture and the speed, lifetime and spin
 * ranges. PickRandomDirection aims each shard within a 20° fan, and InitializeParticle adds a
 * leftward pull on top of what the base class sets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace DreamEngine
{
        public class LoseEffectGlassPS: ParticleSystem
        {

            public LoseEffectGlassPS(int howManyEffects) : base(howManyEffects) { }
            /// <summary>
            /// Sets the particle system constants
            /// </summary>
            protected override void InitializeConstants()
            {
                // rand.Next(0, 2) returns 0 or 1, so the texture is "glassp0" or "glassp1". It is
                // chosen once when the constants are set, so every shard from this system uses the
                // same image.
                textureFilename = "Textures/LitterPieces/Glass/glassp" + rand.Next(0, 2);

                minInitialSpeed = 200;
                maxInitialSpeed = 300;

                minAcceleration = 30;
                maxAcceleration = 50;

                minLifetime = 0.5f;
                maxLifetime = 2.0f;

                minScale = 1.0f;
                maxScale = 1.0f;

                minNumParticles = 1;
                maxNumParticles = 3;

                minRotationSpeed = 1;
                maxRotationSpeed = 2;

                spriteBlendMode = SpriteBlendMode.AlphaBlend;
            }

            /// <summary>
            /// Picks a random direction in which to shoot particles
            /// </summary>
            protected override Vector2 PickRandomDirection()
            {
                // The angle is drawn between -20° and 0°, measured from straight up.
                float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(-20), MathHelper.ToRadians(0), rand);

                Vector2 to = Vector2.Zero;

                // Sin for X and negative Cos for Y give a unit vector. At -20° this is about
                // (-0.342, -0.940), up and a little left; at 0° it is (0, -1), straight up.
                to.X = (float)Math.Sin(angle);
                to.Y = -(float)Math.Cos(angle);

  
                return to;

            }

            protected override void InitializeParticle(Particle p, Vector2 where)
            {
                base.InitializeParticle(p, where);

                // This runs after the base setup, so it subtracts 10 to 30 from the X acceleration
                // the base gave the shard, making it curve left over its lifetime.
                p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30, rand);
            }
        }
}
