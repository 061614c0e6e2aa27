using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace DreamEngine
{
    /// <summary>
    /// Base of a lobby where players join before a game. Slot i belongs to controller i: A joins
    /// it, B leaves it (or, from a controller that has not joined, leaves the lobby) and Start
    /// asks to begin once at least minSlots players have joined.
    /// </summary>
    public abstract class LobbyScreen : GameScreen
    {
        /// <summary>
        /// Slot values other than a player number: EMPTY is free, RESERVED is held but not
        /// joined. A joined slot holds its player number, 1 to 4.
        /// </summary>
        public enum UserState
        {
            EMPTY = -1,
            RESERVED = 0,
        }

        /// <summary>
        /// Which game the lobby starts.
        /// </summary>
        protected int gameType;
        /// <summary>
        /// How many players must have joined before the game may start.
        /// </summary>
        protected int minSlots = 1;
        protected int[] slots;

        protected LobbyScreen(int gameType, int playerLimit)
        {
            this.gameType = gameType;

            slots = new int[playerLimit];
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = (int)UserState.EMPTY;
            }
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            for (int i = 0; i < slots.Length; i++)
            {
                PlayerIndex pad = (PlayerIndex)i;

                if (input.IsNewButtonPress(Buttons.A, pad, out playerIndex))
                {
                    requestSlot(i + 1);
                }
                if (input.IsNewButtonPress(Buttons.Start, pad, out playerIndex))
                {
                    requestBegin(i + 1);
                }
                if (input.IsNewButtonPress(Buttons.B, pad, out playerIndex))
                {
                    cancelButtonPressed(pad);
                    // Leaving the lobby ends its input handling for this frame.
                    if (IsExiting)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Joins the player to its slot if the slot is not already joined.
        /// </summary>
        protected virtual void requestSlot(int playerNumber)
        {
            int index = playerNumber - 1;
            if (index < 0 || index >= slots.Length)
            {
                return;
            }

            if (slots[index] == (int)UserState.EMPTY || slots[index] == (int)UserState.RESERVED)
            {
                slots[index] = playerNumber;
                OnSlotFilled(playerNumber);
            }
        }

        /// <summary>
        /// Called after a slot has been given to player who.
        /// </summary>
        protected virtual void OnSlotFilled(int who)
        {
        }

        /// <summary>
        /// A joined player leaves its slot; a player that has not joined goes back to the previous
        /// screen.
        /// </summary>
        public virtual void cancelButtonPressed(PlayerIndex playerIndex)
        {
            int index = (int)playerIndex;
            if (slots[index] > 0)
            {
                // Told before the slot is emptied, so the slot can still be found by its player.
                OnSlotCleared(slots[index]);
                slots[index] = (int)UserState.EMPTY;
            }
            else
            {
                previousScreen();
            }
        }

        /// <summary>
        /// Called just before player who's slot is emptied.
        /// </summary>
        protected virtual void OnSlotCleared(int who)
        {
        }

        /// <summary>
        /// Starts the game if enough players have joined, otherwise refuses.
        /// </summary>
        protected virtual void requestBegin(int playerNumber)
        {
            int joined = 0;
            foreach (int slot in slots)
            {
                if (slot > 0)
                {
                    joined++;
                }
            }

            if (joined < minSlots)
            {
                GameRequestDenied();
                return;
            }

            // One seat per slot: the joined player's number, or 0 for a computer player.
            int[] playerNumbers = new int[slots.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                playerNumbers[i] = slots[i] > 0 ? slots[i] : 0;
            }
            newGame(playerNumbers);
        }

        /// <summary>
        /// Called when a start is asked for with fewer than minSlots players joined.
        /// </summary>
        protected virtual void GameRequestDenied()
        {
        }

        /// <summary>
        /// Starts the game; playerNumbers has one entry per seat, the player number or 0 for a
        /// computer player.
        /// </summary>
        public abstract void newGame(int[] playerNumbers);

        public virtual void previousScreen()
        {
            ExitScreen();
        }
    }
}
