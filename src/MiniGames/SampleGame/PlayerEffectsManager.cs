/*
 * Registers one colour-change effect for the player in the inherited effects table, under the key
 * COLOUR_CHANGE.
 */
using DreamEngine;

namespace SelnoVia.MiniGames.SampleGame
{
    public class PlayerEffectsManager : ExternalEffectManager
    {
        public const int COLOUR_CHANGE = 0;

        public PlayerEffectsManager(ScreenManager screenManager, Player player)
            : base(screenManager)
        {
            effects.Add(COLOUR_CHANGE, new ChangeEffect(player));
        }
    }
}
