using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// Base of every 2D particle system. A subclass sets the constants in InitializeConstants and
    /// may change the direction and the particles it starts. Each system holds a fixed pool of
    /// howManyEffects * maxNumParticles particles; when the pool is used up, AddParticles starts
    /// fewer or none. Draw opens and closes its own batch with the system's blend mode.
    /// </summary>
    public abstract class ParticleSystem
    {
        private int howManyEffects;

        private Texture2D texture;
        private Vector2 origin;

        /// <summary>
        /// The whole pool, active and inactive particles alike.
        /// </summary>
        protected Particle[] particles = new Particle[0];
        private Queue<Particle> freeParticles;

        protected Random rand = new Random();

        #region Constants set by InitializeConstants
        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        // Acceleration along the particle's direction, in px/s^2.
        protected float minAcceleration;
        protected float maxAcceleration;

        protected float minLifetime;
        protected float maxLifetime;

        protected float minScale;
        protected float maxScale;

        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        // Particles started by one AddParticles call, both bounds included.
        protected int minNumParticles;
        protected int maxNumParticles;

        protected SpriteBlendMode spriteBlendMode;
        #endregion

        /// <summary>
        /// howManyEffects is how many bursts of maxNumParticles can be alive at once.
        /// </summary>
        protected ParticleSystem(int howManyEffects)
        {
            this.howManyEffects = howManyEffects;
        }

        protected abstract void InitializeConstants();

        /// <summary>
        /// Sets the constants and fills the pool with free particles.
        /// </summary>
        public virtual void Initialize()
        {
            InitializeConstants();

            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
        }

        public virtual void LoadContent(ContentManager content)
        {
            if (freeParticles == null)
            {
                Initialize();
            }

            texture = content.Load<Texture2D>(textureFilename);
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        /// <summary>
        /// Starts minNumParticles to maxNumParticles particles at where, as many as the pool
        /// still holds. Does nothing before Initialize.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            if (freeParticles == null)
            {
                return;
            }

            int numParticles = rand.Next(minNumParticles, maxNumParticles + 1);
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }

        /// <summary>
        /// A uniformly random unit vector.
        /// </summary>
        protected virtual Vector2 PickRandomDirection()
        {
            float angle = CalculationHelper.RandomBetween(0, MathHelper.TwoPi, rand);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        /// <summary>
        /// Speed and acceleration both point along PickRandomDirection. The starting angle is
        /// random only for particles that spin.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            Vector2 direction = PickRandomDirection();

            float velocity = CalculationHelper.RandomBetween(minInitialSpeed, maxInitialSpeed, rand);
            float acceleration = CalculationHelper.RandomBetween(minAcceleration, maxAcceleration, rand);
            float lifetime = CalculationHelper.RandomBetween(minLifetime, maxLifetime, rand);
            float scale = CalculationHelper.RandomBetween(minScale, maxScale, rand);
            float rotationSpeed = CalculationHelper.RandomBetween(minRotationSpeed, maxRotationSpeed, rand);

            float rotation = 0f;
            if (minRotationSpeed != 0 || maxRotationSpeed != 0)
            {
                rotation = CalculationHelper.RandomBetween(0, MathHelper.TwoPi, rand);
            }

            p.Initialize(where, velocity * direction, acceleration * direction,
                lifetime, scale, rotation, rotationSpeed);
        }

        /// <summary>
        /// Moves the active particles on; a particle whose lifetime is over goes back to the pool.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }
        }

        /// <summary>
        /// Called outside any batch: opens its own with spriteBlendMode. Each particle fades in
        /// and then out over its life.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (texture == null)
            {
                return;
            }

            spriteBatch.Begin(spriteBlendMode);
            foreach (Particle p in particles)
            {
                if (!p.Active)
                {
                    continue;
                }

                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);

                spriteBatch.Draw(texture, p.Position, null, new Color(Color.White, alpha),
                    p.Rotation, origin, p.Scale, SpriteEffects.None, 0f);
            }
            spriteBatch.End();
        }
    }
}
