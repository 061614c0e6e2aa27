using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Security.Cryptography.X509Certificates;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Shows exactly one "minus 5" particle per trigger, which drifts for one second.
    /// </summary>
    public class LossEffectPS : ParticleSystem
    {
        public LossEffectPS(int howManyEffects)
            : base(howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/minus5_alpha";
            minInitialSpeed = 50;
            maxInitialSpeed = 50;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 1f; //The life time is how long one particle will last (shown on the screen)
            maxLifetime = 1f;


            minScale = .25f; //Scale is the zoom on images
            maxScale = .25f;

            minNumParticles = 1; //Minimum amount of particles shown at a time
            maxNumParticles = 1; //Max amount of particles shown at a time


            minRotationSpeed = 0;
            maxRotationSpeed = 0;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;    //controls transparancies
        }

        /// <summary>
        /// Both components use Sin(-90°), so the direction is always (-1, -1), up and to the left,
        /// never a random one.
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            float radians = MathHelper.ToRadians(-90);
            Vector2 direction = Vector2.Zero;

            direction.X = (float)Math.Sin(radians);
            direction.Y = (float)Math.Sin(radians);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Adds an extra leftward pull of 200 to 201 after the base setup, so the particle
            // curves further left.
            p.Acceleration.X -= CalculationHelper.RandomBetween(200, 201, rand);
        }
    }
}
