using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// A draw colour that shows a feedback colour for a short time after ChangeColor, then goes
    /// back to its normal colour.
    /// </summary>
    public class TimedColorFeedback
    {
        private float seconds;
        private Color normal;
        private Color changed;
        private float elapsed;

        public TimedColorFeedback(float seconds, Color normal)
        {
            this.seconds = seconds;
            this.normal = normal;
            // Starts as if the last change is already over, so Update gives the normal colour.
            elapsed = seconds;
        }

        /// <summary>
        /// Shows color for the next seconds, counted by Update.
        /// </summary>
        public void ChangeColor(Color color)
        {
            changed = color;
            elapsed = 0f;
        }

        /// <summary>
        /// Call once a frame; returns the colour to draw with.
        /// </summary>
        public Color Update(GameTime gameTime)
        {
            if (elapsed < seconds)
            {
                elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                return changed;
            }
            return normal;
        }
    }
}
