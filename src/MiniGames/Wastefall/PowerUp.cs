using System;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Base for falling Wastefall power-ups. A subclass must set textureName and duration in its
    /// constructor before LoadContent is called.
    /// </summary>
    public abstract class PowerUp : IActivateable
    {
        /// <summary>
        /// Texture name from the sprite sheet
        /// </summary>
        protected string textureName;

        /// <summary>
        /// How long to power up.
        /// </summary>
        protected float duration;

        /// <summary>
        /// The score requirement to get this power up. Ex: if we need 30 score. Once we got 30,
        /// we get the power up.
        /// </summary>
        protected int scoreRequirement;

        /// <summary>
        /// The x, y positions of our power up
        /// </summary>
        private Vector2 position;

        /// <summary>
        /// The speed of us falling in beginner/advance
        /// </summary>
        private Vector2 speed;

        /// <summary>
        /// This is our bounding box
        /// </summary>
        private Rectangle box;

        private SpriteSheet spriteSheet;

        private Player player;

        // this tells us to rotate our power ups
        private float rotation;
        private float rotate;
        private float puRotIncrease;

        /// <summary>
        /// Checks to see if the power up is being used
        /// </summary>
        private bool isActive;
        public bool IsActive { get { return isActive; } }

        public float ScoreRequirement { get { return scoreRequirement; } }
        public float Duration { get { return duration; } }
        public Vector2 Position { get { return this.position; } }
        public Rectangle Box { get { return box; } }

        /// <summary>
        /// Creates a new instance of powerup.
        /// </summary>
        /// <param name="player">The owner.</param>
        /// <param name="rand">The rand.</param>
        public PowerUp(Player player, Random rand)
        {
            this.player = player;
            // The fall speed follows the player's phase changes, even after spawning.
            player.OnPhaseChange += this.onPhaseChange;
            // Spin speed for each power-up, picked between 0.01 and 0.08. It is not used by Update
            // or Draw here.
            this.puRotIncrease = CalculationHelper.RandomBetween(0.01f, 0.08f, rand); // coudl be faster or slower
        }

        /// <summary>
        /// Loads the required content from the sprite sheet
        /// </summary>
        /// <param name="content"></param>
        /// <param name="spriteSheet"></param>
        public void LoadContent(ContentManager content, SpriteSheet spriteSheet)
        {
            // An empty texture name or a zero duration means the subclass did not set its
            // constants.
            if (textureName.Length == 0 || duration == 0)
            {
                throw new Exception("Incorrect constant(s)");
            }

            // set our sprite sheet
            this.spriteSheet = spriteSheet;
            Rectangle srcRect = spriteSheet.SourceRectangle(textureName);

            // bounding box for the dude
            box = new Rectangle(0, 0, srcRect.Width, srcRect.Height);
        }

        /// <summary>
        /// Event for when the phase is chagned
        /// </summary>
        /// <param name="whichPhase"></param>
        /// <param name="speedY"></param>
        private void onPhaseChange(int whichPhase, float speedY)
        {
            // Only Y changes, so a power-up always falls straight down.
            this.speed.Y = speedY;
        }

        /// <summary>
        /// Let the gamer know that we got the power up in the mini game class
        /// </summary>
        public void FirePowerUpEvent()
        {
            // Lets the player and mini game apply the effect, then plays the shared good-event
            // sound.
            player.OnPowerUpBegin(this, player);
            SoundPlayer.PlaySound(SoundContent.EventGoodSound);
        }

        public void Activate()
        {
            isActive = true;
        }

        public void Deactivate()
        {
            isActive = false;
        }

        /// <summary>
        /// Updates the thing for the position of our boxes
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // set our position now, centred like the sprite
            RectangleExtensions.SetRectanglePosition(ref box, position - new Vector2(box.Width / 2, box.Height / 2));

            // The speed is applied per frame, not per second. For example, a speed of 3 falls 180
            // pixels per second at 60 fps.
            position += speed; // lets force it so that its hit the player no mater what
            // Each frame adds the elapsed seconds plus the rotate value from Spawn to the angle.
            rotation += (float)gameTime.ElapsedGameTime.TotalSeconds + rotate;
        }

        /// <summary>
        /// Call this to spawn the power up
        /// </summary>
        /// <param name="position"></param>
        /// <param name="speed"></param>
        public void Spawn(Vector2 position, float speed, float rotate)
        {
            // Spawning sets position, fall speed and spin, then activates the power-up. The box
            // follows on the next Update.
            this.position = position;
            this.speed = new Vector2(0, speed);
            this.rotate = rotate;
            Activate();
        }

        public void Draw(SpriteBatch spriteBatch, SpriteSheet spriteSheet)
        {
            if (isActive)
            {
                // The origin is the box centre, so the sprite spins around its middle. It is drawn
                // at position, so its centre sits on position.
                spriteBatch.Draw(spriteSheet.Texture, position, spriteSheet.SourceRectangle(textureName),
                        Color.White, rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
            }
        }
    }
}
