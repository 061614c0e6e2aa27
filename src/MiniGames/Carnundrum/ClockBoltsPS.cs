using Microsoft.Xna.Framework;
using DreamEngine;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// <summary>
    /// Creates a bolt at the respective position
    /// </summary>
    public class ClockBoltsPS : ParticleSystem
    {
        #region Constructor
        /// <summary>
        /// howMany is passed to the base particle system as its capacity.
        /// </summary>
        public ClockBoltsPS(int howMany)
            :base(howMany)
        {
            
        }
        #endregion

        /// <summary>
        /// Initializes all constants required for a bolt, texture, speed....etc
        /// </summary>
        protected override void InitializeConstants()
        {
            // Each burst emits 1 to 4 bolts that spin and fade within 0.7 to 0.8 seconds.
            textureFilename = "Carnundrum/Textures/Particles/bolt";

            minInitialSpeed = 100;
            maxInitialSpeed = 150;

            minLifetime = .7f;
            maxLifetime = .8f;

            minScale = .5f;
            maxScale = .7f;

            minRotationSpeed = 2.0f;
            maxRotationSpeed = 4.0f;

            minNumParticles = 1;
            maxNumParticles = 4;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }
    }
}
