using System.Runtime;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    // The FailPS class encapsulates a system that
    // controls the particles used for the fail particle
    // effect. It derives from ParticleSystem, which
    // manages all aspects of drawing and updating the particles.
    // This class only needs to specify the constant values that
    // control how many particles to initialize, and what
    // size and color they should be.
    public class FailPS : ParticleSystem
    {
        /// <summary>
        /// howMany is passed to ParticleSystem and sets how many fail effects can be shown at once.
        /// </summary>
        public FailPS(int howMany)
            : base(howMany) 
        {
        }

        // These are the constants that control how these
        // particles behave. This class derives from
        // ParticleSystem, which will call this method
        // when initializing the particle system.
        // Here, we can specify min/max values for
        // speed, lifetime, angle, color, and other
        // properties. One min/max combination will be
        // chosen for each particle, at random.
        protected override void InitializeConstants()
        {
            // The cloud texture is loaded by the base class from this path.
            textureFilename = "Textures/Particles/cloud";

            // The speed range is narrow (200 to 220), so all puffs spread at nearly the same rate.
            minInitialSpeed = 200;
            maxInitialSpeed = 220;

            // Acceleration is picked per particle from 101 to 151. It is added to the speed along
            // the particle's direction.
            minAcceleration = 101;
            maxAcceleration = 151;

            // The puff lasts only 0.4 to 0.6 seconds.
            minLifetime = 0.4f;
            maxLifetime = 0.6f;

            minScale = 0.5f;
            maxScale = 0.6f;

            // Generally, improving performance means keeping
            // the number of particles down. Any time you're using
            // particle systems, it's worth testing to see how
            // much of a difference it makes to turn down the
            // number of particles.
            minNumParticles = 7;
            // A fail burst is small: 7 to 10 particles per AddParticles call.
            maxNumParticles = 10;

            // Additive particle effects look brighter than alpha
            // blended ones. Experiment with using different
            // blend modes.
            spriteBlendMode = SpriteBlendMode.Additive;
        }
    }
}
