using System;
using Microsoft.Xna.Framework;

namespace DreamEngine
{
    public static class CalculationHelper
    {
        /// <summary>
        /// A random float between min and max. The bounds may be given either way round, and equal
        /// bounds give that value.
        /// </summary>
        public static float RandomBetween(float min, float max, Random random)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// The position moved by a random amount between -amount and amount on each axis.
        /// </summary>
        public static Vector2 Jitter(Vector2 position, Random random, float amount)
        {
            return new Vector2(position.X + RandomBetween(-amount, amount, random),
                               position.Y + RandomBetween(-amount, amount, random));
        }

        /// <summary>
        /// A draw scale that swells between 1 and 1.1 about once a second.
        /// </summary>
        public static float Pulsate(float totalSeconds)
        {
            return 1 + 0.05f * ((float)Math.Sin(totalSeconds * 6) + 1);
        }
    }
}
