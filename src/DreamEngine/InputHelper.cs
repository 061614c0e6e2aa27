using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DreamEngine
{
    public static class InputHelper
    {
        /// <summary>
        /// True only on the frame the key goes down.
        /// </summary>
        public static bool pressOnce(KeyboardState current, KeyboardState previous, Keys key)
        {
            return current.IsKeyDown(key) && previous.IsKeyUp(key);
        }

        /// <summary>
        /// True only on the frame the button goes down.
        /// </summary>
        public static bool pressOnce(GamePadState current, GamePadState previous, Buttons button)
        {
            return current.IsButtonDown(button) && previous.IsButtonUp(button);
        }

        /// <summary>
        /// True while the button is held on any of the four pads.
        /// </summary>
        public static bool getButtonDown(Buttons button)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).IsButtonDown(button))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
