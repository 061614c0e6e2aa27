/*
 * Title screen that loads the shared game, sound and music content, fades in over two seconds, and
 * shows a pulsing outlined "Press Start" once the fade is far enough along. On pause input it
 * plays the select sound, adds the main menu only if none is already among the screens, and exits
 * itself.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DreamEngine;
using SelnoVia.Tools;
#endregion

namespace SelnoVia
{
    public class Title : MenuScreen
    {
        /// <summary>
        /// Kept across frames so the prompt's fading colour continues smoothly from one Draw call
        /// to the next.
        /// </summary>
        SpriteBatchFadingColor color = new SpriteBatchFadingColor();

        public Title()
            : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(2.0f);
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);
        }


        public override void LoadContent()
        {
            ContentManager content = Engine.EngineContentManager;
            // Draw reads GameContent.TitleScreen and MenuFont, so this loading must happen before
            // the screen is drawn.
            GameContent.LoadContent(content);
            SoundContent.LoadContent(content);
            MusicPlayer.LoadContent(content);
            base.LoadContent();
        }

        public override void HandleInput(InputState input)
        {
           
            if (input.IsPauseGame(null))
            {
                // Looking for an existing MainMenu stops a second one being stacked when the title
                // is reached with the menu still open.
                bool contains = false;
                foreach (GameScreen screen in ScreenManager.GetScreens())
                {
                    if (screen is MainMenu)
                    {
                        contains = true;
                        break;
                    }
                }
                SoundPlayer.PlaySound(SoundContent.SelectSound);
                if (!contains)
                    Menus.AddMainMenuScreen(ScreenManager);
                ExitScreen();
                
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(GameContent.TitleScreen, Vector2.Zero, new Color(Color.White, TransitionAlpha));
            // The prompt waits until the transition alpha passes 100, so it does not appear over a
            // mostly transparent title image.
            if (TransitionAlpha > 100)
            {
                TextHelper.drawOutlinedText(
                    GameContent.MenuFont,
                    spriteBatch,
                    "Press Start",
                    new Color(Color.Black, color.Alpha),
                    color.GetColor(Color.White, 0.0075f, 0.65f),
                    1, 0, new Vector2(630, 430));
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
