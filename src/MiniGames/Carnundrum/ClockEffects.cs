/*
 * Drives two particle systems together, bolts with capacity 1 and cogs with capacity 2. Initialize
 * and LoadContent must run before Update and Draw. While the active flag is set, each Update emits
 * a new burst from both systems at screen point (640, 360).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using DreamEngine;

namespace SelnoVia.MiniGames.Carnundrum {
    public class ClockEffects :IEffect {

        ClockBoltsPS bolts;
        ClockCogsPS cogs;

        bool isActive;

        public ClockEffects(CarnundrumGame carGame) {
            bolts = new ClockBoltsPS(1);
            cogs = new ClockCogsPS(2);
        }

        public void IsActive(bool condition) {
            isActive = condition;
        }

        public void Initialize() {
            bolts.Initialize();
            cogs.Initialize();
        }
        public void LoadContent(ContentManager content) {
            bolts.LoadContent(content);
            cogs.LoadContent(content);
        }
        public void Update(GameTime gameTime) {
            // Both systems update even when inactive, so particles already emitted keep moving
            // until they finish.
            bolts.Update(gameTime);
            cogs.Update(gameTime);
            if(isActive)
            {

                cogs.AddParticles(new Vector2(640, 360));
                bolts.AddParticles(new Vector2(640, 360));
            }
        }
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime) {
            // Cogs are drawn first, so bolts appear on top of them.
            cogs.Draw(spriteBatch);
            bolts.Draw(spriteBatch);
        }

    }
}
