/*
 * Shows a timed burst when the player is out: four particle systems, one per litter material, emit
 * from a point 130 units above the player. Initialize and LoadContent pass on to all four systems,
 * then to the base class. Update always advances the systems but adds new particles only while the
 * effect is active, with duration set to 1.5 for the inherited timing.
 */
using Microsoft.Xna.Framework;
using DreamEngine;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.MiniGames.Wastefall.Effects
{
    public class LoseEffects : TimedEffect
    {
        private LoseEffectGlassPS loseGlass;
        private LoseEffectMetalPS loseMetal;
        private LoseEffectPaperPS losePaper;
        private LoseEffectPlasticPS losePlastic;

        /// <summary>
        /// Creates an effect for when the player loses, implements a timedeffect, so is activated for a specified amount of time
        /// </summary>
        /// <param name="screenManager"></param>
        /// <param name="player"></param>
        public LoseEffects(ScreenManager screenManager, Player player)
        {
            // The emit point is fixed at construction, so later movement of the player does not
            // shift the burst.
            this.position = new Vector2(player.Position.X, player.Position.Y -130);
            this.loseGlass = new LoseEffectGlassPS(1);
            this.loseMetal = new LoseEffectMetalPS(1);
            this.losePaper = new LoseEffectPaperPS(1);
            this.losePlastic = new LoseEffectPlasticPS(1);
            duration = 1.5f;

            // The lambda ignores which player went out and simply starts this effect.
            player.OnPlayerOut += (Player player2) => this.activateEffect();
        }

        public override void Initialize()
        {
            this.loseGlass.Initialize();
            this.loseMetal.Initialize();
            this.losePaper.Initialize();
            this.losePlastic.Initialize();
            base.Initialize();
        }

        public override void LoadContent(ContentManager content)
        {
            this.loseGlass.LoadContent(content);
            this.loseMetal.LoadContent(content);
            this.losePaper.LoadContent(content);
            this.losePlastic.LoadContent(content);
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            // Updating regardless of isActive lets particles already emitted finish their motion
            // after the effect ends.
            this.loseGlass.Update(gameTime);
            this.loseMetal.Update(gameTime);
            this.losePaper.Update(gameTime);
            this.losePlastic.Update(gameTime);

            if (this.isActive)
            {
                // New particles are added on every active frame, so the burst keeps feeding
                // throughout the duration rather than firing once.
                this.loseGlass.AddParticles(position);
                this.loseMetal.AddParticles(position);
                this.losePaper.AddParticles(position);
                this.losePlastic.AddParticles(position);
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            this.loseGlass.Draw(spriteBatch);
            this.loseMetal.Draw(spriteBatch);
            this.losePaper.Draw(spriteBatch);
            this.losePlastic.Draw(spriteBatch);
        }
    }
}
