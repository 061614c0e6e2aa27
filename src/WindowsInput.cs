using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SelnoVia
{
    /// <sumamry>
    /// Simple implemantation of a game pad for desktop playing.
    /// This is used when there are no game pads connected.
    ///</sumamry>
    public class WindowsInput : PadInput
    {
        private KeyboardState previousKeyboardState;
        private Game game;
        private bool exit;
        private bool fullScreen;

        public WindowsInput(Game game)
        {
            this.game = game;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            base.Update(gameTime);
            // previousKeyboardState is the previous frame's keyboard state, so each key acts once per
            // press rather than while it is held.
            defineInput(keyboardState, previousKeyboardState);
            applyInput();
            previousKeyboardState = keyboardState;
        }

        private void defineInput(KeyboardState keyboardState, KeyboardState previousKeyboardState)
        {
            exit = InputHelper.pressOnce(keyboardState, previousKeyboardState, Keys.Escape);
            // F1 is recorded in fullScreen but is not applied in applyInput.
            fullScreen = InputHelper.pressOnce(keyboardState, previousKeyboardState, Keys.F1);
        }

        private void applyInput()
        {
            if (exit)
            {
                game.Exit();
            }
        }
    }
}
