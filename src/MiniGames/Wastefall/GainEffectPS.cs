/*
 * Emits one plus-four sprite per burst that moves up and to the right from the given point for one
 * second, at a fixed scale, with no spin, drawn additively.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Displays the number above the player.
    /// </summary>
    public class GainEffectPS : ParticleSystem
    {
        public GainEffectPS(int howManyEffects)
            : base(howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Wastefall/Textures/Particles/plus4_alpha";
            minInitialSpeed = 50;
            maxInitialSpeed = 50;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 1f;
            maxLifetime = 1f;
            minScale = 0.25f;
            maxScale = 0.25f;
            minNumParticles = 1;
            maxNumParticles = 1;
            minRotationSpeed = 0;
            maxRotationSpeed = 0;
            spriteBlendMode = SpriteBlendMode.Additive;
        }

        protected override Vector2 PickRandomDirection()
        {
            float angle = MathHelper.ToRadians(90);
            Vector2 speed = Vector2.Zero;
            speed.X = (float)(Math.Sin(angle));
            // Both components use Sin(90°) = 1, so the direction is (1, -1): up and to the right,
            // with a length of about 1.41 rather than 1.
            speed.Y = (float)(-Math.Sin(angle));
            return speed;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Adds 200 to 201 to the X acceleration, so the sprite curves further right over its
            // lifetime.
            p.Acceleration.X += CalculationHelper.RandomBetween(200, 201, rand);
        }
    }
}
