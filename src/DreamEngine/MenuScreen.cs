using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// A screen with a vertical list of entries, 50 pixels apart from menuEntryStartPosition. Up
    /// and down move the highlight (wrapping), select picks the highlighted entry and cancel
    /// leaves the menu.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        const float ENTRY_SPACING = 50;

        string menuTitle;
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Index of the highlighted entry.
        /// </summary>
        protected int selectedEntry;

        /// <summary>
        /// Top-left corner of the first entry.
        /// </summary>
        protected Vector2 menuEntryStartPosition;

        protected MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public override void HandleInput(InputState input)
        {
            if (menuEntries.Count > 0)
            {
                if (input.IsMenuUp(ControllingPlayer))
                {
                    selectedEntry--;
                    if (selectedEntry < 0)
                    {
                        selectedEntry = menuEntries.Count - 1;
                    }
                }

                if (input.IsMenuDown(ControllingPlayer))
                {
                    selectedEntry++;
                    if (selectedEntry >= menuEntries.Count)
                    {
                        selectedEntry = 0;
                    }
                }
            }

            PlayerIndex playerIndex;
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Raises the chosen entry's Selected event.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (entryIndex >= 0 && entryIndex < menuEntries.Count)
            {
                menuEntries[entryIndex].OnSelectEntry(playerIndex);
            }
        }

        /// <summary>
        /// Called when a player cancels the menu; by default this cancels it.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            Cancel(playerIndex);
        }

        /// <summary>
        /// Leaves the menu.
        /// </summary>
        protected virtual void Cancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Draws the title, if any, and the entries in a batch of its own.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            if (!string.IsNullOrEmpty(menuTitle))
            {
                SpriteFont font = ScreenManager.Font;
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 size = font.MeasureString(menuTitle);
                spriteBatch.DrawString(font, menuTitle, new Vector2((viewport.Width - size.X) / 2, 80),
                    new Color(Color.White, TransitionAlpha));
            }

            Vector2 position = menuEntryStartPosition;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                menuEntries[i].Draw(this, position, IsActive && i == selectedEntry, gameTime);
                position.Y += ENTRY_SPACING;
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
