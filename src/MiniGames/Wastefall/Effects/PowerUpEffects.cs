using System.Linq;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.MiniGames.Wastefall.Effects
{
    /// <summary>
    /// Particle feedback for one player's power-ups: a burst when a power-up starts or fails, and a
    /// continuous spanner stream while a StreamStop power-up is active.
    /// </summary>
    public class PowerUpEffects : IEffect
    {
        private SpannerEffectLeftPS spannerL;
        private SpannerEffectRightPS spannerR;
        private SpannerGainedPS spannerGained;
        private AutoPilotGainedPS helperGained;
        private BinlockGainedPS lockGained;
        private ShutterGainedPS shutterGained;
        
        private Vector2 spannerPosition;
        private Vector2 lastPowerUpPosition;
        
        private Tools.PositivePS positive;
        private Tools.NegativePS negative;
        private Tools.FailPS fail;

        /// <summary>
        /// Each flag is true between the matching begin and end event; only isSpawnSpanner is read,
        /// to keep the spanner stream running.
        /// </summary>
        private bool isSpawnShutter, isSpawnLock, isSpawnHelper, isSpawnSpanner;

        /// <summary>
        /// Creates the particle systems used as power-up feedback and hooks them to the player's power-up events
        /// </summary>
        /// <param name="screenManager">Our ScreenManager for resource allocation</param>
        /// <param name="player">The player whose power-up events trigger the effects</param>
        public PowerUpEffects(ScreenManager screenManager, Player player)
        {
            // The spanner stream is anchored 10 units left of and 580 units above the player's
            // position taken at construction, so it does not follow later moves.
            this.spannerPosition = new Vector2(player.Position.X - 10, player.Position.Y - 580);

            this.spannerL = new SpannerEffectLeftPS(1);
            this.spannerR = new SpannerEffectRightPS(1);
            this.spannerGained = new SpannerGainedPS(1);
            this.shutterGained = new ShutterGainedPS(1);
            this.lockGained = new BinlockGainedPS(1);
            this.helperGained = new AutoPilotGainedPS(1);
            this.positive = new Tools.PositivePS(10);
            this.fail = new Tools.FailPS(10);
            this.negative = new Tools.NegativePS(10);
            // Subscribing here ties the effect's lifetime to the player; the handlers stay
            // attached as long as the player raises these events.
            player.OnPowerUpBegin += new Player.OnPowerUpEvent(ActivateEffect);
            player.OnPowerUpEnd += new Player.OnPowerUpEvent(DeactivateEffect);
            player.OnPowerUpFail += new Player.OnPowerUpFailEvent(RunFailEffect);
        }

        /// <summary>
        /// Gets called before our effect runs and initializes the particle systems
        /// </summary>
        public void Initialize()
        {
            this.spannerL.Initialize();
            this.spannerR.Initialize();
            this.spannerGained.Initialize();
            this.helperGained.Initialize();
            this.lockGained.Initialize();
            this.shutterGained.Initialize();
            this.positive.Initialize();
            this.fail.Initialize();
            this.negative.Initialize();

        }

        /// <summary>
        /// Gets called with our ScreenManager's Content-Manager for loading our own content for the effect (Textures, Sprites, etc.)
        /// </summary>
        /// <param name="content">Our Content-Manager to load our content with.</param>
        public void LoadContent(ContentManager content)
        {
            spannerL.LoadContent(content);
            spannerR.LoadContent(content);
            spannerGained.LoadContent(content);
            spannerGained.LoadContent(content);
            helperGained.LoadContent(content);
            lockGained.LoadContent(content);
            shutterGained.LoadContent(content);
            this.positive.LoadContent(content);
            this.fail.LoadContent(content);
            this.negative.LoadContent(content);

        }

        /// <summary>
        /// A failed combo shows two bursts at the given point, the fail marker and the generic
        /// negative burst.
        /// </summary>
        private void RunFailEffect(Vector2 where)
        {
            fail.AddParticles(where);
            negative.AddParticles(where);
        }

        /// <summary>
        /// Every power-up gets the generic positive burst, plus a type-specific burst at the same
        /// spot.
        /// </summary>
        private void ActivateEffect(PowerUp powerup, Player player)
        {
            this.lastPowerUpPosition = powerup.Position;
            this.positive.AddParticles(lastPowerUpPosition);

            if(powerup is StreamStop)
            {
                this.isSpawnSpanner = true;
                this.spannerGained.AddParticles(lastPowerUpPosition);

            }
            else if(powerup is BinLock)
            {
                this.isSpawnLock = true;
                this.lockGained.AddParticles(lastPowerUpPosition);

            }
            else if(powerup is Shutter)
            {
                this.isSpawnShutter = true;
                this.shutterGained.AddParticles(lastPowerUpPosition);

            }
            else
            {
                this.isSpawnHelper = true;
                this.helperGained.AddParticles(lastPowerUpPosition);
            }
        }

        /// <summary>
        /// Gets called with our player on Terminate and is used to change the effect state from active -> non-active 
        /// </summary>
        private void DeactivateEffect(PowerUp powerup, Player player)
        {
            if (powerup is StreamStop)
            {
                this.isSpawnSpanner = false;

            }
            else if (powerup is BinLock)
            {
                this.isSpawnLock = false;

            }
            else if (powerup is Shutter)
            {
                this.isSpawnShutter = false;

            }
            else
            {
                this.isSpawnHelper = false;
            }
        }

        /// <summary>
        /// Updates the particle systems and keeps spawning the spanner effect while it is active
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // All systems are updated every frame, even inactive ones, so particles already
            // spawned finish their lifetime after a power-up ends.
            this.spannerL.Update(gameTime);
            this.spannerR.Update(gameTime);
            this.spannerGained.Update(gameTime);
            this.helperGained.Update(gameTime);

            this.lockGained.Update(gameTime);
            this.shutterGained.Update(gameTime);
            this.fail.Update(gameTime);
            this.negative.Update(gameTime);
            this.positive.Update(gameTime);

            // New spanner particles are added every frame while the flag is set, giving a
            // continuous stream until DeactivateEffect clears it.
            if (this.isSpawnSpanner)
            {
                this.spannerL.AddParticles(spannerPosition);
                this.spannerR.AddParticles(spannerPosition);
            }
        }

        /// <summary>
        /// Draws our particle systems to the user's screen
        /// </summary>
        /// <param name="spriteBatch">Our effectmanager's spritebatch to draw the particles with</param>
        /// <param name="gameTime">Current game time</param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            this.spannerL.Draw(spriteBatch);
            this.spannerR.Draw(spriteBatch);
            this.spannerGained.Draw(spriteBatch);
            this.helperGained.Draw(spriteBatch);
            this.lockGained.Draw(spriteBatch);

            this.shutterGained.Draw(spriteBatch);
            this.positive.Draw(spriteBatch);
            this.fail.Draw(spriteBatch);
            this.negative.Draw(spriteBatch);
        }
    }
}
