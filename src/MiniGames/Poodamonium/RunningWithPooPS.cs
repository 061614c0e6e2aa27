/*
 * Poo particle system for a running player. Each burst emits 2 to 4 small spinning particles
 * launched up and to the left, and every particle gets a fixed extra leftward acceleration on top
 * of the base setup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;


namespace SelnoVia.MiniGames.Poodamonium
{
    public class RunningWithPooPS : ParticleSystem
    {
        private int accel = 30;
        public RunningWithPooPS(int howManyEffects)
            : base(howManyEffects)
        {

        }

        protected override void InitializeConstants()
        {
            textureFilename = "Poodamonium/Textures/poo_particle";

            minInitialSpeed = 20f;
            maxInitialSpeed = 20f;


            minAcceleration = 30 ;
            maxAcceleration = 50;

            minLifetime = 0.5f;
            maxLifetime = 1f;

            minScale = 0.25f;
            maxScale = 0.25f;

            minNumParticles = 2;
            maxNumParticles = 4;

            minRotationSpeed = 1f;
            maxRotationSpeed = 2f;            

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override Vector2 PickRandomDirection()
        {
            // The angle falls between -90 and -10 degrees. At -45, X = sin = -0.71 and Y = -cos =
            // -0.71, so the direction points up and left in screen coordinates. X is always
            // negative, and Y is negative everywhere except at exactly -90 degrees, where it is
            // zero.
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(-10), MathHelper.ToRadians(-90), rand);

            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            p.Acceleration.X -= accel;
        }
    }
}
