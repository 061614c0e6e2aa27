/*
 * Poo particles are thrown upward in a narrow fan and drawn additively; each particle gets a
 * direction within 30 degrees of straight up, then a random sideways push added to its base
 * acceleration.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using DreamEngine;

namespace SelnoVia.MiniGames.Poodamonium
{
    /// <summary>
    /// Shoots poo from around the player.
    /// </summary>
    public class BinnedPooPS : ParticleSystem
    {
        /// <summary>
        /// Bounds the random sideways acceleration added in InitializeParticle.
        /// </summary>
        int accel = 30;
        public BinnedPooPS(int howManyEffects)
            : base(howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Poodamonium/Textures/poo_particle";
            minInitialSpeed = 200;
            maxInitialSpeed = 250;
            minAcceleration = 30;
            maxAcceleration = 50;
            minLifetime = 0.5f;
            maxLifetime = 0.5f;
            minScale = 0.25f;
            maxScale = 0.25f;
            minNumParticles = 10;
            maxNumParticles = 15;
            minRotationSpeed = -2;
            maxRotationSpeed = 2;
           
            spriteBlendMode = SpriteBlendMode.Additive;
        }
        protected override Vector2 PickRandomDirection()
        {
            // An angle of 0 gives (0, -1), straight up on screen; 30 degrees gives about (0.5,
            // -0.87), so every direction is unit length inside a 60-degree fan.
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(-30), MathHelper.ToRadians(30), rand);
            Vector2 speed = Vector2.Zero;
            speed.X = (float)(Math.Sin(angle));
            speed.Y = (float)(-Math.Cos(angle));
            return speed;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Subtracts a value between -30 and 30 from the X acceleration set by the base, so
            // each particle drifts left or right after launch.
            p.Acceleration.X -= CalculationHelper.RandomBetween(accel,-accel,rand);
        }
    }
}
