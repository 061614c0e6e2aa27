using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia
{
    /// <summary>
    /// Class that allows game menu screens to be added to the screen manager easily
    /// </summary>
    public static class Menus
    {
        /// <summary>
        /// Adds the title screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddTitleScreen(ScreenManager screenManager)
        {
            // The title screen is loaded through the loading screen, while other menus are added
            // directly.
            LoadingScreen.Load(screenManager, true, null, new Title());
        }

        /// <summary>
        /// Adds the main menu screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddMainMenuScreen(ScreenManager screenManager)
        {
            // Each visit to the main menu moves on to the next menu track.
            MusicPlayer.PlayMenuSong();
            screenManager.AddScreen(new MainMenu(), null);
        }

        /// <summary>
        /// Adds the game select screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddGameSelectScreen(ScreenManager screenManager)
        {
            screenManager.AddScreen(new GameSelectMenu(), null);
        }

        /// <summary>
        /// Adds the options select screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddGameOptionsScreen(ScreenManager screenManager)
        {
            screenManager.AddScreen(new OptionsMenu(), null);
        }

        /// <summary>
        /// Adds the credits select screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddGameCreditsScreen(ScreenManager screenManager)
        {
            screenManager.AddScreen(new Credits(), null);
        }

        /// <summary>
        /// Adds the quit screen to the screen manager
        /// </summary>
        /// <param name="screenManager"></param>
        public static void AddGameQuitScreen(ScreenManager screenManager)
        {
            screenManager.AddScreen(new Quit(), null);
        }
    }
}
