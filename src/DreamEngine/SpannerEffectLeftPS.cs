/*
 * Configures a smoke particle system whose particles leave within ten degrees of straight down and
 * are pushed left by extra per-particle acceleration. The base ParticleSystem does the spawning
 * and updating.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
	public class SpannerEffectLeftPS : ParticleSystem
	{
		public SpannerEffectLeftPS(int howManyEffects)
			: base(howManyEffects)
		{
		}

		protected override void InitializeConstants()
		{
			textureFilename = "Wastefall/Textures/Particles/smoke";

			minInitialSpeed = 20;
			maxInitialSpeed = 100;

			minAcceleration = 0f;
			maxAcceleration = 0f;

			minLifetime = 1.0f;
			maxLifetime = 2f;

			minScale = 0.3f;
			maxScale = 0.7f;

			minNumParticles = 7;
			maxNumParticles = 15;

			minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
			maxRotationSpeed = MathHelper.PiOver4 / 2.0f;


			spriteBlendMode = SpriteBlendMode.AlphaBlend;
		}

		protected override Vector2 PickRandomDirection()
		{
			// The angle falls between 80 and 100 degrees. With screen Y growing downward, a sine
			// near 1 points the direction mostly down; for example, 90 degrees gives (0, 1).
			float randomAngle = CalculationHelper.RandomBetween(MathHelper.ToRadians(90.0f - 10.0f), MathHelper.ToRadians(90.0f + 10.0f), rand);
			Vector2 dir = Vector2.Zero;
			dir.X = (float)Math.Cos(randomAngle);
			dir.Y = (float)Math.Sin(randomAngle);

			return dir;
		}

		protected override void InitializeParticle(Particle p, Vector2 where)
		{
			base.InitializeParticle(p, where);
			// This runs after the base setup, so the leftward push of 20 to 70 is added on top of
			// whatever acceleration the base assigned.
			p.Acceleration.X -= CalculationHelper.RandomBetween(20f, 70f, rand);
		}
	}
}
