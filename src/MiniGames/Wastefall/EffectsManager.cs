/*
 * Registers the Wastefall score, lose, power-up and win effect sets with the base external effect
 * manager. Each set is stored under one of the integer keys declared here, so callers select a set
 * by that constant.
 */
using SelnoVia.MiniGames.Wastefall.Effects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    public class EffectsManager : ExternalEffectManager
    {
        public const int SCORE = 0;
        public const int LOSE = 1;
        public const int POWERUP = 2;
        public const int WIN = 3;

        public EffectsManager(ScreenManager screenManager, Player player) : base(screenManager)
        {
            effects.Add(SCORE, new ScoreEffects(screenManager, player));
            effects.Add(LOSE, new LoseEffects(screenManager, player));
            effects.Add(POWERUP, new PowerUpEffects(screenManager, player));
            effects.Add(WIN, new WinEffects(screenManager, player));
        }
    }
}
