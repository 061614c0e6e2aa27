using System;
#region Using Statements
using System.Diagnostics;
using System.Threading;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

#endregion

namespace SelnoVia
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitiory
    /// </summary>
    internal class LoadingScreen : GameScreen
    {
        private bool loadingIsSlow;
        private bool otherScreensAreGone;

        /// <summary>
        /// These screens are added only after every other screen is gone. Null entries are skipped.
        /// </summary>
        private GameScreen[] screensToLoad;

        /// <summary>
        /// This thread is created only for slow loads. It redraws the loading animation while the
        /// main thread is blocked adding screens.
        /// </summary>
        private Thread backgroundThread;
        /// <summary>
        /// Setting this event tells the background thread to stop its draw loop.
        /// </summary>
        private EventWaitHandle backgroundThreadExit;
        private GraphicsDevice graphicsDevice;
        private NetworkSession networkSession;
        /// <summary>
        /// Holds the GameTime from when loading started. The background thread builds its own times
        /// on top of it.
        /// </summary>
        private GameTime loadStartTime;

        #region Initialization

        /// <summary>
        /// Total time this screen has been drawn. It drives the animated dots.
        /// </summary>
        TimeSpan loadAnimationTimer;

        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;
            TransitionOnTime = TimeSpan.FromSeconds(.5d);

            // The drawing thread is not started: on MonoGame the GL context belongs to the main thread.
            if (false)
            {
                backgroundThread = new Thread(BackgroundWorkerThread);
                backgroundThreadExit = new ManualResetEvent(false);
                graphicsDevice = screenManager.GraphicsDevice;

                IServiceProvider serviceProvider = screenManager.Game.Services;
                // Fetched so the session is still reachable from this screen during the load. It
                // is null when no NetworkSession service is registered.
                networkSession = (NetworkSession)serviceProvider.GetService(typeof(NetworkSession));
            }
        }

        /// <summary>
        /// When another screen transitions off all others are forced to off as well.
        /// At this point the new screen is created
        /// </summary>
        /// <param name="screenManager"></param>
        /// <param name="loadingIsSlow"></param>
        /// <param name="controllingPlayer"></param>
        /// <param name="screensToLoad"></param>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            // Pick a random player color for the load sprite
            spriteColor = MiniGame.GetPlayerColor(new Random().Next(1, 4));

            // setup our bootup sprite
            GameContent.LoadSprite.Play(GameContent.getRandomLoadAnim());

            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading sceen.
            LoadingScreen loadingScreen = new LoadingScreen(
                                                                screenManager,
                                                                loadingIsSlow,
                                                                screensToLoad);

            // The loading screen is added after every existing screen has been told to exit.
            // Update waits until it is the only screen left.
            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Updating

        /// <summary>
        /// Updates the loading screen
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                    bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // This flag is set in Draw, so screens are swapped at the earliest one frame after the
            // old screens are gone.
            if (otherScreensAreGone)
            {
                if (backgroundThread != null)
                {
                    // The start time must be stored before Start(), because the thread reads
                    // loadStartTime on its first GetGameTime call.
                    loadStartTime = gameTime;
                    // The thread starts before the new screens are added, so the animation keeps
                    // drawing while their content loads on this thread.
                    backgroundThread.Start();
                }

                // Removed before adding the new screens, so they do not sit underneath a loading
                // screen.
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                }

                // Once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have been doing a long operation, and it
                // should not try to catch up with all the time that has passed.
                if (backgroundThread != null)
                {
                    // Stop the draw loop and wait for the thread to end. Without the Join, the
                    // background thread could still be drawing when the main loop takes the
                    // graphics device back.
                    backgroundThreadExit.Set();
                    backgroundThread.Join();
                    backgroundThreadExit.Close();
                }

                // Without this call, the game would try to catch up on all the time spent loading
                // with a burst of updates.
                ScreenManager.Game.ResetElapsedTime();
            }

        }

        #endregion

        #region Draw

        private static Color spriteColor = Color.Green;

        /// <summary>
        /// Checks for all the other screens to be completely gone before drawing
        /// the new screen
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // The swap is allowed only once the transition-on has finished and this is the only
            // screen left.
            if (ScreenState == ScreenState.Active &&
                ScreenManager.GetScreens().Length == 1)
            {
                otherScreensAreGone = true;
            }


            // For fast loads nothing is drawn, so the switch looks like a straight cut.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                drawLoadingMessage(spriteBatch, gameTime);
            }
        }

        public virtual void drawLoadingMessage(SpriteBatch spriteBatch, GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;
            string message = "Loading";
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Center the text in the world
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The text alpha follows TransitionAlpha, so the message fades in with the screen.
            Color textColor = new Color(255, 255, 255, (int)TransitionAlpha);

            loadAnimationTimer += gameTime.ElapsedGameTime;

            // Shows 0 to 4 dots, cycling once per second. For example, at 1.5 s, 1.5 * 5 = 7.5,
            // which becomes 7, and 7 % 5 gives 2 dots.
            int dotCount = ((int)(loadAnimationTimer.TotalSeconds * 5)) % 5;
            message += new string('.', dotCount);

            GameContent.LoadSprite.Update(gameTime);
            
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The sprite uses the color picked in Load and is drawn flipped in a fixed 100x150 box
            // at (580, 400).
            GameContent.LoadSprite.Draw(spriteBatch, new Rectangle(580, 400,100, 150), new Color(spriteColor, TransitionAlpha), SpriteEffects.FlipHorizontally);
            spriteBatch.DrawString(font, message,
                                    textPosition,
                                    new Color(textColor, TransitionAlpha));
            spriteBatch.End();
        }

        #endregion

        #region Background Thread
        void BackgroundWorkerThread()
        {
            // Stopwatch ticks, measured from when the thread began.
            long lastTime = Stopwatch.GetTimestamp();

            const int frameMilliseconds = 33;  // About 30 fps.

            // WaitOne returns false when it times out, so the loop draws about every 33 ms until
            // the exit event is set.
            while (!backgroundThreadExit.WaitOne(frameMilliseconds, false))
            {
                GameTime gameTime = GetGameTime(ref lastTime);

                DrawLoadAnimation(gameTime);
            }
        }

        GameTime GetGameTime(ref long lastTime)
        {
            long currentTime = Stopwatch.GetTimestamp();
            long elapsedTime = currentTime - lastTime;

            lastTime = currentTime;

            // Turns Stopwatch ticks into TimeSpan ticks. For example, with a Frequency of
            // 3,000,000 per second, 99,000 ticks becomes 99,000 * 10,000,000 / 3,000,000 =
            // 330,000, which is 33 ms.
            TimeSpan elapsedTimeSpan = TimeSpan.FromTicks(elapsedTime * TimeSpan.TicksPerSecond / Stopwatch.Frequency);

            // Total times are loadStartTime plus only the latest step, not the sum of all steps
            // since loading began.
            return new GameTime(
                                    loadStartTime.TotalGameTime + elapsedTimeSpan,
                                    elapsedTimeSpan);
        }

        void DrawLoadAnimation(GameTime gameTime)
        {
            // The device is set to null after a failure, so drawing stops for the rest of the
            // load.
            if (graphicsDevice == null || graphicsDevice.IsDisposed)
                return;

            try
            {
                // The thread clears and presents by itself, because the game's own draw loop is
                // not running while the main thread loads.
                graphicsDevice.Clear(Color.Black);

                Draw(gameTime);

                graphicsDevice.Present();
            }
            catch (Exception)
            {
                // On any drawing error, give up the animation but let the load go on.
                graphicsDevice = null;
            }
        }
        #endregion
    }
}
