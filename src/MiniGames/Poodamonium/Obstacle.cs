/*
 * Models one Poodamonium obstacle that trips a player on contact. Update tests the player's box
 * against the obstacle's, plays a hit sound, rumbles a human player's pad and starts a one-shot
 * fall animation, passing itself as the animation's action so DoAction can report the error and
 * the collision. Reset hides the obstacle and picks a new sprite, Show reveals it, and Use retires
 * it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using SelnoVia.Tools;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SpriteSheetRuntime;
using DreamEngine;
using Microsoft.Xna.Framework.Audio;

namespace SelnoVia.MiniGames.Poodamonium
{
    public class Obstacle : IAnimationAction
    {
        Vector2 position;
        Rectangle box;
        SpriteSheet sheet;
        Random rand;
        Player player;

        Animation fallAnim;

        SoundEffect hitObstacleSound;

        int id;
        bool isVisible = true, isUsed;

        public Rectangle Box
        {
            get { return box; }
        }

        public bool IsUsed
        {
            get { return isUsed; }
        }

        public Obstacle(Vector2 position, Random rand, Player player)
        {
            // The stored position is shifted 70 left and 22 down from the one passed in.
            this.position = new Vector2(position.X - 70, position.Y + 22);
            this.player = player;
            this.rand = rand;

            // Next(0, 5) gives 0 to 4, choosing the sprite obstacle0 to obstacle4.
            id = rand.Next(0, 5);
        }

        public void Update()
        {
            // The hit repeats on each Update while the boxes overlap, until Use marks the obstacle
            // used or Reset hides it.
            if (player.Box.Intersects(box) && !isUsed && isVisible)
            {
                SoundPlayer.PlaySound(hitObstacleSound);

                if (!player.IsAi)
                {
                    player.RumblePad(0.5f, 0.25f);
                }
                player.OnPlayOnceAnimation(fallAnim, SpriteEffects.None, this, RunType.Scared);
            }
        }

        public void Reset()
        {
            isVisible = false;
            isUsed = false;
            id = rand.Next(0, 5);
        }

        public void Show()
        {
            isVisible = true;
        }

        public void Use()
        {
            isUsed = true;
        }

        public void DoAction()
        {
            // The game-wide error event fires only for a human player and only when it has
            // handlers.
            if (player.Game.OnPlayerError != null && !player.IsAi)
            {
                player.Game.OnPlayerError();
            }

            player.OnObstacleCollide();
        }

        public void LoadContent(ContentManager content, SpriteSheet sheet, Dictionary<int, SpriteSheet> spriteAnimations)
        {
            this.sheet = sheet;

            hitObstacleSound = content.Load<SoundEffect>("Poodamonium/Sounds/hit_obstacle");

            box = new Rectangle(0, 0, sheet.SourceRectangle("obstacle" + id).Width, sheet.SourceRectangle("obstacle" + id).Height);
            box.SetRectanglePosition(position);

            fallAnim = new Animation(spriteAnimations[PoodamoniumGame.FALL], 18, 25, "fall1", false);
        }

        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            // The box is rebuilt on each Draw because Reset can pick a new id whose sprite has a
            // different size.
            box = new Rectangle(0, 0, sheet.SourceRectangle("obstacle" + id).Width, sheet.SourceRectangle("obstacle" + id).Height);
            box.SetRectanglePosition(position);

            if (isVisible && !isUsed)
            {
                // The shadow is drawn 15 pixels right of the sprite.
                spriteBatch.Draw(sheet.Texture, new Rectangle(box.X + 15, box.Y, box.Width, box.Height), sheet.SourceRectangle("obstacle" + id), new Color(Color.Black, 0.3f));
                spriteBatch.Draw(sheet.Texture, box, sheet.SourceRectangle("obstacle" + id), color);
            }
        }
    }
}
