using System.Runtime;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    // The FireWorksYellowPS class encapsulates a system that
    // controls the particles used for the win yellow effect.
    // It derives from ParticleSystem, which manages all
    // aspects of drawing and updating the particles. This
    // class only needs to specify the constant values that
    // control how many particles to initialize, and what
    // size and color they should be.
    public class FireWorksYellowPS : ParticleSystem
    {
        /// <summary>
        /// howMany is passed straight to ParticleSystem, which uses it for how many effects this
        /// system can show at the same time.
        /// </summary>
        public FireWorksYellowPS(int howMany)
            : base(howMany) 
        {
        }
        // These are the constants that control how these particles behave. This class
        // derives from ParticleSystem, which will call this method when initializing
        // the particle system. Here, we can specify min/max values for speed, lifetime,
        // angle, color, and other properties. One min/max combination will be chosen for
        // each particle, at random.
        protected override void InitializeConstants()
        {
            // Content path of the particle texture. LoadContent on the base class loads it, so it
            // must match an asset in the content project.
            textureFilename = "Wastefall/Textures/Particles/yellow";

            // Initial speed, in pixels per second. Each particle picks a value from this range at
            // random.
            minInitialSpeed = 350;
            maxInitialSpeed = 400;

            // Each particle lives 0.4 to 0.6 seconds, so a burst is gone in well under a second.
            minLifetime = 0.4f;
            maxLifetime = 0.6f;

            minScale = 0.25f;
            maxScale = 0.3f;

            // Generally, improving performance means keeping the number of particles down.
            // Any time you're using particle systems, it's worth testing to see how much of
            // a difference it makes to turn down the number of particles.
            minNumParticles = 20;
            // Each AddParticles call spawns between 20 and 30 particles.
            maxNumParticles = 30;

            // Additive particle effects look brighter than alpha blended ones.
            // Experiment with using different blend modes.
            spriteBlendMode = SpriteBlendMode.Additive;
        }

        /// <summary>
        /// Acceleration is added to each frame, so the downward pull keeps growing. For example, at
        /// 60 fps one frame is about 0.0167 s, so 9.8 * 0.0167 * 300 adds about 49 to
        /// Acceleration.Y every frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Pull every particle down a little more each frame.
            foreach (Particle p in particles)
                p.Acceleration += new Vector2(0, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * (100 * 3));

            // Gravity goes in before base.Update, so the particles move with this frame's
            // acceleration.
            base.Update(gameTime);
        }
    }
}
