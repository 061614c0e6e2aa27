/*
 * Registers a single effect set for the given player in the base manager, under the key
 * POO_AND_RUN.
 */
using Microsoft.Xna.Framework;
using DreamEngine;

namespace SelnoVia.MiniGames.Poodamonium {
    public class EffectsManager : ExternalEffectManager {

        public const int POO_AND_RUN = 0;

        public EffectsManager(ScreenManager screenManager, Player player) : base(screenManager) {

            effects.Add(POO_AND_RUN, new PooAndRunEffects(player));
        }
    }
}
