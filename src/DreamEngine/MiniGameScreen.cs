using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace DreamEngine
{
    /// <summary>
    /// Base of every mini-game screen: its own content manager, the game state, the content
    /// folder prefix and a debug display that F1 turns on and off.
    /// </summary>
    public abstract class MiniGameScreen : GameScreen
    {
        /// <summary>
        /// The phases of a mini-game. The games name the same phase differently, so names that
        /// mean the same phase share a value.
        /// </summary>
        public enum States
        {
            // The intro pages before the countdown; the state every game starts in.
            Intro = 0,
            Setup = Intro,
            Pause = Intro,

            // The countdown to the start.
            CountDown = 1,
            Countdown = CountDown,
            Ready = CountDown,
            Running = CountDown,

            // The game itself.
            Playing = 2,
            Play = Playing,
            Gameplay = Playing,
            Active = Playing,

            // The game is over and the winners are shown.
            ChooseWinner = 3,
            Lost = ChooseWinner,
            GameOver = ChooseWinner,
        }

        protected ContentManager content;
        protected States state;
        /// <summary>
        /// Folder prefix for the game's own assets.
        /// </summary>
        protected string contentRoot = "";
        /// <summary>
        /// Debug display, toggled with F1.
        /// </summary>
        protected bool isShowStringData;

        protected MiniGameScreen(int[] playerNumbers)
        {
        }

        public States State
        {
            get { return state; }
        }

        /// <summary>
        /// Creates the content manager unless the game already has one.
        /// </summary>
        public override void Initialize()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            base.Initialize();
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.F1))
            {
                isShowStringData = !isShowStringData;
            }
            base.HandleInput(input);
        }
    }
}
