using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Wastefall.Effects
{
    /// <summary>
    /// Adds a score effect when a player gains or loses
    /// </summary>
    public class ScoreEffects : IEffect
    {
        private GainEffectPS gain;
        private LossEffectPS loss;
        private PositivePS positive;
        private NegativePS negative;
        private Vector2 position;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="screenManager">The screen manager of the game</param>
        /// <param name="player">The player in the game</param>
        public ScoreEffects(ScreenManager screenManager, Player player)
        {
            // Effects appear 130 pixels above the player, at the position captured here; later
            // player moves do not move them.
            position = new Vector2(player.Position.X, player.Position.Y - 130);
            // The handlers capture the fields, which are only assigned below; this works because
            // the events fire after construction.
            player.OnScorePoint += () =>
            {
                gain.AddParticles(position);
                positive.AddParticles(position);
            };
            player.OnLosePoint += () =>
            {
                loss.AddParticles(position);
                negative.AddParticles(position);
            };
            gain = new GainEffectPS(5);
            loss = new LossEffectPS(5);
            positive = new PositivePS(10);
            negative = new NegativePS(10);
        }

        /// <summary>
        /// Loads the content of the class
        /// </summary>
        /// <param name="content">To load content with</param>
        public void LoadContent(ContentManager content)
        {
            gain.LoadContent(content);
            loss.LoadContent(content);
            positive.LoadContent(content);
            negative.LoadContent(content);
        }

        /// <summary>
        /// initializes all the effects
        /// </summary>
        public void Initialize()
        {
            gain.Initialize();
            loss.Initialize();
            positive.Initialize();
            negative.Initialize();
        }

        /// <summary>
        /// Updates the object
        /// </summary>
        /// <param name="gameTime">To track time</param>
        public void Update(GameTime gameTime)
        {
            gain.Update(gameTime);
            loss.Update(gameTime);
            positive.Update(gameTime);
            negative.Update(gameTime);
        }

        /// <summary>
        /// Draws the object
        /// </summary>
        /// <param name="spriteBatch">To draw with</param>
        /// <param name="gameTime">To track time</param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            gain.Draw(spriteBatch);
            loss.Draw(spriteBatch);
            positive.Draw(spriteBatch);
            negative.Draw(spriteBatch);
        }
    }
}
