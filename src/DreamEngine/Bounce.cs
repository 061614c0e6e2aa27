using System;
using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// A vertical bob: a sine offset of amount * height pixels either way, speed radians per
    /// second.
    /// </summary>
    public class Bounce
    {
        private float amount;
        private float speed;
        private float height;

        public Bounce(float amount, float speed, float height)
        {
            this.amount = amount;
            this.speed = speed;
            this.height = height;
        }

        /// <summary>
        /// Returns the Y offset to add to a base Y. position.X shifts the phase, so objects at
        /// different x bob out of step; position.Y is not used.
        /// </summary>
        public float Update(GameTime gameTime, Vector2 position)
        {
            return (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * speed + position.X) * amount * height;
        }
    }
}
