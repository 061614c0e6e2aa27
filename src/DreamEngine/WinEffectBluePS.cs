/*
 * Defines a fast, short-lived blue spray that shoots upward and curls to the left. The constants
 * set the speed, lifetime, scale and count ranges. PickRandomDirection aims each particle up or
 * slightly left, and InitializeParticle adds a leftward pull.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// Blue effect used in PooDa for round wins
    /// </summary>
    public class WinEffectBluePS : ParticleSystem
    {
        public WinEffectBluePS(int howManyEffects)
            : base(howManyEffects)
        {
        }    
        
        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/blue";
            
            minInitialSpeed = 500;
            maxInitialSpeed = 750;
            
            minAcceleration = 30;
            maxAcceleration = 50;
            
            minLifetime = 0.3f;
            maxLifetime = 0.8f;
            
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
            // With (sin, -cos), 0° gives (0, -1), which is straight up the screen, and -20° gives
            // about (-0.34, -0.94), tilted left, so every direction falls inside that 20° wedge.
            float angle = CalculationHelper.RandomBetween(MathHelper.ToRadians(-20), MathHelper.ToRadians(0), rand);
            Vector2 direction = Vector2.Zero;

            direction.X = (float)Math.Sin(angle);
            direction.Y = -(float)Math.Cos(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // This is subtracted after the base call, so the 10–30 leftward pull adds to the
            // acceleration the base set rather than replacing it.
            p.Acceleration.X -= CalculationHelper.RandomBetween(10, 30, rand);
        }
    }  
}
