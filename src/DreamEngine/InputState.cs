using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DreamEngine
{
    /// <summary>
    /// This frame's and last frame's state of the four game pads (and the keyboard, for the keys
    /// the screens name), with the menu queries the screens use. A null controlling player means
    /// any pad; the out value is then the pad that pressed, or PlayerIndex.One if none did.
    /// </summary>
    public class InputState
    {
        const int MaxInputs = 4;

        GamePadState[] currentGamePadStates = new GamePadState[MaxInputs];
        GamePadState[] lastGamePadStates = new GamePadState[MaxInputs];

        KeyboardState currentKeyboardState;
        KeyboardState lastKeyboardState;

        /// <summary>
        /// Takes a new snapshot; called once per frame by the ScreenManager.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                lastGamePadStates[i] = currentGamePadStates[i];
                currentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }

            lastKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
        }

        /// <summary>
        /// True if the button went down this frame on the given pad, or on any pad for null.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;
                return currentGamePadStates[i].IsButtonDown(button) &&
                    lastGamePadStates[i].IsButtonUp(button);
            }

            for (int i = 0; i < MaxInputs; i++)
            {
                if (IsNewButtonPress(button, (PlayerIndex)i, out playerIndex))
                {
                    return true;
                }
            }
            playerIndex = PlayerIndex.One;
            return false;
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex? playerIndex)
        {
            PlayerIndex index;
            bool pressed = IsNewButtonPress(button, controllingPlayer, out index);
            playerIndex = index;
            return pressed;
        }

        /// <summary>
        /// True if the key went down this frame.
        /// </summary>
        public bool IsNewKeyPress(Keys key)
        {
            return currentKeyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// A or Start.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex? playerIndex)
        {
            PlayerIndex index;
            bool pressed = IsMenuSelect(controllingPlayer, out index);
            playerIndex = index;
            return pressed;
        }

        /// <summary>
        /// B or Back.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// D-pad up or the left thumbstick pushed up.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// D-pad down or the left thumbstick pushed down.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Start or Back.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex) ||
                IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }
    }
}
