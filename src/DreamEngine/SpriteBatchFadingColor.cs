using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// A pulsing alpha: each GetColor call moves it one step up to the maximum, then back down
    /// to the step size, and so on.
    /// </summary>
    public class SpriteBatchFadingColor
    {
        private float alpha;
        private bool isFadingIn = true;

        /// <summary>
        /// The current alpha, 0 to 1; 0 before the first GetColor.
        /// </summary>
        public float Alpha
        {
            get { return alpha; }
        }

        /// <summary>
        /// Advances the pulse by step and returns color with the new alpha.
        /// </summary>
        public Color GetColor(Color color, float step, float max)
        {
            if (isFadingIn)
            {
                alpha += step;
                if (alpha >= max)
                {
                    alpha = max;
                    isFadingIn = false;
                }
            }
            else
            {
                alpha -= step;
                if (alpha <= step)
                {
                    alpha = step;
                    isFadingIn = true;
                }
            }
            return new Color(color, alpha);
        }
    }
}
