using Microsoft.Xna.Framework;

namespace DreamEngine
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Moves the rectangle's top-left corner to the position; the size stays.
        /// </summary>
        public static void SetRectanglePosition(this ref Rectangle rect, Vector2 position)
        {
            rect.X = (int)position.X;
            rect.Y = (int)position.Y;
        }
    }
}
