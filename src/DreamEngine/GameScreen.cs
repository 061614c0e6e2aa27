using System;
using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// One layer on the ScreenManager's stack: a menu, the lobby, a mini-game or the loading
    /// screen. It fades in when added, fades out when covered or exiting, and only the topmost
    /// active screen receives input.
    /// </summary>
    public abstract class GameScreen
    {
        bool otherScreenHasFocus;

        protected GameScreen()
        {
            ScreenState = ScreenState.TransitionOn;
            TransitionPosition = 1;
            TransitionOnTime = TimeSpan.Zero;
            TransitionOffTime = TimeSpan.Zero;
        }

        /// <summary>
        /// The manager this screen belongs to; null until AddScreen.
        /// </summary>
        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// The player allowed to control this screen, or null for any player.
        /// </summary>
        public PlayerIndex? ControllingPlayer { get; internal set; }

        public ScreenState ScreenState { get; protected set; }

        /// <summary>
        /// 0 when fully shown, 1 when fully hidden.
        /// </summary>
        public float TransitionPosition { get; protected set; }

        public TimeSpan TransitionOnTime { get; protected set; }

        public TimeSpan TransitionOffTime { get; protected set; }

        /// <summary>
        /// A popup does not cover the screens below it, so they keep drawing.
        /// </summary>
        public bool IsPopup { get; protected set; }

        public bool IsExiting { get; protected internal set; }

        /// <summary>
        /// The screen's opacity on the 0-255 scale: 255 when fully shown, 0 when hidden.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - TransitionPosition * 255); }
        }

        /// <summary>
        /// True while this screen has the input focus and is showing or fading in.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus && !IsExiting &&
                    (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.Active);
            }
        }

        /// <summary>
        /// Called once by AddScreen, before LoadContent.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Moves the transition along. Called every frame, whether or not the screen has focus.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (moveTransition(gameTime, TransitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = moveTransition(gameTime, TransitionOffTime, 1)
                    ? ScreenState.Hidden : ScreenState.TransitionOff;
            }
            else
            {
                ScreenState = moveTransition(gameTime, TransitionOnTime, -1)
                    ? ScreenState.Active : ScreenState.TransitionOn;
            }
        }

        /// <summary>
        /// Steps TransitionPosition toward 0 (direction -1) or 1 (direction 1) and returns true
        /// once it has arrived. A zero time arrives at once.
        /// </summary>
        bool moveTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float step = 1;
            if (time != TimeSpan.Zero)
            {
                step = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            }

            TransitionPosition = MathHelper.Clamp(TransitionPosition + step * direction, 0, 1);

            if (direction < 0)
            {
                return TransitionPosition <= 0;
            }
            return TransitionPosition >= 1;
        }

        /// <summary>
        /// Called only on the topmost active screen.
        /// </summary>
        public virtual void HandleInput(InputState input)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Leaves the stack: at once when there is no off transition, otherwise after fading out.
        /// </summary>
        public void ExitScreen()
        {
            IsExiting = true;
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
        }
    }
}
