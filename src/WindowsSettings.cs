/*
 * Game component whose Update advances a WindowsInput created for the same game, before the base
 * update. It also holds two public constants, FORCE_4_PLAYER and MINSLOTS.
 */
using Microsoft.Xna.Framework;

namespace SelnoVia
{
    public class WindowsSettings : DrawableGameComponent
    {
        public const bool FORCE_4_PLAYER = false;
        public const int MINSLOTS = 1;

        private WindowsInput devInput;

        public WindowsSettings(Game game) : base(game)
        {
            devInput = new WindowsInput(game);

        }

        public override void Update(GameTime gameTime)
        {
            devInput.Update(gameTime);
            base.Update(gameTime);
        }
    }
}
