using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// One line of text in a MenuScreen, drawn with a one-pixel outline. Raises Selected when the
    /// menu picks it.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Text colour while the entry is highlighted.
        /// </summary>
        protected Color selectedColor = Color.Yellow;
        /// <summary>
        /// Text colour while another entry is highlighted.
        /// </summary>
        protected Color unselectedColor = Color.White;

        public MenuEntry(string text)
        {
            Text = text;
            OutlineColor = Color.Black;
        }

        public string Text { get; set; }

        public Color OutlineColor { get; set; }

        /// <summary>
        /// The font to draw with; null uses the ScreenManager's font.
        /// </summary>
        public SpriteFont CustomFont { get; set; }

        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Raises Selected; called by the menu when this entry is chosen.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
            {
                Selected(this, new PlayerIndexEventArgs(playerIndex));
            }
        }

        public virtual void LoadContent(ContentManager content)
        {
        }

        /// <summary>
        /// Draws the text with its top-left corner at position, inside the menu's open batch,
        /// faded with the menu's transition.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
            SpriteFont font = CustomFont ?? screen.ScreenManager.Font;
            byte alpha = screen.TransitionAlpha;

            Color outline = new Color(OutlineColor, alpha);
            spriteBatch.DrawString(font, Text, position + new Vector2(-1, 0), outline);
            spriteBatch.DrawString(font, Text, position + new Vector2(1, 0), outline);
            spriteBatch.DrawString(font, Text, position + new Vector2(0, -1), outline);
            spriteBatch.DrawString(font, Text, position + new Vector2(0, 1), outline);

            Color color = isSelected ? selectedColor : unselectedColor;
            spriteBatch.DrawString(font, Text, position, new Color(color, alpha));
        }
    }
}
