using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// An effect that stays active for duration seconds after activateEffect, then turns itself
    /// off through deactivateEffect.
    /// </summary>
    public abstract class TimedEffect : IEffect
    {
        protected Vector2 position;

        /// <summary>
        /// How long the effect stays active, in seconds.
        /// </summary>
        protected float duration;

        protected bool isActive;

        /// <summary>
        /// While set, the base Draw shows a debug marker at position for the active effect.
        /// </summary>
        protected bool isDrawingTestEffect = true;

        /// <summary>
        /// Names the test effect being shown.
        /// </summary>
        protected string testEffectName;

        private float elapsed;
        private Texture2D testMarker;

        /// <summary>
        /// Turns the effect on, or restarts its time if it is already on.
        /// </summary>
        protected void activateEffect()
        {
            isActive = true;
            elapsed = 0f;
        }

        protected virtual void deactivateEffect()
        {
            isActive = false;
        }

        public virtual void Initialize()
        {
        }

        public virtual void LoadContent(ContentManager content)
        {
        }

        /// <summary>
        /// Counts the active time and turns the effect off once duration has passed.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (isActive)
            {
                elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (elapsed >= duration)
                {
                    deactivateEffect();
                }
            }
        }

        /// <summary>
        /// Debug marker only: a small square at position, in its own batch.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            if (isActive && isDrawingTestEffect)
            {
                if (testMarker == null)
                {
                    testMarker = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
                    testMarker.SetData(new Color[] { Color.White });
                }

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(testMarker, new Rectangle((int)position.X - 4, (int)position.Y - 4, 8, 8), Color.Magenta);
                spriteBatch.End();
            }
        }
    }
}
