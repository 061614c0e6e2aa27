/*
 * Sets up a particle system that throws one to three plastic litter sprites upward, leaning right,
 * each lasting half a second to a second and spinning as it flies. The texture is one of two,
 * because Next(0, 2) returns 0 or 1, giving the suffix "plasticp0" or "plasticp1".
 * InitializeConstants fills in the ranges the base class draws from. PickRandomDirection tilts
 * each launch up to 20 degrees off vertical. InitializeParticle then adds extra sideways
 * acceleration after the base class has set its own.
 */
#region using statements

using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

#endregion

namespace DreamEngine
{
    /// <summary>
    /// ParticleSystem for plastic litter pieces
    /// </summary>
    public class LoseEffectPlasticPS : ParticleSystem
    {
        public LoseEffectPlasticPS(int howManyEffects) : base(howManyEffects) { }

        /// <summary>
        /// Change the constants to get the desired effect! :D
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = "Textures/LitterPieces/Plastic/plasticp" + rand.Next(0, 2);

            minInitialSpeed = 200;
            maxInitialSpeed = 300;

            minAcceleration = 30;
            maxAcceleration = 50;
            minLifetime = 1.0f / 2.0f;
            maxLifetime = 1f;

            minScale = 1.0f;
            maxScale = 1.0f;
            minNumParticles = 1;
            maxNumParticles = 3;

            minRotationSpeed = 1f;
            maxRotationSpeed = 2f;
            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        /// <summary>
        /// Example of a specific particle direction.
        /// </summary>
        protected override Vector2 PickRandomDirection()
        {
            // The angle is measured from straight up: 0 gives (0, -1), which points up because
            // screen Y grows downward. 20 degrees gives about (0.34, -0.94), which leans right
            // because sine is positive.
            float radians = CalculationHelper.RandomBetween(MathHelper.ToRadians(20), MathHelper.ToRadians(0), rand);
            Vector2 Direction = Vector2.Zero;
            Direction.X = (float)Math.Sin(radians);
            Direction.Y = -(float)Math.Cos(radians);
            return Direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // This runs after base.InitializeParticle, so the 10 to 30 adds to the acceleration
            // the base already picked, making each piece drift further right over its lifetime.
            p.Acceleration.X += CalculationHelper.RandomBetween(10, 30, rand);
        }


    }
}
