using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SpriteSheetRuntime;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// Represents a bin
    /// </summary>
    public class LitterBin
    {
        /// <summary>
        /// Fixed screen y of every bin; only the x position differs per player.
        /// </summary>
        private const float POSITION_Y = 480;

        private Vector2 position;
        private LitterType currentBin;
        private Texture2D pixel;
        private Random rand;
        private Rectangle box;
        private SpriteFont font;
        private Player player;
        private SpriteSheet spriteSheet;
        private Sprite binSprite;
        private List<Animation> leftAnimations;
        private List<Animation> rightAnimations;
        private String[] colors = { "yellow", "red", "green", "blue" };

        /// <summary>
        /// Gets the bounding box of the bin
        /// </summary>
        public Rectangle Box
        {
            get { return box; }
        }

        /// <summary>
        /// Gets the litter type of the bin
        /// </summary>
        public LitterType Type
        {
            get { return currentBin; }
        }

        private float positionX;

        private Boolean isDrawLock;
        private bool isDrawHelp;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="positionX">The x position of the bin</param>
        /// <param name="player">The player that has some control over the bin</param>
        public LitterBin(float positionX, Player player)
        {
            this.positionX = positionX;
            this.player = player;
            rand = new Random();
            binSprite = new Sprite();

            // The previous event is wired to nextBin and the next event to previousBin, so the
            // press direction is swapped relative to the method names.
            player.OnPreviousBin += nextBin;
            player.OnNextBin += previousBin;
            player.OnNegativePowerUpBegin += OnBinLockStart;
            player.OnPowerUpEnd += onPowerUpOver;

            player.OnPowerUpBegin += onPowerUpBegin;
        }

        private void onPowerUpBegin(PowerUp p, Player player)
        {
            if (p is BinHelper)
            {
                isDrawHelp = true;
            }
        }

        private void onPowerUpOver(PowerUp p, Player player)
        {
            if (p is BinLock)
            {
                isDrawLock = false;
            }

            if (p is BinHelper)
            {
                isDrawHelp = false;
            }
        }

        private void OnBinLockStart(PowerUp p, Player player)
        {
            if (p is BinLock)
            {
                isDrawLock = true;
            }
        }

        /// <summary>
        /// Loads the content of the object
        /// </summary>
        /// <param name="content">To load content with</param>
        public void LoadContent(ContentManager content, SpriteSheet spriteSheet, List<List<Animation>> binAnimations)
        {
            this.spriteSheet = spriteSheet;
            this.leftAnimations = binAnimations[0];
            this.rightAnimations = binAnimations[1];
            font = GameContent.MenuFont;
            pixel = GameContent.Dot;
            // The bin is drawn 110 pixels left of the given x; the hit box is a 70 by 80 area
            // inside the 200 by 150 sprite, offset by 60 and 85.
            position = new Vector2(positionX - 110, POSITION_Y);
            box = new Rectangle((int)position.X + 60, (int)position.Y + 85, 70, 80);
            binSprite.PlayFirstFrame(leftAnimations[0]);
        }

        /// <summary>
        /// Updates the object and move the correct bin to the correct position
        /// </summary>
        /// <param name="gameTime">To track time</param>
        public void Update(GameTime gameTime)
        {
            binSprite.Update(gameTime);
        }

        /// <summary>
        /// Causes the bin to move left with the xbox controller
        /// </summary>
        private void previousBin()
        {
            // The animation is chosen by the type before the change, so it shows the move away
            // from the current bin.
            binSprite.Play(rightAnimations[(int)currentBin]);

            // Moving down stops at index 0 instead of wrapping; this assumes Paper is the value 0.
            if ((int)currentBin >= 1)
                currentBin = currentBin - 1;
            else
                currentBin = LitterType.Paper;

            SoundPlayer.PlaySound(SoundContent.SwitchSound);
        }

        /// <summary>
        /// Causes the bin to move right with the xbox controller
        /// </summary>
        private void nextBin()
        {
            binSprite.Play(leftAnimations[(int)currentBin]);

            // Moving up stops after index 3 instead of wrapping; this assumes Metal is the value 3
            // and there are four litter types.
            if ((int)currentBin <= 2)
                currentBin = currentBin + 1;
            else
                currentBin = LitterType.Metal;

            SoundPlayer.PlaySound(SoundContent.SwitchSound);
        }

        /// <summary>
        /// Sets the bins to the correct type
        /// </summary>
        /// <param name="type">The type to set the bin to</param>
        public void SetLastLitterType(LitterType type)
        {
            // Stops any running animation and shows the first frame for the new type, so the bin
            // jumps without animating.
            currentBin = type;
            binSprite.Play(null);
            binSprite.PlayFirstFrame(rightAnimations[(int)currentBin]);
        }

        /// <summary>
        /// Draws the object
        /// </summary>
        /// <param name="spriteBatch">To draw with</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            Color color = Color.White;

            // The bin is greyed out while the player is out or either power-up is active.
            if (player.IsOut || isDrawLock || isDrawHelp)
            {
                color = Color.Gray;
            }

              Rectangle binPixel = new Rectangle((int)position.X, (int)position.Y, 200, 150);
              binSprite.Draw(spriteBatch, binPixel, color);

                // The lock and helper icons are hidden once the player is out.
                if (isDrawLock && !player.IsOut)
                {
                    spriteBatch.Draw(spriteSheet.Texture, position + new Vector2(27, 25), spriteSheet.SourceRectangle("lockout"), Color.White);
                }

                if (isDrawHelp && !player.IsOut)
                {
                    spriteBatch.Draw(spriteSheet.Texture, position + new Vector2(30, 70), spriteSheet.SourceRectangle("autopilot"), Color.White);
                }
            }

            /// <summary>
            /// Gets the litter type of the bin that is currently in position
            /// </summary>
            public override string ToString()
            {
                return currentBin.ToString();
            }
        }

    }
