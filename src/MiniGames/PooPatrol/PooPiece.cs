using System;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SelnoVia.MiniGames.PooPatrol
{
    /// <summary>
    /// A poo that spawns at the player's position after a random delay, stays up to 10 seconds,
    /// then despawns and waits again.
    /// </summary>
    public class PooPiece : IPickUp, IActivateable, IBoundingBox
    {
        /// <summary>
        /// Counts time until the next spawn. It restarts in Deactivate.
        /// </summary>
        private Timer spawnPooTimer;

        /// <summary>
        /// Counts how long the current poo has been active.
        /// </summary>
        private Timer pooTimer;

        private Timer expirationTimer;

        private Rectangle pooBox;

        private Texture2D pooTexture;

        private Texture2D dot;

        // poo coordinates
        private Vector2 pooPosition;

        // player position so we can respawn around it the player
        private Vector2 playerPosition;

        SoundEffect fart;

        private System.Random rand;

        /// <summary>
        /// The input stuff we need for this poop
        /// </summary>
        private Input input;

        /// <summary>
        /// The on pickup event we need to trigger
        /// </summary>
        public PickUpEvent OnPickup;

        /// <summary>
        /// On deactivate event stuff
        /// </summary>
        public PooPieceEvent OnDespawn;

        public Rectangle Box 
        { 
            get { return pooBox; }
        }

        private bool isActive;
        /// <summary>
        /// Determines if we need to update or draw this entity.
        /// </summary>
        public bool IsActive
        {
            get { return this.isActive; }
        }

        /// <summary>
        /// Lifetime in seconds. Activate resets it to 10.
        /// </summary>
        private float pooLifeTime = 10f;

        /// <summary>
        /// The spawn numbers for this poo
        /// </summary>
        private int spawnPooDelay;

        public PooPiece(Random rand, Input input)
        {
            this.input = input;
            this.rand = rand;
            // Random.Next excludes its upper bound, so the delay is 8 to 14 seconds.
            spawnPooDelay = rand.Next(8, 15); // this number will change every time we are going to respawn the poo
            spawnPooTimer = new Timer();
            pooTimer = new Timer();
            expirationTimer = new Timer();
            spawnPooTimer.Start();
            // Every pickup press raises OnPickup, whether or not the poo is active. OnPickup must
            // be assigned before the first press.
            this.input.OnPickUpPressed += () =>
                {
                    OnPickup(this);
                };
        }

        public void LoadContent(ContentManager content)
        {
            pooTexture = content.Load<Texture2D>("PooPatrol/Textures/poo");
            this.fart = content.Load<SoundEffect>("PooPatrol/Sounds/fart");
            this.dot = content.Load<Texture2D>("Textures/Misc/pixel");
            // The box is twice the texture size. Activate positions it by the texture's half size.
            pooBox = new Rectangle(0, 0, pooTexture.Width * 2, pooTexture.Height * 2);
        }

        public void Update(GameTime gameTime, Vector2 playerPosition)
        {
            // The checks use last frame's timer values. The timers advance at the end of this
            // method.
            if (spawnPooTimer.Seconds >= spawnPooDelay)
            {                
                this.playerPosition = playerPosition;
                // Activate resets spawnPooTimer, so this branch fires only once per spawn cycle.
                this.Activate();
            }

            if (pooTimer.Seconds >= pooLifeTime)
            {
                // Only an expiry raises OnDespawn, so OnDespawn must be set before the first one.
                this.Deactivate();
                this.OnDespawn();
            }

            spawnPooTimer.Update(gameTime);
            pooTimer.Update(gameTime);
            expirationTimer.Update(gameTime);
        }

        public void Activate()
        {
            DreamEngine.SoundPlayer.PlaySound(fart);
            // The poo drops at the player position captured in Update.
            this.pooPosition = playerPosition;
            pooBox.X = (int)pooPosition.X - (pooTexture.Width / 2);
            pooBox.Y = (int)pooPosition.Y - (pooTexture.Height / 2);
            pooTimer.Start();
            spawnPooTimer.Reset();
            pooLifeTime = 10f;
            this.isActive = true;
        }

        /// <summary>
        /// Picks a new random delay before the spawn timer starts again.
        /// </summary>
        public void Deactivate()
        {
            this.spawnPooDelay = rand.Next(8, 15);
            pooTimer.Reset();
            spawnPooTimer.Start();
            this.isActive = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (this.isActive)
            {
                // Shows the hit box as a half-transparent yellow overlay under the poo.
                spriteBatch.Draw(dot, pooBox, pooBox, new Color(Color.Yellow, 0.5f), 0f, Vector2.Zero, SpriteEffects.None, 0f);
                spriteBatch.Draw(pooTexture, this.pooPosition, Color.White);
            }
        }
    }
}
