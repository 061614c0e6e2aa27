/*
 * Game-over fireworks. Once RunGameOver starts the two looping timers, Update fires a cluster of
 * four coloured bursts whenever a timer passes its interval: every 0.3 seconds within a central
 * band, and every 0.25 seconds anywhere in a wider area. Each cluster shares one random centre,
 * with a small separate offset per colour. The particle systems are updated and drawn every frame
 * even before RunGameOver, so Initialize and LoadContent must be called first.
 */
using System;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    public class GameStateEffects : IEffect
    {
        /// <summary>
        /// Neither timer is started here. Only RunGameOver starts them, so no bursts appear before
        /// then.
        /// </summary>
        private Timer centreTimer = new Timer();
        private Timer wideTimer = new Timer();
        private Random rand = new Random();
        const float CENTRE_INTERVAL = 0.3f;
        const float WIDE_INTERVAL = 0.25f;

        FireWorksBluePS blue = new FireWorksBluePS(20);
        FireWorksRedPS red = new FireWorksRedPS(20);
        FireWorksYellowPS yellow = new FireWorksYellowPS(20);
        FireWorksGreenPS green = new FireWorksGreenPS(20);

        public GameStateEffects()
        {
            this.centreTimer.IsLooping = true;
            this.wideTimer.IsLooping = true;
        }

        public void RunGameOver()
        {
            this.wideTimer.Start();
            this.centreTimer.Start();
        }

        public void Initialize()
        {
            this.red.Initialize();
            this.yellow.Initialize();
            this.blue.Initialize();
            this.green.Initialize();
        }

        /// <summary>
        /// Gets called with our ScreenManager's Content-Manager for loading our own content for the effect (Textures, Sprites, etc.)
        /// </summary>
        /// <param name="content">Our Content-Manager to load our content with.</param>
        public void LoadContent(ContentManager content)
        {
            this.red.LoadContent(content);
            this.yellow.LoadContent(content);
            this.blue.LoadContent(content);
            this.green.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            this.red.Update(gameTime);
            this.yellow.Update(gameTime);
            this.blue.Update(gameTime);
            this.green.Update(gameTime);
            // The timers advance before the checks, so an interval that ends this frame fires on
            // this frame.
            this.centreTimer.Update(gameTime);
            this.wideTimer.Update(gameTime);
            if (this.centreTimer.Seconds > CENTRE_INTERVAL)
            {
                // Next excludes its upper bound, so centres fall within x 100 to 1099 and y 200 to
                // 499.
                Vector2 randomPosition = new Vector2(rand.Next(100, 1100), rand.Next(200, 500));
                // Each colour gets its own offset of -10 to 9 on x and -20 to 19 on y, so the four
                // bursts overlap without sharing one exact point.
                blue.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                red.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                green.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                yellow.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                // Resetting after firing restarts the interval. Because the check is strictly
                // greater, the time between clusters is at least 0.3 seconds plus up to one frame.
                this.centreTimer.Reset();
            }
            if (this.wideTimer.Seconds > WIDE_INTERVAL)
            {
                // The wide timer scatters centres over x 0 to 1199 and y 0 to 699, covering more
                // of the screen than the central band.
                Vector2 randomPosition = new Vector2(rand.Next(0, 1200), rand.Next(0, 700));
                blue.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                red.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                green.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                yellow.AddParticles(randomPosition + new Vector2(rand.Next(-10, 10), rand.Next(-20, 20)));
                this.wideTimer.Reset();
            }
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            this.red.Draw(spriteBatch);
            this.yellow.Draw(spriteBatch);
            this.blue.Draw(spriteBatch);
            this.green.Draw(spriteBatch);
        }
    }
}
