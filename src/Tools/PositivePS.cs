/*
 * Configures a quick burst of five to seven pos particles, fast (400 to 450) and short-lived (0.2
 * to 0.3 seconds), leaving all other settings and behaviour to the ParticleSystem base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.Tools
{
	public class PositivePS : ParticleSystem
	{
        public PositivePS(int howMany) : base(howMany) { }

		protected override void InitializeConstants()
		{
			textureFilename = "Textures/Particles/pos";

            minInitialSpeed = 400;
            maxInitialSpeed = 450;

			minLifetime = 0.2f;
			maxLifetime = 0.3f;

			minScale = 0.25f;
			maxScale = 0.3f;
            
            minNumParticles = 5;
            maxNumParticles = 7;

			spriteBlendMode = SpriteBlendMode.AlphaBlend;
		}
	}
}
