#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using DreamEngine;
using SelnoVia.Tools;
#endregion

namespace SelnoVia.Tools
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen.
    /// By default this just draws the entry text string,
    /// but it can be customized to display menu
    /// entries in different ways. This also provides an event that
    /// gets raised when the menu entry is selected.
    /// </summary>
    public class PauseMenuEntry : MenuEntry
    {
        /// <summary>
        /// Rotation angle in radians for the marker. It grows by 0.02 on every Draw call, so the
        /// spin speed depends on frame rate. At 60 fps that is about 1.2 radians per second.
        /// </summary>
        float rotate;
        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public PauseMenuEntry(string text)
            : base(text)
        {
            // The green highlight shows which entry is selected. The black outline keeps the text
            // readable on light backgrounds.
            selectedColor = Color.LightGreen;
            unselectedColor = Color.White;
            OutlineColor = Color.Black;
        }

        #region Update and Draw

        /// <summary>
        /// Loads the entry's font.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            // Uses the shared menu font that GameContent already holds, so the content manager
            // passed in is not used.
            this.CustomFont = GameContent.MenuFont;
        }

        /// <summary>
        /// Draws the entry.
        /// </summary>
        public override void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
            // The angle advances even when the entry is not selected, so the marker does not
            // restart from zero when selection moves here.
            rotate += 0.02f;
            if (isSelected)
            {
                // The origin (25, 25) is the centre the logo spins around. The (-30, 26) offset
                // puts the marker to the left of the text. Its alpha follows TransitionAlpha, so
                // it fades with the screen.
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, position + new Vector2(-30f, 26f), GameContent.GlobalSheet.SourceRectangle("logo"), new Color(Color.White, screen.TransitionAlpha), rotate, new Vector2(25f, 25f), 1f, SpriteEffects.None, 0f);
            }
            base.Draw(screen, position, isSelected, gameTime);
        }

        

        #endregion
    }
}
