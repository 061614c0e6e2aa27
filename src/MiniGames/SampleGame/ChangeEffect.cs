/*
 * Shows a randomly tinted image that jitters around near the screen centre for about two seconds
 * each time the player's changePlayerColor event fires. The constructor subscribes runEffect to
 * that event, runEffect picks a colour and restarts the timer, Update turns the timer's elapsed
 * seconds into the isActive flag, and Draw shows the image only while that flag is set.
 * LoadContent must run before the first active Draw.
 */
using System;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace SelnoVia.MiniGames.SampleGame
{
    public class ChangeEffect: IEffect
    {
        private bool isActive;
        private Color color = Color.White;
        /// <summary>
        /// This is the starting point of the jitter. Update moves it every frame from wherever it
        /// last was, so it wanders.
        /// </summary>
        private Vector2 position = new Vector2(600, 300);

        private Timer timer;

        private Texture2D theEffect;

        private Random rand;
        public ChangeEffect(Player player)
        {
            timer = new Timer();
            rand = new Random();

            // Subscribing here ties the effect's lifetime to the player's event, so each colour
            // change restarts the effect.
            player.changePlayerColor += runEffect;
        }

        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
            theEffect = content.Load<Texture2D>("Textures/Misc/sampleeffect");
        }

        private void runEffect(Vector2? nothing)
        {
            // Red and green are random in 0 to 1 and blue is always 0, giving tints between black,
            // red, green and yellow.
            color = new Color((float)rand.NextDouble(), (float)rand.NextDouble(), 0);
            timer.Reset();
            timer.Start();
        }

        public void Update(GameTime gameTime)
        {
            // The jitter runs every frame, even while the image is hidden.
            position = CalculationHelper.Jitter(position, rand, 5);
            timer.Update(gameTime);
            // The effect is active while the timer is strictly between 0 and 2 seconds. Past 2
            // seconds the timer is reset and the effect is hidden until runEffect starts it again.
            if(timer.Seconds > 0 && timer.Seconds < 2)
                isActive = true;
            if(timer.Seconds > 2)
            {
                timer.Reset();
                isActive = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            if(isActive)
                spriteBatch.Draw(theEffect, position, null, color, 0, new Vector2(150, 150), 1, 0, 0);
        }
    }
}
