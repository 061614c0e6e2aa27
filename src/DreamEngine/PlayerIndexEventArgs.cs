using System;
using Microsoft.Xna.Framework;

namespace DreamEngine
{
    /// <summary>
    /// Event data naming the controller that raised a menu event.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
    }
}
