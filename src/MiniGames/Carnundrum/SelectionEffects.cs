using DreamEngine;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// <summary>
    /// Handles the particle effects for the player when marking a spot as wrong or right
    /// </summary>
    public class SelectionEffects : IEffect
    {
        #region Private Fields
        Player player;
        PositivePS positive;
        NegativePS negative;
        #endregion

        /// <summary>
        /// Initializes the variables required and hooks events for when mark is called
        /// </summary>
        /// <param name="player"></param>
        public SelectionEffects(Player player)
        {
            this.player = player;
            // Each system is created with 10 as its base capacity.
            positive = new PositivePS(10);
            negative = new NegativePS(10);
            
            // Subscribes on construction, so bursts can be requested before Initialize and
            // LoadContent have run.
            player.OnMarkEffect += new Player.OnEffectEvent(onMark);
        }

        /// <summary>
        /// Initializes all particle systems used in the game.
        /// </summary>
        public void Initialize()
        {
            positive.Initialize();
            negative.Initialize();
        }

        /// <summary>
        /// Loads the content required for each particle system used
        /// </summary>
        /// <param name="content"></param>
        public void LoadContent(ContentManager content)
        {
            positive.LoadContent(content);
            negative.LoadContent(content);
        }

        /// <summary>
        /// Updates the particles used required per frame
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            positive.Update(gameTime);
            negative.Update(gameTime);
        }

        /// <summary>
        /// Responds to the player making a selection and calls the positive/ negative particle system
        /// If the user's selection was right/ wrong.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="isCorrect"></param>
        private void onMark(Vector2 position, bool isCorrect)
        { 
			// Shifts the burst by 25,25 from the mark position.
			position += new Vector2(25, 25);

            if (isCorrect)
            {
                positive.AddParticles(position);   
            }
            else
            {
                negative.AddParticles(position);
            }
        }

        /// <summary>
        /// Draws the required effects
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="gameTime"></param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            positive.Draw(spriteBatch);
            negative.Draw(spriteBatch);
        }
    }
}
