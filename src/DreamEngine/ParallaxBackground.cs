using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// Layers drawn back to front, each scrolling left by its own factor and tiled across the
    /// screen.
    /// </summary>
    public class ParallaxBackground
    {
        /// <summary>
        /// A layer with factor 1 moves one pixel per 1/60 second.
        /// </summary>
        private const float PIXELS_PER_SECOND = 60f;

        private class Layer
        {
            public Texture2D Texture;
            public float ScrollFactor;
            public float Offset;
        }

        private List<Layer> layers = new List<Layer>();

        /// <summary>
        /// Adds a layer in front of those already added. A scroll factor of 0 keeps it still.
        /// </summary>
        public void AddTexture(Texture2D texture, float scrollFactor)
        {
            Layer layer = new Layer();
            layer.Texture = texture;
            layer.ScrollFactor = scrollFactor;
            layers.Add(layer);
        }

        public void Update(GameTime gameTime)
        {
            float distance = (float)gameTime.ElapsedGameTime.TotalSeconds * PIXELS_PER_SECOND;

            foreach (Layer layer in layers)
            {
                // Wraps at the texture width, so the tiles join without a gap.
                layer.Offset = (layer.Offset + layer.ScrollFactor * distance) % layer.Texture.Width;
            }
        }

        /// <summary>
        /// Draws into the caller's open batch, leaving out the layers whose texture is in
        /// ignored (null leaves out none).
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, List<Texture2D> ignored)
        {
            int screenWidth = spriteBatch.GraphicsDevice.Viewport.Width;

            foreach (Layer layer in layers)
            {
                if (ignored != null && ignored.Contains(layer.Texture))
                {
                    continue;
                }

                for (int x = -(int)layer.Offset; x < screenWidth; x += layer.Texture.Width)
                {
                    spriteBatch.Draw(layer.Texture, new Vector2(x, 0), Color.White);
                }
            }
        }
    }
}
