/*
 * Runs a mini-game screen that builds a level, a bin and one player for each positive player
 * number, and keeps a camera centred on the average of the vectors the players return. LoadContent
 * must run before Update or Draw, because it creates the camera and passes the level's data area
 * to the bin and to each player. Drawing goes in order: camera-transformed world, fixed HUD text,
 * then each player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SelnoVia.MiniGames.PooPatrol
{
    public class PooPatrolGame : MiniGameScreen
    {
        #region Fields
        const float CAMERA_SPEED = 2f;

        Camera camera;
        List<Player> players;
        Level level;
        /// <summary>
        /// One Random is shared by the level, the bin and every player, and it also draws each
        /// player's speed.
        /// </summary>
        Random rand = new Random();

        Texture2D dot, cameraMan;

        Bin bin;

        #endregion

        #region Constructor
        public PooPatrolGame(int[] playerNumbers)
            : base(playerNumbers)
        {
            level = new Level(rand);

            bin = new Bin(rand);

            players = new List<Player>();
            float speed;
            float hudX = 200;

            foreach (int playerNumber in playerNumbers)
            {
                // Numbers of 0 or below are skipped. Those slots get no player and no score column.
                if (playerNumber > 0)
                {
                    speed = CalculationHelper.RandomBetween(3, 8, rand);  // players have random speeds
                    players.Add(new Player(playerNumber, speed, level, rand, hudX));
                    // Each player that is added has its score text 300 pixels right of the one
                    // before, with hudX starting at 200.
                    hudX += 300;
                }
            }

            state = States.Running;

        }
        #endregion

        #region Content
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            dot = content.Load<Texture2D>("Textures/Misc/pixel");
            cameraMan = content.Load<Texture2D>("PooPatrol/Textures/camera");


            // The camera is created only here, so Update and Draw rely on LoadContent having run
            // first.
            camera = new Camera(ScreenManager.Game, CAMERA_SPEED);
            // The level loads first because the rectangle it returns is what the bin and every
            // player receive.
            Rectangle dataArea = level.LoadContent(content);
            bin.LoadContent(content, dataArea);
            foreach (Player player in players)
            {
                player.LoadContent(content, dataArea);
            }
        }

        public override void UnloadContent()
        {
            // Unloading the content manager releases everything loaded through it, including the
            // assets the level, bin and players loaded.
            content.Unload();
        }
        #endregion

        #region Input
        public override void HandleInput(InputState input)
        {
            // The pause menu is pushed on top, and base.HandleInput still runs in the same call.
            if (input.IsPauseGame(null))
            {
                // Pause the game
                ScreenManager.AddScreen(new PauseMenu(), null);
            }


            base.HandleInput(input);
        }

        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                            bool coveredByOtherScreen)
        {
            // Players and camera only move while the screen is active, but the base update runs
            // either way.
            if (IsActive)
            {

                Vector2 focus = Vector2.Zero;

                foreach (Player player in players)
                {
                    focus += player.Update(gameTime);
                }

                // The camera aims at the mean of the returned vectors: with (100, 200) and (300,
                // 400) the focus is (200, 300). With no players the sum stays zero, and dividing
                // by a count of 0 gives NaN components.
                camera.SetFocus(focus / players.Count);
                camera.Update(gameTime);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Draw the tiles with alpha blend because they use transparency for walls etc...

            level.Draw(spriteBatch, camera.Transform);

            // Draw plain textures that can overlap etc..
            // Final string draw should not use camera.Transform as they are HUD related.

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState ,camera.Transform);

            // This debug overlay is drawn in world space: the camera icon is centred on the focus,
            // and a red line joins each player's box centre to it.
            if (isShowStringData)
            {
                spriteBatch.Draw(cameraMan, camera.Focus
                                , null
                                , Color.White, 0f
                                , new Vector2(cameraMan.Width/2,cameraMan.Height/2)
                                ,1f,SpriteEffects.None,0f);
                foreach (Player player in players)
                {
                    GraphicsHelper.DrawLine(spriteBatch, dot,
                        new Vector2(player.Box.X + player.Box.Width / 2,
                        player.Box.Y + player.Box.Height / 2), camera.Focus, Color.Red);
                }
            }

            // The bin is drawn inside the camera-transformed batch, so it scrolls with the level.
            bin.Draw(spriteBatch);

            spriteBatch.End();

            // This second batch has no transform, so its text stays fixed at the top left of the
            // screen.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (isShowStringData)
            {
                float height = 0;
                List<string> stats = new List<string>();

                stats.Add("F1 = Hide Data");
                
                stats.Add("State: " + state.ToString());
                stats.Add("Players: " + players.Count.ToString());

                foreach (string stat in stats)
                {
                    spriteBatch.DrawString(ScreenManager.Font, stat, new Vector2(0, height), Color.White);
                    height += 23;
                }
            }
            else
            {
                spriteBatch.DrawString(ScreenManager.Font, "F1 = Show Data", Vector2.Zero, Color.White);
            }

            spriteBatch.End(); // NOTE THIS doesn't need camera.Transform as it is huda key data.


            // Players are drawn after both batches have ended, and each receives the camera
            // transform and the data flag so it can draw itself.
            foreach (Player player in players)
            {
                player.Draw(spriteBatch, gameTime, camera.Transform, isShowStringData);
            }

            base.Draw(gameTime);
        }
        #endregion

    }
}
