using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using DreamEngine;
using SelnoVia.Tools;

#pragma warning disable 1591

namespace SelnoVia {
    /// <summary>
    /// Drives the startup sequence: a splash image fades in, the intro video plays after
    /// INTRO_DURATION, and skipping or finishing the video hands control to the title screen.
    /// </summary>
    public class Engine : Game {

        private const float INTRO_DURATION = 2.5f;

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        SpriteBatch spriteBatch;
        Video introVideo;
        VideoPlayer videoPlayer;
        ContentManager introContent;
        /// <summary>
        /// Static so other classes can reach the main content manager through EngineContentManager;
        /// it stays null until LoadContent has run.
        /// </summary>
        static ContentManager staticContent;

        Timer introTimer;
        Texture2D splashIntro;

        float splashAlpha;
        bool isPlayingVideo, isVideoLoaded;

        public static ContentManager EngineContentManager {
            get {
                return staticContent;
            }
        }

        public Engine() {

            // initialize graphics settings
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // indicate where content is stored
            Content.RootDirectory = "Content";

            // initialize a screen manager to manage the
            // game's different screens
            screenManager = new ScreenManager(this);

            // initialize video player
            videoPlayer = new VideoPlayer();

            // initialize intro image timer
            introTimer = new Timer();
            // Started here, so the splash delay counts from construction rather than from the
            // first Update.
            introTimer.Start();

            // add components
            Components.Add(new BackgroundManager(this, screenManager));
            // Added after BackgroundManager, so the background updates and draws before the
            // screens on top of it.
            Components.Add(screenManager);
            Components.Add(new GamerServicesComponent(this));
            Components.Add(new WindowsSettings(this));
        }

        protected override void LoadContent() {

            // share the global content manager
            staticContent = Content;

            // initialize content manager for video
            introContent = new ContentManager(Services);
            // A separate manager holds the splash texture and the video, so Unload can release
            // them once the intro ends without touching shared content.
            introContent.RootDirectory = "Content";

            // initialize sprite batch
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // load splash screen
            splashIntro = introContent.Load<Texture2D>("Textures/Screens/splash");

            // load priority content before everything else
            GameContent.LoadPriorityContent(Content);

            base.LoadContent();
        }
        protected override void UnloadContent() {

            // unload all content
            Content.Unload();

            base.UnloadContent();
        }
        protected override void Update(GameTime gameTime) {

            // don't load the video until after a brief duration has passed
            if (!isVideoLoaded) {
                // introTimer is set to null when the intro ends; this check keeps the block from
                // running again.
                if (introTimer != null) {

                    // fade in the intro text
                    if (splashAlpha < 1)
                        splashAlpha += 0.03f;

                    introTimer.Update(gameTime);

                    // play the video when the timer's up
                    if (introTimer.Seconds > INTRO_DURATION && splashAlpha > 0.9f) {

                        // Set before the load, so the video is only loaded and played once.
                        isVideoLoaded = true;

                        // load the video and start playing it
                        introVideo = introContent.Load<Video>("Video/intro");
                        videoPlayer.Play(introVideo);
                        isPlayingVideo = true;
                    }

                }
            }

            // listen for when the video ends or user wants to skip
            if (isPlayingVideo) {

                // fades out the intro text
                if (splashAlpha > 0f)
                    splashAlpha -= 0.007f;

                // Either the video finishing or A/Start skips to the menu; this block runs at most
                // once because isPlayingVideo is cleared inside it.
                if (videoPlayer.State.Equals(MediaState.Stopped)
                    || InputHelper.getButtonDown(Buttons.A)
                    || InputHelper.getButtonDown(Buttons.Start)) {

                    // clear object flags
                    videoPlayer.Stop();
                    videoPlayer.Dispose();
                    // From here on these references are null, so Draw must not touch them; both
                    // Draw branches depend on isPlayingVideo being false.
                    videoPlayer = null;
                    introTimer = null;
                    introVideo = null;
                    splashIntro = null;
                    isPlayingVideo = false;

                    // unload extraneous content
                    introContent.Unload();

                    // request the main menu
                    Menus.AddTitleScreen(screenManager);
                }
            }

            base.Update(gameTime);
        }
        protected override void Draw(GameTime gameTime) {
            graphics.GraphicsDevice.Clear(Color.Black);

            // draw the video, if it is playing
            if (isPlayingVideo) {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                // Stretched to the fixed 1280x720 back buffer set in the constructor.
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, 1280, 720), Color.White);
                spriteBatch.End();
            }

            // draw the intro/splash screen no matter what
            if (!isVideoLoaded || isPlayingVideo) {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(splashIntro, Vector2.Zero, new Color(Color.White, splashAlpha));
                spriteBatch.End();
            }

            base.Draw(gameTime);
        }
    }
}
