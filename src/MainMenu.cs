/*
 * Main menu screen with four entries. Each selection resets the inactivity timer, plays a sound
 * and asks Menus to push another screen. The timer only advances while this screen is active, and
 * after 30 seconds with no navigation or selection the title screen is pushed. Entry graphics load
 * into the screen's own ContentManager, which is created on first load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia {
    public class MainMenu : MenuScreen {

        const float RETURN_TO_TITLE_DELAY = 30;  // seconds until title screen

        ContentManager content;

        /// <summary>
        /// Measures idle time on this menu. Every handler below resets it, so only a stretch with
        /// no input reaches RETURN_TO_TITLE_DELAY.
        /// </summary>
        Timer inactiveTimer = new Timer();

        public MainMenu() : base("") {

            // Screen position of the first menu entry.
            menuEntryStartPosition = new Vector2(580, 260);

            // create our menu entries
            MiniGameMenuEntry playGameMenuEntry = new MiniGameMenuEntry("Play!");
            MiniGameMenuEntry optionsMenuEntry = new MiniGameMenuEntry("Options");
            MiniGameMenuEntry creditsMenuEntry = new MiniGameMenuEntry("Credits");
            MiniGameMenuEntry quitGameMenuEntry = new MiniGameMenuEntry("Quit");           

            // hook up menu event handlers
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            // Quit ignores the sender and event arguments and always passes PlayerIndex.One.
            quitGameMenuEntry.Selected += (e,f) => { OnSelectCancel(PlayerIndex.One); };

            // add entries to the menu
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            inactiveTimer.Start();
            inactiveTimer.IsLooping = true;
        }

        /// <summary>
        /// Load graphics content for the menu and its entries.
        /// </summary>
        public override void LoadContent() {
            // The manager is created only once, so a second LoadContent call reuses it instead of
            // replacing it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            foreach (MenuEntry m in MenuEntries)
                m.LoadContent(content);

            base.LoadContent();
        }

        /// <summary>
        /// Unloads the menu's own content when the screen is removed.
        /// </summary>
        public override void UnloadContent() {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {

            // While another screen has focus or covers this one, the timer stands still, so time
            // spent in submenus does not count as idle time.
            if (IsActive) {
                inactiveTimer.Update(gameTime);

                // return to the title screen after this many seconds of inactivity
                if (inactiveTimer.Seconds > RETURN_TO_TITLE_DELAY) {
                    // Resetting before pushing the title screen starts a fresh 30-second count if
                    // this menu becomes active again.
                    inactiveTimer.Reset();
                    Menus.AddTitleScreen(ScreenManager);
                }
            }
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input) {
            // reset
            if (input.IsMenuUp(null) || input.IsMenuDown(null)) {
                inactiveTimer.Reset();
                SoundPlayer.PlaySound(SoundContent.NavigateSound);
            }
                
            // The base class turns select and cancel input into the entry and cancel handlers
            // below.
            base.HandleInput(input);
        }

        private void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            inactiveTimer.Reset();
            SoundPlayer.PlaySound(SoundContent.SelectSound);

            Menus.AddGameSelectScreen(ScreenManager);
        }
        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            inactiveTimer.Reset();
            SoundPlayer.PlaySound(SoundContent.SelectSound);

            Menus.AddGameOptionsScreen(ScreenManager);
        }

        private void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e) {
            inactiveTimer.Reset();
            SoundPlayer.PlaySound(SoundContent.SelectSound);

            Menus.AddGameCreditsScreen(ScreenManager);
        }

        /// <summary>
        /// Back input leads to the quit screen with the back sound.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex) {
            inactiveTimer.Reset();
            SoundPlayer.PlaySound(SoundContent.BackSound);

            Menus.AddGameQuitScreen(ScreenManager);
        }
        /// <summary>
        /// Reached from the Quit entry. It also leads to the quit screen, but plays the select
        /// sound instead of the back sound that OnCancel uses.
        /// </summary>
        protected void OnSelectCancel(PlayerIndex playerIndex) {
            inactiveTimer.Reset();
            SoundPlayer.PlaySound(SoundContent.SelectSound);

            Menus.AddGameQuitScreen(ScreenManager);
        }
    }
}
