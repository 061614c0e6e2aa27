using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.MiniGames.Poodamonium
{
    /// <summary>
    /// A particle system of dust clouds.
    /// </summary>
    public class RunDustPS : ParticleSystem
    {
        bool runningRight;
        int accel = 30;
        public RunDustPS(int howManyEffects)
            : base(howManyEffects)
        {
        }

         /// <summary>
        /// Set the properties you want for this particle system.  Normally
        /// you would set the things like the texture here but it can be done
        /// in the constructor if desired.
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = "Poodamonium/Textures/dust";

            // Set the velocity range to be random in all directions between the min and max
            minInitialSpeed = 40;
            // Equal bounds, so every particle starts at speed 40.
            maxInitialSpeed = 40;

            minAcceleration = 30;
            maxAcceleration = 50;

            // Set the lifetime range of the particles
            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            // Set the scale range of the particles
            minScale = 2.0f;
            maxScale = 3.0f;

            // Set the number of particles that will appear each time
            minNumParticles = 5;
            maxNumParticles = 8;

            // Set the rotation speed of the particles
            minRotationSpeed = 1f;
            maxRotationSpeed = 2f;

            // Set the spriteBlendMode of the effect
            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }
         /// <summary>
        /// Change direction of executions for run spawns
        /// </summary>
        public void ChangeDirection(Boolean isRunningRight)
        {
            runningRight = isRunningRight;
        }
        
         /// <summary>
        /// Pick a random direction for the effect to move
        /// </summary>
        /// <returns>Random direction</returns>
        protected override Vector2 PickRandomDirection()
        {
            float radians;
            if(runningRight)
                radians = CalculationHelper.RandomBetween(MathHelper.ToRadians(-10), MathHelper.ToRadians(-90), rand);
            else
                radians = CalculationHelper.RandomBetween(MathHelper.ToRadians(10), MathHelper.ToRadians(90), rand);

            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Sin(radians);
            direction.Y = -(float)Math.Cos(radians); 

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Pushes the particle further against the run direction by 30 on top of the base
            // acceleration.
            if (runningRight)
                p.Acceleration.X -= accel;
            else
                p.Acceleration.X += accel;
        }      
    }
}
