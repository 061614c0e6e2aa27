using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using SelnoVia.MiniGames.Carnundrum;
using SelnoVia.MiniGames.Wastefall;
using SelnoVia.MiniGames.Poodamonium;
using SelnoVia.MiniGames;
using DreamEngine;

namespace SelnoVia.Tools
{
    /// <summary>
    /// A music player class for the game Passing Wind
    /// </summary>
    public static class MusicPlayer
    {
        private static float volume = 1;

        private static AudioEngine engine;
        private static SoundBank soundBank;
        private static WaveBank waveBank;
       
        private static AudioCategory category;
       

        private static Random rand = new Random();

        private static Cue currentCue;

        private const string WF_MAIN_TRACK = "wastefall";
        private const string POODA_MAIN_TRACK = "poodamonium";
        private const string CARNUNDRUM_INTRO_TRACK = "carnundrum_intro";
        private const string CARNUNDRUM_MAIN_TRACK = "carnundrum";

        private const string MENU_TRACK_PREFIX = "menu";
        private const int MENU_TRACK_COUNT = 3;
        private static int menuTrackIndex = 0;

        private static float speed = 0;

        /// <summary>
        /// Gets the volume
        /// </summary>
        public static float Volume
        {
            get { return volume; }
        }

        /// <summary>
        /// Loads the content for the music player, this must be called before anything else happens
        /// </summary>
        public static void LoadContent(ContentManager content) // Load the sounds and audio files.
        {
            // These XACT file names must match the built audio project, or construction fails.
            engine = new AudioEngine("xactproj.xgs");

            waveBank = new WaveBank(engine, "wavebank.xwb");
            soundBank = new SoundBank(engine, "soundbank.xsb");
            category = engine.GetCategory("Default");
            category.SetVolume(volume);
        }

        /// <summary>
        /// Disposes the previous cue first, so only one track plays at a time.
        /// </summary>
        private static void playCue(String name)
        {
            if (currentCue != null)
            {
                currentCue.Stop(AudioStopOptions.Immediate); currentCue.Dispose();
            }
            currentCue = soundBank.GetCue(name);
            currentCue.Play();
        }

        /// <summary>
        /// Plays the next menu song, cycling through the 3 available selections
        /// </summary>
        public static void PlayMenuSong()
        {
            // Menu cues are named menu0 to menu2 and chosen in turn, wrapping back to menu0 after
            // menu2.
            if (menuTrackIndex == MENU_TRACK_COUNT) menuTrackIndex = 0;

            playCue(""+MENU_TRACK_PREFIX + menuTrackIndex);
            menuTrackIndex++;
        }

        /// <summary>
        /// Plays the game song. Only Carnundrum will play 2 tracks - one when it's in setup and then one when it's in play
        /// </summary>
        /// <param name="m"></param>
        public static void PlayGameSong(MiniGame m)
        {

            // Any game that is neither Wastefall nor Poodamonium is treated as Carnundrum, with
            // the intro track during Setup.
            if (m is WasteFallGame)
            {
                playCue(WF_MAIN_TRACK);
            }
            else if (m is PoodamoniumGame)
            {
                playCue(POODA_MAIN_TRACK);
            }
            else if (m.State == MiniGameScreen.States.Setup)
            {
                playCue(CARNUNDRUM_INTRO_TRACK);
            }
            else
            {
                playCue(CARNUNDRUM_MAIN_TRACK);
            }

           
        }

        /// <summary>
        /// Speed builds up across calls until ResetSpeed; errors such as no current cue are
        /// swallowed.
        /// </summary>
        public static void SpeedUp(float amount)
        {
            try
            {
                speed += amount;
                currentCue.SetVariable("my_pitch_var", speed);
            }
            catch { }
        }

        /// <summary>
        /// The speed count is cleared even if the cue update fails.
        /// </summary>
        public static void ResetSpeed()
        {
            try
            {
                currentCue.SetVariable("my_pitch_var", 0);
            }
            catch
            {

            }
            finally
            {
                speed = 0;
            }

        }

        /// <summary>
        /// Pauses the current song if any is playing
        /// </summary>
        public static void Pause()
        {
            if (currentCue != null)
            {
                currentCue.Pause();
            }
        }

        /// <summary>
        /// Resumes the current song if any is playing
        /// </summary>
        public static void Resume()
        {
            if (currentCue != null)
            {
                currentCue.Resume();
            }
        }

        /// <summary>
        /// Increases the volume by 20%. This will not allow the volume to be increased further than 100%
        /// </summary>
        public static void IncreaseVolume()
        {
            // Changes in steps of 0.2, clamped to 1; for example 0.9 goes straight to 1.0.
            if (volume < 1)
            {
                if (volume < 0.8f)
                {
                    volume += 0.2f;
                }
                else
                {
                    volume = 1.0f;
                }
                category.SetVolume(volume);
            }
        }

        /// <summary>
        /// Decreases the volume by 20%. This will not allow the volume to be descreased further than 0%
        /// </summary>
        public static void DecreaseVolume()
        {
            // Values at or below 0.2 drop straight to 0, so float drift never leaves a small
            // positive volume.
            if (volume > 0)
            {
                if (volume > 0.2f)
                {
                    volume -= 0.2f;
                }
                else
                {
                    volume = 0;
                }
                category.SetVolume(volume);
            }
        }

    }
}
