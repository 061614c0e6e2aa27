using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// A 2D camera that eases toward a target point and keeps it at the centre of the viewport.
    /// </summary>
    public class Camera
    {
        private Game game;
        private float speed;
        private Vector2 focus;
        private Vector2 target;

        /// <summary>
        /// speed is the share of the remaining distance covered per second.
        /// </summary>
        public Camera(Game game, float speed)
        {
            this.game = game;
            this.speed = speed;
        }

        /// <summary>
        /// The world point currently at the viewport centre.
        /// </summary>
        public Vector2 Focus
        {
            get { return focus; }
        }

        /// <summary>
        /// World to screen translation for SpriteBatch.Begin.
        /// </summary>
        public Matrix Transform
        {
            get
            {
                Viewport viewport = game.GraphicsDevice.Viewport;
                return Matrix.CreateTranslation(-focus.X + viewport.Width / 2f, -focus.Y + viewport.Height / 2f, 0);
            }
        }

        /// <summary>
        /// Sets the point the camera moves toward.
        /// </summary>
        public void SetFocus(Vector2 target)
        {
            this.target = target;
        }

        public void Update(GameTime gameTime)
        {
            float amount = MathHelper.Clamp(speed * (float)gameTime.ElapsedGameTime.TotalSeconds, 0, 1);
            focus = Vector2.Lerp(focus, target, amount);
        }
    }
}
