/*
 * Keeps at most one power-up in play for a player, and the player must press two prompted buttons
 * in order to use it. SpawnPowerUp picks at random among the power-ups whose score requirement is
 * met, launches it, and draws two different button ids from 0 to 3. Presses arrive through
 * onInputSequenceEvent, which the constructor subscribes to the player's OnButtonPressed. A
 * correct first then second press fires the power-up. A wrong press, or the power-up reaching the
 * bin in Update, reports a fail and clears it. Draw shows the prompts above the power-up and the
 * press feedback at its last position; LoadContent must run before Draw.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;
using SpriteSheetRuntime;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Class for generating random powerups
    /// </summary>
    public class PowerUpGenerator
    {
        #region member variables

        private Random rand;
        /// <summary>
        /// Null means no power-up is in play; success, failure and reaching the bin all set it back
        /// to null.
        /// </summary>
        private PowerUp currentPowerUp;
        private SpriteSheet spriteSheet;
        private SpriteSheet globalSpriteSheet;
        private Player player;
        private ButtonUseEffect button1Effect, button2Effect;
        /// <summary>
        /// Update records this each frame before moving the power-up, so the feedback effects still
        /// have a position after the power-up is cleared.
        /// </summary>
        private Vector2 lastPosition;

        private List<PowerUp> powerUps;

        /// <summary>
        /// Button ids in 0..3; once a power-up has spawned, the two always differ.
        /// </summary>
        private int button1, button2;
        /// <summary>
        /// Both flags become true at spawn. The first flag clears on the first handled press; the
        /// second clears on success or on a failed first press.
        /// </summary>
        private bool isButton1Active, isButton2Active;

        private float bounceY;

        #endregion

        #region properties
        public int Button1
        {
            get { return button1; }
        }

        public int Button2
        {
            get { return button2; }
        }
        #endregion

        #region bounce
        /// <summary>
        /// Drives the vertical bob of the arrow marker through bounceY.
        /// </summary>
        private Bounce bounce = new Bounce(0.08f, 10f, 55);
        #endregion

        #region constructor
        /// <summary>
        /// Constructor for the powerup generator
        /// </summary>
        /// <param name="player">The owning player</param>
        /// <param name="rand">Random number generator</param>
        public PowerUpGenerator(Player player, Random rand)
        {
            this.rand = rand;
            this.player = player;
            powerUps = new List<PowerUp>();

            button1Effect = new ButtonUseEffect();
            button2Effect = new ButtonUseEffect();

            // Spawning picks at random, so the order of this list does not set how often each
            // power-up appears.
            powerUps.Add(new BinLock(this.player, this.rand));
            powerUps.Add(new StreamStop(this.player, this.rand));
            powerUps.Add(new BinHelper(this.player, this.rand));
            powerUps.Add(new Shutter(this.player, this.rand));
            
            player.OnButtonPressed += new Player.OnButtonEvent(onInputSequenceEvent);
        }
        #endregion

        #region methods

        /// <summary>
        /// Load content method for the powerup generator
        /// </summary>
        public void LoadContent(ContentManager content, 
            SpriteSheet spriteSheet, SpriteSheet globalSpriteSheet)
        {
            this.spriteSheet = spriteSheet;
            this.globalSpriteSheet = globalSpriteSheet;
            button1Effect.LoadContent(globalSpriteSheet);
            button2Effect.LoadContent(globalSpriteSheet);
            foreach (PowerUp pu in powerUps)
            {
                pu.LoadContent(content, spriteSheet);
            }
        }

        /// <summary>
        /// Returns 1000 in place of a position when no power-up is active.
        /// </summary>
        public float PowerUpPositionY()
        {
            if (currentPowerUp != null)
            {
                return currentPowerUp.Position.Y;
            }
            else
            {
                return 1000;
            }
        }
        /// <summary>
        /// Spawns a powerup
        /// </summary>
        public void SpawnPowerUp(float score, float speed, Vector2 position)
        {
            // Only power-ups with ScoreRequirement at or below score qualify. If none do, an
            // exception is thrown, so callers must spawn only at scores that meet at least one
            // requirement.
            List<PowerUp> availablePowerUps = new List<PowerUp>();
            foreach (PowerUp pu in this.powerUps)
            {
                if (pu.ScoreRequirement <= score)
                {
                    availablePowerUps.Add(pu);
                }
            }
            if (availablePowerUps.Count == 0)
            {
                throw new Exception("Impossible outcome");
            }

            // The upper bound of Random.Next is exclusive, so every qualifying power-up has an
            // equal chance.
            this.currentPowerUp = 
                availablePowerUps[this.rand.Next(
                    0, availablePowerUps.Count)];
            
            // The third spawn argument is drawn at random between -0.05 and 0.05.
            this.currentPowerUp.Spawn(position, speed,
                CalculationHelper.RandomBetween(-.05f, .05f, rand));
            button1 = rand.Next(0, 4);
            button2 = button1;
            // Redraws until the two ids differ. For example, if button1 is 2 and the draws give 2
            // and then 0, button2 becomes 0.
            while (button1 == button2)
            {
                button2 = rand.Next(0, 4);
            }

            // Spawning replaces any power-up already in play and resets both prompts.
            isButton1Active = true;
            isButton2Active = true;

            if (player.OnPowerUpSpawn != null)
            {
                player.OnPowerUpSpawn(null, null);
            }
        }

        /// <summary>
        /// Event method to check when the player has pressed a button with
        /// the right sequence execution
        /// </summary>
        /// <param name="button">The button that has been pressed</param>
        private void onInputSequenceEvent(int button)
        {
            // Set whenever button 1 is handled on this press, right or wrong, so one press never
            // also counts as button 2.
            bool isButton1Handled = false;
            // Presses made while no power-up is in play are ignored.
            if (currentPowerUp != null) //if there is a power up
            {
                if (isButton1Active)
                {
                    if (button != button1)
                    {
                        button1Effect.Run(false);
                        button2Effect.Run(false);
                            SoundPlayer.PlaySound(SoundContent.EventBadSound);
                        // The fail is reported with the power-up's position before the reference
                        // is cleared, since the report reads it.
                        player.OnPowerUpFail(currentPowerUp.Position);
                        isButton2Active = false;
                        currentPowerUp = null;
                    }
                    else
                    {
                        SoundPlayer.PlaySound(SoundContent.CorrectButtonSound);
                        button1Effect.Run(true);
                    }
                    isButton1Handled = true;
                    isButton1Active = false;
                }
                // The second stage runs only on a later press. For example, with buttons 1 then 3,
                // pressing 1 marks the first stage done, and a later press of 3 fires the
                // power-up.
                if (isButton2Active && !isButton1Handled)
                {
                    if (button == button2)
                    {
                        button2Effect.Run(true);
                        // The power-up's event is fired before the reference is dropped, so it
                        // acts while still current.
                        currentPowerUp.FirePowerUpEvent();
                        currentPowerUp = null;
                        isButton2Active = false;
                    }
                    else
                    {
                        button1Effect.Run(false);
                        button2Effect.Run(false);
                            SoundPlayer.PlaySound(SoundContent.EventBadSound);
                        player.OnPowerUpFail(currentPowerUp.Position);
                        currentPowerUp = null;
                    }
                }
            }
        }

        /// <summary>
        /// Update method for the powerup generator: Checks if the powerup
        /// has reached the bin
        /// </summary>
        /// <param name="gameTime">Current game time</param>
        /// <param name="bin">The player's litter bin</param>
        public void Update(GameTime gameTime, LitterBin bin)
        {
            // The bounce advances every frame, even when no power-up is in play.
            bounceY = bounce.Update(gameTime, Vector2.Zero);
            button1Effect.Update();
            button2Effect.Update();
            if (currentPowerUp != null)
            {
                lastPosition = currentPowerUp.Position;
                currentPowerUp.Update(gameTime);
                // A power-up that reaches the bin before both buttons are pressed counts as a
                // fail.
                if (bin.Box.Intersects(this.currentPowerUp.Box))
                {
                    player.OnPowerUpFail(currentPowerUp.Position);
                    currentPowerUp = null;
                }
            }
        }

        /// <summary>
        /// Draw method for the powerups
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (currentPowerUp != null)
            {
                currentPowerUp.Draw(spriteBatch, spriteSheet);
                Color color = Color.White;
                // While the first button is still pending, the second prompt is grey and the arrow
                // sits over the first button. After the first press, the arrow moves 41 pixels
                // right, over the second button.
                if (isButton1Active)
                {
                    color = Color.Gray;
                }
                else
                {
                    color = Color.White;
                }
                Vector2 markPosition =
                    currentPowerUp.Position - new Vector2(0, 50);
                if (color == Color.White)
                {
                    markPosition = currentPowerUp.Position -
                            new Vector2(-41, 50);
                }
                // The arrow is drawn into a 45 by 45 rectangle raised or lowered by bounceY.
                spriteBatch.Draw(globalSpriteSheet.Texture,
                    new Rectangle(
                        (int)markPosition.X,
                        (int)(bounceY + markPosition.Y),
                        45, 45),
                    globalSpriteSheet.SourceRectangle("bigarrow"),
                    Color.White);
                if (isButton1Active)
                {
                    spriteBatch.Draw(globalSpriteSheet.Texture,
                        currentPowerUp.Position,
                        globalSpriteSheet.SourceRectangle(
                            "button" + button1),
                        Color.White);
                }
                if (isButton2Active)
                {
                    // The second prompt is drawn 40 pixels right of the first.
                    spriteBatch.Draw(globalSpriteSheet.Texture,
                        currentPowerUp.Position +
                        new Vector2(40,0),
                        globalSpriteSheet.SourceRectangle(
                            "button" + button2),
                        color);
                }
            }
            // The feedback effects draw even with no power-up, at offsets 40 pixels apart that
            // match the two prompts, anchored to the last recorded position.
            button1Effect.Draw(spriteBatch, 
                lastPosition + new Vector2(15,25), 1);
            button2Effect.Draw(spriteBatch, 
                lastPosition + new Vector2(55, 25), 1);
        }
        #endregion
    }
}
