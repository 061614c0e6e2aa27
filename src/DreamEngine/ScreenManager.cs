using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DreamEngine
{
    /// <summary>
    /// Keeps the stack of screens, updates them top-down, gives input to the topmost active one
    /// and draws them bottom-up. Its SpriteBatch and Font are shared by every screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// The screens still to be updated this frame; RemoveScreen takes screens out of it too.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        Texture2D blankTexture;
        bool isInitialized;

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// The menu font, loaded with the game's content manager.
        /// </summary>
        public SpriteFont Font { get; private set; }

        public override void Initialize()
        {
            // DrawableGameComponent.Initialize calls LoadContent.
            base.Initialize();

            isInitialized = true;

            // Screens added before the manager was ready are set up now.
            foreach (GameScreen screen in screens)
            {
                screen.Initialize();
                screen.LoadContent();
            }
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("Fonts/menufont");

            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new Color[] { Color.White });
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
            blankTexture.Dispose();
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            // While the window is in the background no screen gets input.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // Only the first showing screen from the top handles input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);
                        otherScreenHasFocus = true;
                    }

                    // A popup leaves the screens below it drawn.
                    if (!screen.IsPopup)
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                {
                    continue;
                }
                screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// Puts a screen on top of the stack, setting it up first if the manager is ready.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isInitialized)
            {
                screen.Initialize();
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Takes a screen off the stack at once, without a transition. A screen that is no longer
        /// on the stack is left alone, so a screen that exited during its own Update is not
        /// unloaded twice.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (!screens.Remove(screen))
            {
                return;
            }
            screensToUpdate.Remove(screen);

            if (isInitialized)
            {
                screen.UnloadContent();
            }
        }

        /// <summary>
        /// A copy of the stack, bottom to top, so callers may exit screens while walking it.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Darkens everything drawn so far; alpha is on the 0-255 scale.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height),
                new Color(0, 0, 0, alpha));
            SpriteBatch.End();
        }

        /// <summary>
        /// No screen registers itself as a background (the parallax background is drawn by the
        /// game's BackgroundManager), so there is nothing to remove.
        /// </summary>
        public void RemoveBackgrounds()
        {
        }
    }
}
