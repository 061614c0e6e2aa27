using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// One particle of a ParticleSystem. Units are pixels and seconds; it is active until it has
    /// lived its Lifetime, so a new particle is inactive.
    /// </summary>
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        // A field, so subclasses can change one component in place (p.Acceleration.X -= ...).
        public Vector2 Acceleration;

        public float Lifetime;
        public float TimeSinceStart;
        public float Scale;
        public float Rotation;
        public float RotationSpeed;

        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotation, float rotationSpeed)
            {
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = scale;
            Rotation = rotation;
            RotationSpeed = rotationSpeed;
            TimeSinceStart = 0f;
        }

        /// <summary>
        /// Moves the particle on by dt seconds: acceleration in px/s^2, velocity in px/s,
        /// rotation speed in rad/s.
        /// </summary>
        public void Update(float dt)
        {
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            TimeSinceStart += dt;
        }
    }
}
