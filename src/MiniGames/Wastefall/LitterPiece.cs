using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;
using SpriteSheetRuntime;
using DreamEngine;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// A class representing a piece of litter
    /// </summary>
    public class LitterPiece : IActivateable
    {
        #region Private Fields
        Vector2 position;
        Vector2 speed;
        Rectangle box;

        LitterType type;
        Queue<LitterPiece> queue;
        SpriteSheet spriteSheet;

        Color auraColor;
        string fileName;

        bool isActive = true;

        float rotation;
        float rotate;
        #endregion

        #region Properties
        public LitterType Type
        {
            get { return type; }
        }

        public Rectangle Box
        {
            get { return box; }
        }

        public bool IsActive
        {
            get { return isActive; }
        }

        public Vector2 Position
        {
            get { return position; }
        }
        #endregion

        /// <summary>
        /// Initializes the variables for the type supplied the position in the queue and initial position
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="position"></param>
        /// <param name="type"></param>
        /// <param name="queue"></param>
        /// <param name="player"></param>
        /// <param name="auraColor"></param>
        public LitterPiece(string fileName, Vector2 position, LitterType type, Queue<LitterPiece> queue
                           , Player player, Color auraColor)
        {
            this.type = type;
            this.position = position;
            this.fileName = fileName;
            this.queue = queue;
            this.auraColor = auraColor;

            // Falling speed is zero until the first phase change event sets it.
            player.OnPhaseChange += this.onPhaseChange;
        }

        /// <summary>
        /// Finds the respective bounding box for its rectangle required for collision
        /// </summary>
        /// <param name="spriteSheet"></param>
        public void LoadContent(SpriteSheet spriteSheet)
        {
            this.spriteSheet = spriteSheet;
            // The collision box takes its size from the litter sheet, not from the sheet passed
            // in; that one is only used for the aura.
            Rectangle boundingBox = GameContent.LitterSheet.SourceRectangle(fileName);
            box = new Rectangle((int)position.X, (int)position.Y, boundingBox.Width, boundingBox.Height);
        }

        /// <summary>
        /// Updates its position per frame
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The box is centred on the position before it moves, as the sprite is drawn, so
            // collision lags the drawn sprite by one frame.
            this.box.X = (int)position.X - box.Width / 2;
            this.box.Y = (int)position.Y - box.Height / 2;

            this.position += speed;

            // Spin grows by elapsed seconds plus the per-frame rotate value given at Spawn, so a
            // rotate of 0 still turns slowly.
            rotation += (float)gameTime.ElapsedGameTime.TotalSeconds + rotate;
        }

        /// <summary>
        /// Resets the litter piece to the position supplied and its rotate speed
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotate"></param>
        public void Spawn(Vector2 position, float rotate)
        {
            this.rotate = rotate;
            // Spawn leaves the box at its old place until the next Update.
            this.position = position;
            this.isActive = true;
        }

        /// <summary>
        /// When the phase is changed, sets the falling speed of this piece.
        /// </summary>
        /// <param name="whichPhase"></param>
        /// <param name="speedY"></param>
        private void onPhaseChange(int whichPhase, float speedY)
        {
            this.speed = new Vector2(0, speedY);
        }

        /// <summary>
        /// Activates this piece of litter
        /// </summary>
        public void Activate()
        {
            this.isActive = true;
        }

        /// <summary>
        /// Deactivates this piece of litter
        /// </summary>
        public void Deactivate()
        {
            this.isActive = false;
        }

        /// <summary>
        /// Requeues this piece of litter, then the litter stream at the given interval
        /// toggle this particular piece.
        /// </summary>
        public void ReQueue()
        {
            // Only adds the piece back to the shared queue; deactivation is a separate call.
            queue.Enqueue(this);
        }

        /// <summary>
        /// Displays this given litter piece with its aura, textures.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (isActive)
            {
                // The aura sprite is centred on the position using a fixed 130,130 origin.
                spriteBatch.Draw(spriteSheet.Texture, position, spriteSheet.SourceRectangle("aura"), auraColor, 0,
                    new Vector2(130, 130), 1, SpriteEffects.None, 0);

                // The litter rotates around its own centre, using half the box size as origin.
                spriteBatch.Draw(GameContent.LitterSheet.Texture, position, GameContent.LitterSheet.SourceRectangle(fileName),
                    Color.White, rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
            }
        }
    }
}
