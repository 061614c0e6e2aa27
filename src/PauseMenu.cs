using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DreamEngine;

namespace SelnoVia
{
    /// <summary>
    /// Popup pause menu with resume, music volume, sound volume, vibration and quit options.
    /// </summary>
    public class PauseMenu : MenuScreen
    {
        // Constantes used for menu entry next to item selected
        /// <summary>
        /// Indices into MenuEntries; they must match the order the entries are added below, with
        /// Resume at 0 and Quit at 4.
        /// </summary>
        const int MUSIC_VOL = 1;
        const int SFX_VOL = 2;
        const int VIBRATION = 3;

        // Pointer to content Manager
        ContentManager content;

        #region Constructor
        /// <summary>
        /// Constructor for Pause Menu calls base of MenuScreen to create menus
        /// </summary>
        public PauseMenu()
            : base("")
        {
            //Determines that the pause menu is a popup
            IsPopup = true;

            // set up menu items
            menuEntryStartPosition = new Vector2(720 - 200, 250);

            // Create each menu item               
            MenuEntry resumeMenuEntry = new Tools.PauseMenuEntry("Resume");
            // Music, SFX and Vibration have no Selected handler; they react only to left, right or
            // select in HandleInput.
            MenuEntry changeMusicMenuEntry = new Tools.PauseMenuEntry("Music");
            MenuEntry changeSoundMenuEntry = new Tools.PauseMenuEntry("SFX");
            MenuEntry changeVibrationMenuEntry = new Tools.PauseMenuEntry("Vibration");
            MenuEntry quitGameMenuEntry = new Tools.PauseMenuEntry("Quit");

            // Hook up menu event handlers
            resumeMenuEntry.Selected += delegate
            {
                // Resume brings back sounds and music before closing, so the game continues with
                // audio where it stopped.
                SoundPlayer.ResumeSounds();
                SoundPlayer.PlaySound(Tools.SoundContent.SelectSound);
                Tools.MusicPlayer.Resume();
                ExitScreen();
            };         
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;      
            
            // Add entries to the menu
            MenuEntries.Add(resumeMenuEntry);
            MenuEntries.Add(changeMusicMenuEntry);
            MenuEntries.Add(changeSoundMenuEntry);
            MenuEntries.Add(changeVibrationMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion    
        #region Load Content
        // INSTANTIATE CONTENT
        public override void LoadContent()
        {
            // Reuse an existing content manager so loading again does not create a second one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Instanciate everything for menu Entries from list
            foreach (MenuEntry menuEntry in MenuEntries)
            {
                menuEntry.LoadContent(content);
            }

            base.LoadContent();
        }
        #endregion
        #region Update
        public override void HandleInput(InputState input)
        {
            PlayerIndex pIndex;
            // Passing null accepts a press from any controller, so any player can change the
            // settings.
            if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, null, out pIndex) ||
                input.IsNewButtonPress(Buttons.DPadLeft, null, out pIndex))
            {
                // move left on any selection
                if ( selectedEntry == MUSIC_VOL)
                    Tools.MusicPlayer.DecreaseVolume();
                // Left on SFX plays the sub sound after lowering, so the player hears the new
                // volume.
                if ( selectedEntry == SFX_VOL)
                {
                    SoundPlayer.DecreaseVolume();
                    SoundPlayer.PlaySound(Tools.SoundContent.NavigateSubSound);
                }
                if (selectedEntry == VIBRATION)
                {
                    SoundPlayer.PlaySound(Tools.SoundContent.ChangeSound);
                    // Left, right and select all flip vibration, so each press toggles between on
                    // and off.
                    if (!PadInput.IsRumbleDisabled)
                        PadInput.IsRumbleDisabled = true;
                    else
                        PadInput.IsRumbleDisabled = false;
                }                    
            }            
            // Only the navigation sound plays here; moving the selection itself is done by the
            // base class.
            if (input.IsMenuUp(null) || input.IsMenuDown(null))
            {
                SoundPlayer.PlaySound(Tools.SoundContent.NavigateSound);
            }

            if (input.IsNewButtonPress(Buttons.LeftThumbstickRight, null, out pIndex) ||
                input.IsNewButtonPress(Buttons.DPadRight, null, out pIndex))
            {
                // move right on any selection
                if (selectedEntry == MUSIC_VOL)
                    Tools.MusicPlayer.IncreaseVolume();
                if (selectedEntry == SFX_VOL)
                {
                    // The sound only plays when the volume is below 0.95 before the increase, so
                    // pressing right at the top makes no sound.
                    bool isVolIncrease = false;

                    if (SoundPlayer.Volume < 0.95f)
                        isVolIncrease = true;
                    SoundPlayer.IncreaseVolume();

                    if (isVolIncrease)
                        SoundPlayer.PlaySound(Tools.SoundContent.NavigateSubSound);
                }
                if (selectedEntry == VIBRATION)
                {
                    SoundPlayer.PlaySound(Tools.SoundContent.ChangeSound);
                    if (!PadInput.IsRumbleDisabled)
                        PadInput.IsRumbleDisabled = true;
                    else
                        PadInput.IsRumbleDisabled = false;
                }
            }
            if (input.IsMenuSelect(null, out pIndex) && selectedEntry == VIBRATION)
            {
                // how to select vibration menu entry
                SoundPlayer.PlaySound(Tools.SoundContent.ChangeSound);
                if (!PadInput.IsRumbleDisabled)
                    PadInput.IsRumbleDisabled = true;
                else
                    PadInput.IsRumbleDisabled = false;
            }

            // Called last so the settings changes above apply in the same frame as the base menu
            // handling.
            base.HandleInput(input);
        }

        //handle input for menu item selected
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Load the main menu before switching songs and clearing sounds, so no game sound
            // keeps playing into the menu.
            LoadingScreen.Load(ScreenManager, true, null, new MainMenu());

            // set menu song to play
            Tools.MusicPlayer.PlayMenuSong();
            SoundPlayer.ClearSounds();
        }

        //Handle cancel from escape on PC, B on 360 to go back to game prior.
        protected override void Cancel(PlayerIndex playerIndex)
        {
            // Cancel restores audio the same way Resume does, then plays the back sound.
            SoundPlayer.ResumeSounds();
            SoundPlayer.PlaySound(Tools.SoundContent.BackSound);
            Tools.MusicPlayer.Resume();
            base.Cancel(playerIndex);
        }
        #endregion
        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // The name must match a region name in the global sheet, "on" or "off".
            string rumble = "on";
            if (PadInput.IsRumbleDisabled)
                rumble = "off";

            // Darkens the game behind the popup to two thirds of the transition alpha, so the game
            // stays faintly visible.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // SPriteBatch used instead of each obejct having separate "Begin"
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            Tools.GameContent.TidyManAnims.DrawAnimations(spriteBatch,
                new Color(Color.DarkGray, TransitionAlpha));
            // The bars are drawn from each player's current volume, so changes show in the same
            // frame.
            Tools.GameContent.MusicBar.Draw(spriteBatch, new Vector2(800 - 80, 310),
                Tools.MusicPlayer.Volume, TransitionAlpha);
            Tools.GameContent.SoundBar.Draw(spriteBatch, new Vector2(800 - 80, 360),
                SoundPlayer.Volume, TransitionAlpha);

            spriteBatch.Draw(Tools.GameContent.GlobalSheet.Texture,
                new Vector2(800 - 55, 410),
                Tools.GameContent.GlobalSheet.SourceRectangle(rumble),
                new Color(Color.White, TransitionAlpha));

            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion
    }
}
