/*
 * Updates and draws the shared GameContent background behind the screens, but stands back while a
 * mini-game or loading screen is on the screen stack. Update scans ScreenManager's screens to set
 * the hide flag each frame. Draw reads that flag, so it acts on the result of the latest Update.
 * While the background is hidden, only the TidyManAnims animations advance.
 */
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia
{
    class BackgroundManager : DrawableGameComponent
    {

        bool isHideBackground;
        ScreenManager screenManager;
        public BackgroundManager(Game g, ScreenManager screenManager)
            : base(g)
        {
            this.screenManager = screenManager;
            


        }
        public override void Update(GameTime gameTime)
        {
            // Cleared every frame, so the background returns as soon as no mini-game or loading
            // screen remains.
            isHideBackground = false;
            if (GameContent.IsLoaded)
            {
                foreach(GameScreen screen in screenManager.GetScreens())
                {
                    if(screen is MiniGame || screen is LoadingScreen)
                    {
                        isHideBackground = true;
                        break;
                       
                    }
                }
                if (isHideBackground)
                {
                    GameContent.TidyManAnims.Update(gameTime);
                }
                else
                {
                    GameContent.Background.Update(gameTime);
                }
                
            }
            
           base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // IsLoaded is checked again here because Update leaves the flag false when content is
            // not loaded.
            if (GameContent.IsLoaded && !isHideBackground)
            {

             

                SpriteBatch spriteBatch = screenManager.SpriteBatch;
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                    //lets call this everytime as each sprite can be different
                    GameContent.Background.Draw(spriteBatch, null);

                    spriteBatch.End();


            }
            
                base.Draw(gameTime);
        }

    }
}
