using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Used for transitioning between areas.
    /// </summary>
    public class Transition
    {
        /// <summary>
        /// Full-screen fade overlay. Alpha runs 0 to 1 when fading in and 1 to 0 when fading out.
        /// </summary>
        Texture2D texture;

        bool isTransitionIn;
        bool isTransitionOut;

        float alpha;
        float delta;

        /// <summary>
        /// The transition's alpha value (from 0 to 1).
        /// </summary>
        public float Alpha
        {
            get { return alpha; }
        }

        /// <summary>
        /// Loads the texture that's going to be used for transitioning.
        /// </summary>        
        public void LoadContent(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// Updates the transition.
        /// </summary>
        public void Update()
        {
            // The flag clears only after alpha has already passed its bound, so the final alpha is
            // slightly above 1 or below 0 by up to one step.
            if (isTransitionIn && alpha > 1f) 
            { 
                isTransitionIn = false; 
            }
            if (isTransitionOut && alpha < 0f) 
            { 
                isTransitionOut = false; 
            }

            // Speed is applied once per Update call, so fade length depends on frame count. For
            // example, speed 0.05 takes about 21 frames.
            if (isTransitionOut || isTransitionIn)
            {
                alpha += delta;
            }
        }

        /// <summary>
        /// Transitions into a room.
        /// </summary>        
        public void TransitionIn(float speed)
        {
            isTransitionIn = true;
            isTransitionOut = false;
            alpha = 0;
            delta = speed;
        }

        /// <summary>
        /// Transitions out of a room.
        /// </summary>        
        public void TransitionOut(float speed)
        {
            isTransitionOut = true;
            isTransitionIn = false;
            alpha = 1;
            // Fading out uses a negative step from full opacity.
            delta = -speed;
        }

        /// <summary>
        /// Draws the transition.
        /// </summary>
        /// <param name="spriteBatch">The spritebatch used for drawing.</param>
        /// <param name="color">The color to be drawn (black for normal transitions).</param>
        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            // Covers a fixed 1280x720 area regardless of texture size.
            spriteBatch.Draw(texture, Vector2.Zero, 
                new Rectangle(0, 0, 1280, 720), new Color(color, alpha));
        }
    }
}
