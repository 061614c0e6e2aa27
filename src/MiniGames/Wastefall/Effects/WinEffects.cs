/*
 * Picks one of four colored particle systems by player number and emits it at a fixed point above
 * the player while the base timed effect reports it active. Activation is wired to the player's
 * OnWin event, with a duration of 3.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall.Effects
{
    /// <summary>
    /// Effects for the winning player
    /// </summary>
    public class WinEffects : TimedEffect
    {
        ParticleSystem effect;
        ParticleSystem[] winEffects;

        public WinEffects(ScreenManager screenManager, Player player)
        {
            winEffects = new ParticleSystem[] {
                new WinEffectBluePS(3),
                new WinEffectRedPS(3),
                new WinEffectGreenPS(3),
                new WinEffectYellowPS(3)
            };

            // Player 1 gets blue, 2 red, 3 green and 4 yellow; a number outside 1 to 4 throws an
            // index exception.
            effect = winEffects[player.PlayerNumber - 1];

            // The position is taken once, 130 pixels above the player at construction, so it does
            // not follow later movement.
            position = new Vector2(player.Position.X, player.Position.Y - 130);
            duration = 3;
            player.OnWin += new Player.OnPlayerEvent(activateEffect);
        }
        public override void Initialize()
        {
            effect.Initialize();
            base.Initialize();
        }
        public override void LoadContent(ContentManager content)
        {
            effect.LoadContent(content);
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            if (isActive)
            {
                effect.AddParticles(position);
            }

            // The system updates even when the effect is inactive, so particles already emitted
            // finish their lifetime.
            effect.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            effect.Draw(spriteBatch);
        }
    }
}
