/*
 * Drives one Poo Patrol player. An Input object moves a position by a fixed speed on each move
 * event and flips the sprite to face left or right, while a PooPiece owned by the player reports
 * pickups and despawns. Update syncs the collision box, runs input and the poo, then keeps the
 * position inside the world. Draw renders the world pass under the camera transform and then the
 * score in screen space. LoadContent runs first, since the box size comes from the texture.
 */
using System;
using System.Collections.Generic;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace SelnoVia.MiniGames.PooPatrol
{
    public class Player
    {
        Vector2 position;
        Rectangle box, world;
        Texture2D texture;
        Texture2D dot;
        Input input;
        SpriteEffects spriteEffect;
        PooPiece poo;
        SpriteFont font;
        float speed;
        List<IPickUp> pickUps = new List<IPickUp>();
        float hudX;

        //Gameplay
        float score = 50;

        public Rectangle Box
        {
            get { return box; }
        }

        public Player(int playerNumber, float speed, Level level, Random rand, float hudX)
        {
            this.hudX = hudX;

            this.speed = speed;
            input = new Input(playerNumber, level);
            poo = new PooPiece(rand, input);

            input.OnMoveDownPressed += delegate { position.Y += speed; };
            input.OnMoveUpPressed += delegate { position.Y -= speed; };

            // Moving left flips the sprite and moving right restores it, so it faces its last
            // horizontal direction; vertical moves leave it as it is.
            input.OnMoveLeft += delegate 
            { 
                position.X -= speed;

                if (spriteEffect.Equals(SpriteEffects.None))
                    spriteEffect = SpriteEffects.FlipHorizontally;
            };

            input.OnMoveRightPressed += delegate 
            { 
                position.X += speed;

                if (spriteEffect.Equals(SpriteEffects.FlipHorizontally))
                    spriteEffect = SpriteEffects.None;
            };

            poo.OnPickup += getPickup;

            poo.OnDespawn += delegate { score -= 10; };
        }

        public void LoadContent(ContentManager content, Rectangle world)
        {
            this.world = world;
            texture = content.Load<Texture2D>("PooPatrol/Textures/player");
            font = content.Load<SpriteFont>("Fonts/menufont");
            dot = content.Load<Texture2D>("Textures/Misc/pixel");

            // The box takes its size from the texture here; Update only moves it.
            box = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);

            poo.LoadContent(content);
        }

        public Vector2 Update(GameTime gameTime)
        {
            // The box is synced before input and the poo run, so it holds the position from the
            // start of this Update, before this frame's moves and clamping.
            box.X = (int)position.X;
            box.Y = (int)position.Y;

            input.Update(gameTime);
            poo.Update(gameTime, position);

            // Left or top overruns go to 0, and right or bottom overruns stop the box's far edge
            // at world.Width or world.Height; with world.Width 1280 and a 64 pixel wide box, X is
            // capped at 1216.
            if (position.X < world.X)
                position.X = 0;

            if (position.X > world.Width - box.Width)
                position.X = world.Width - box.Width;

            if (position.Y < world.Y)
                position.Y = 0;

            if (position.Y > world.Height - box.Height)
                position.Y = world.Height - box.Height;

            return position;
        }

        private void getPickup(IPickUp sender)
        {
            // Only an active pickup that overlaps the box is taken; it is deactivated and kept in
            // pickUps.
            if (box.Intersects(sender.Box) && sender.IsActive)
            {
                sender.Deactivate();
                pickUps.Add(sender);
            }
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime, Matrix transform, bool isShowData)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState, transform);
            poo.Draw(spriteBatch);
            spriteBatch.Draw(texture, position, null, Color.White, 0, Vector2.Zero, 1, spriteEffect, 0);

            if (poo.IsActive)
            {
                // With data shown, a green line joins the centre of the player's texture to the
                // centre of the poo's box.
                if(isShowData)
                GraphicsHelper.DrawLine(spriteBatch, dot, new Vector2(position.X + texture.Width / 2, position.Y + texture.Height / 2), new Vector2(poo.Box.X + poo.Box.Width / 2, poo.Box.Y + poo.Box.Height / 2), Color.Green);
            }

            spriteBatch.End();
            // The score goes in a second batch without the transform, so it stays fixed on screen
            // at (hudX - 100, 675).
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.DrawString(font, "Tidy-O-Meter: " + score.ToString(), new Vector2(hudX - 100, 675), Color.White);
            spriteBatch.End();
        }
    }
}
