/*
 * A minimal mini-game screen: one Player per positive player number, a background, and a red cross
 * that bobs and blinks. LoadContent loads the textures and each player's content and starts the
 * game timer; Update advances players only while the state is Active; Draw paints the background,
 * the players, then the cross in one sprite batch. Pausing opens PauseMenu, and restarting loads a
 * fresh instance with the same player numbers.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using SelnoVia.Tools;
using DreamEngine;

namespace SelnoVia.MiniGames.SampleGame
{
    public class SampleGame : MiniGame
    {
        #region Private Fields
        List<Player> samplePlayers;
        int[] playerNumbers;
        Timer gameTimer;
        Texture2D pixel;
        Texture2D background;
        Texture2D cross;
        float bounce;
        Vector2 crossPosition = new Vector2(300, 800);
        #endregion

        public SampleGame(int[] playerNumbers, RoundData roundData)
            : base(playerNumbers, roundData)
        {
            samplePlayers = new List<Player>();
            gameTimer = new Timer();
            this.playerNumbers = playerNumbers;

            // Add as many players which are in the game. (1-4)
            foreach (int playerNumber in playerNumbers)
            {
                // If the user is playing...
                if (playerNumber > 0)
                {
                    samplePlayers.Add(new Player(ScreenManager, playerNumber));
                }
            }

            // Starts in Running; players are updated only once the state is Active.
            this.state = States.Running;
            roundData = new RoundData(10, playerNumbers);
        }

        public override void LoadContent()
        {
            // The content manager is created on first load, rooted at "Content", and reused if
            // already set.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            pixel = content.Load<Texture2D>("Textures/Misc/pixel");
            background = content.Load<Texture2D>("Textures/Backgrounds/sampleback");
            cross = content.Load<Texture2D>("Textures/Misc/cross");

            foreach (Player p in samplePlayers)
            {
                p.loadContent(content, ScreenManager.Font);
            }

            // Started after content loads; Update advances it only while the screen is active.
            gameTimer.Start();

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            // Unloading the content manager releases every asset it loaded, including the players'
            // content.
            content.Unload();
        }

        protected override void RestartGame()
        {
            ScreenManager.RemoveBackgrounds();
            // Builds a new instance instead of resetting fields, so all state starts over.
            LoadingScreen.Load(ScreenManager, true, null, new SampleGame(playerNumbers, roundData));
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsPauseGame(null))
            {
                ScreenManager.AddScreen(new PauseMenu(), null);
            }

            base.HandleInput(input);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (IsActive)
            {
                gameTimer.Update(gameTime);

                if (state == States.Active)
                {
                    foreach (Player p in samplePlayers)
                    {
                        p.update(gameTime);
                    }
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;

            sb.Begin(SpriteBlendMode.AlphaBlend);

            sb.Draw(background, Vector2.Zero, Color.White);

            foreach (Player p in samplePlayers)
            {
                p.draw(sb, gameTime);
            }

            // Offset by crossPosition.X so objects at different x bob out of phase; amplitude is 0.18 of
            // the sprite height around y 300.
            double phase = gameTime.TotalGameTime.TotalSeconds * 10d;
            phase += crossPosition.X;

            // With a 100-pixel cross the offset swings by 18 either way, so Y runs from 282 to
            // 318; at 10 radians a second one cycle takes about 0.63 s.
            bounce = ((float)Math.Sin(phase) * 0.18f * cross.Height);

            crossPosition.Y = bounce + 300;
            sb.Draw(cross, crossPosition, null, new Color(Color.Red,
                GraphicsHelper.BlinkColor(gameTime)), 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            sb.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns an alpha byte following a 1.3-second triangle wave, clamped so it never drops
        /// below 25.
        /// </summary>
        public byte BlinkText(GameTime gameTime)
        {
            float time = (float)
                (gameTime.TotalGameTime.TotalMilliseconds % 1300);

            if (time > 650)
            {
                // Mirrors the second half so the value rises for 650 ms and then falls back.
                time = 1300 - time;
            }

            // Dividing by 500 holds full alpha while the folded time is 500 to 650; e.g. 1000 ms
            // folds to 300, giving 0.6 and 153.
            time = MathHelper.Clamp(time / 500f, 0.1f, 1f);
            return (byte)(255 * time);
        }
    }
}
