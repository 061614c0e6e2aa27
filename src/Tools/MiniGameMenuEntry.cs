/*
 * Menu entry for mini game menus that uses the shared menu font and turns dark green when
 * selected. When selected, it also draws a spinning logo to its left before the base draws the
 * text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DreamEngine;
using SpriteSheetRuntime;

namespace SelnoVia.Tools
{
    public class MiniGameMenuEntry : MenuEntry
    {
        private float rotate = 0f;

        public MiniGameMenuEntry(string text)
            : base(text)
        {
            selectedColor = Color.DarkGreen;
        }

        public override void LoadContent(ContentManager content)
        {
            CustomFont = GameContent.MenuFont;
        }

        public override void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;

            // The angle grows by 0.02 radians on every Draw call, whether selected or not, so a
            // full turn takes about 314 calls.
            rotate += 0.02f;
            if (isSelected)
            {
                // The (25, 25) origin makes the logo spin about that point, and its alpha follows
                // the screen's transition.
                spriteBatch.Draw(GameContent.GlobalSheet.Texture, position + new Vector2(-30, 26), GameContent.GlobalSheet.SourceRectangle("logo"), 
                    new Color(Color.White, screen.TransitionAlpha), rotate, new Vector2(25, 25), 
                    1f, SpriteEffects.None, 0f);
            }
            
            base.Draw(screen, position, isSelected, gameTime);
        }

    }
}
