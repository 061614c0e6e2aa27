/*
 * Runs a four-lane mini game in which each lane holds a human or computer Player. Initialize
 * creates the players and the shroud render target, LoadContent hands every player the shared
 * sprite sheets, and Update moves through the States values: an intro slideshow, then sprite
 * updates outside GameOver and full player logic only in Gameplay. A player's OnPlayerWin only
 * raises a flag; the next Update collects every player scoring over 95 and declares them winners
 * once. Draw renders a lighting layer to an off-screen target, lays it over the lit level, then
 * draws players, meters and overlays.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelnoVia.Tools;
using DreamEngine;
using SpriteSheetRuntime;
using SelnoVia.Screens;

#endregion

namespace SelnoVia.MiniGames.Poodamonium
{
    public class PoodamoniumGame : MiniGame
    {
        #region Fields
        /// <summary>
        /// Keys into animatedSpriteSheets; LoadContent fills each key once and Player.LoadContent
        /// receives the whole dictionary.
        /// </summary>
        public const int NORMAL_RUN = 0;
        public const int POO_RUN = 1;
        public const int SCARED_RUN = 2;
        public const int BIN = 3;
        public const int FALL = 4;
        public const int POO_PICK = 5;
        public const int READY = 7;
        public const int DOG_SIT = 8;
        const float INTRO_DURATION = 12;

        // draw level to textures
        Texture2D level;
        /// <summary>
        /// level_dark is drawn into the shroud target, level straight to the back buffer under it.
        /// </summary>
        Texture2D level_dark;

        List<Player> players;
        List<Texture2D> introTextures;

        SpriteSheet staticSpriteSheet;
        SpriteSheet globalSpriteSheet;
        Dictionary<int, SpriteSheet> animatedSpriteSheets;
        /// <summary>
        /// Off-screen 1280 by 720 layer built each Draw and then drawn over the level; created in
        /// Initialize and disposed in UnloadContent.
        /// </summary>
        RenderTarget2D shroudLayer;

        SpriteBatch spriteBatch;        
        TidyManRandomRunSpawn randomRunAnims;
        /// <summary>
        /// Looping timer that updateIntro resets each time a page has shown for over three seconds.
        /// </summary>
        Timer introTimer;
        bool isIntroShown;
        /// <summary>
        /// Kept so RestartGame can build a new game with the same seats.
        /// </summary>
        int[] playerNumbers;
        public delegate void OnPlayerNotficationEvent(int number, float value);
        public OnPlayerNotficationEvent OnNotifyAverageBashTime;
        public Player.OnPlayerEvent OnPlayerError;
        /// <summary>
        /// Page shown from introTextures; updateIntro never moves it past 3, the last of the four
        /// loaded pages.
        /// </summary>
        int introIndex;
        Transition transition = new Transition();
        /// <summary>
        /// Draw sets this to White before any use, so the Black start value is never drawn.
        /// </summary>
        Color renderColor = Color.Black;
        #endregion
        #region Constructor
        // MAIN ACTIONS AND PASSING PARAMETERS USED
        public PoodamoniumGame(int[] playerNumbers, RoundData roundData)
            :base(playerNumbers, roundData)
        {
            this.playerNumbers = playerNumbers;
            

            // Prefix for the paths of this game's level and sprite sheet assets.
            contentRoot = "Poodamonium/";
            players = new List<Player>();
            randomRunAnims = new TidyManRandomRunSpawn();
            animatedSpriteSheets = new Dictionary<int, SpriteSheet>();
            introTimer = new Timer();           
            introTextures = new List<Texture2D>();
        }
        #endregion
        #region Initialization
        public override void Initialize()
        {
            // Lane y positions step by 132 from 130, giving 130, 262, 394 and 526.
            float[] textPositions = new float[4];
            float yRow = 130; // placement of first text

            // Place 4 lanes of proper distance apart from each other
            for (int index = 0; index < 4; index++)
            {
                textPositions[index] = yRow;
                yRow += 132;
            }

            // Add players to the game
            int playerSpot = 0;
            // Next candidate lane for a computer player; it only grows, so no two computer players
            // share a lane.
            int aiNum = 1;
            foreach (int playerNumber in playerNumbers)
            {
                bool isAi = false;
                int assignedNumber = playerNumber;
                // Player number 0 marks a computer player; it takes the next lane, from 1 to 4,
                // that no human player holds.
                if (playerNumber == 0)
                {
                    isAi = true;
                    // For example, seats {2, 0, 0}: the first computer player takes lane 1, aiNum
                    // becomes 2, which a human holds, so the second takes lane 3.
                    while (Array.IndexOf(playerNumbers, aiNum) >= 0)
                        aiNum++;
                    assignedNumber = aiNum;
                    aiNum++;
                }
              
                // A parameterless Random is seeded from the system clock, so instances made
                // moments apart can produce the same sequence; the pause below spaces them out.
                Random rand = new Random();
                // assignedNumber must be from 1 to 4, or the textPositions lookup goes out of
                // range.
                Player p = new Player(assignedNumber, new Vector2(1010, textPositions[assignedNumber - 1]),
                    rand, ScreenManager, isAi, this);

                players.Add(p);
                // playerSpot equals the count before this Add, so players[playerSpot] is p itself.
                players[playerSpot].OnPlayerWin += onGameWon;
                p.Initialize();             

                // delay between instantiation to avoid same random numbers being chosen
                System.Threading.Thread.Sleep(50);
                playerSpot++;
            }
            spriteBatch = new SpriteBatch(ScreenManager.GraphicsDevice);
            // Sized to the full 1280 by 720 screen since Draw draws it at the origin over the
            // whole level.
            shroudLayer = new RenderTarget2D(spriteBatch.GraphicsDevice, 1280, 720, false, SurfaceFormat.Color, DepthFormat.None);

            
            // The game starts on the intro pages; updateIntro later moves it to Ready.
            state = States.Intro;
            introTimer.Start();

            introTimer.IsLooping = true;          
    
            base.Initialize();
        }
        #endregion
        #region Load Content
        public override void LoadContent()
        {
            transition.LoadContent(GameContent.Dot);

            //instanciate instances of needed elements
            level = content.Load<Texture2D>(contentRoot + "Textures/level");
            level_dark = content.Load<Texture2D>(contentRoot + "Textures/level_dark");

            staticSpriteSheet = content.Load<SpriteSheet>(contentRoot + "Spritesheets/static");
            globalSpriteSheet = GameContent.GlobalSheet;
            // Dictionary.Add throws on a repeated key, so LoadContent must run only once per
            // instance.
            animatedSpriteSheets.Add(NORMAL_RUN, GameContent.NormalRunSheet);
            animatedSpriteSheets.Add(POO_RUN, GameContent.PooRunSheet);
            animatedSpriteSheets.Add(SCARED_RUN, GameContent.ScaredRunSheet);
            animatedSpriteSheets.Add(BIN, 
                content.Load<SpriteSheet>(contentRoot + "Spritesheets/sprite_bin"));
            animatedSpriteSheets.Add(FALL, content.Load<SpriteSheet>(contentRoot + 
                "Spritesheets/sprite_fall"));
            animatedSpriteSheets.Add(POO_PICK, content.Load<SpriteSheet>(contentRoot +
                 "Spritesheets/sprite_pp"));
            animatedSpriteSheets.Add(READY, content.Load<SpriteSheet>(contentRoot +
                 "Spritesheets/sprite_ready"));
            animatedSpriteSheets.Add(DOG_SIT, content.Load<SpriteSheet>(contentRoot +
                 "Spritesheets/sprite_dogsit"));

            // load content for lanes
            foreach (Player p in players)
            {
                // Players come from Initialize, which must have run first or no lane gets its
                // textures.
                p.LoadContent(content, staticSpriteSheet, animatedSpriteSheets, globalSpriteSheet,
                    contentRoot);
            }

            randomRunAnims.LoadContent(content);
            randomRunAnims.AddSprite(new Sprite(), -35);

            // load intro screens content
            for (int index = 0; index < 4; index++)
            {
                // Loads pages 0 to 3, matching the range introIndex can hold.
                introTextures.Add(content.Load<Texture2D>("Poodamonium/Textures/Intros/" + index));
            }

            base.LoadContent();
        }
        public override void UnloadContent()
        {
            // Releases this game's loaded assets, then the target and batch made in Initialize.
            content.Unload();
            shroudLayer.Dispose();
            spriteBatch.Dispose();
        }
        #endregion
        #region Update
        /// <summary>
        /// Only flags the win, so winners are gathered at one place in Update rather than inside
        /// the player's event.
        /// </summary>
        void onGameWon()
        {
            verifyWinners = true;
        }
        bool verifyWinners = false;
        bool winnersSet = false;

        protected override void RestartGame()
        {
            ScreenManager.RemoveBackgrounds();
            // Loads a fresh instance with the same seats and round data, so every field starts
            // over.
            LoadingScreen.Load(ScreenManager, true, null, new PoodamoniumGame(playerNumbers, roundData));
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {            
            if (IsActive)
            {
                // Runs every active frame so a fade started in any state keeps advancing.
                transition.Update();
                // update intro timer as needed, check to play transition out automatically
                if (state == States.Intro)
                {
                    introTimer.Update(gameTime);
                    updateIntro();
                }
                // updates animation and states
                if (state != States.GameOver)
                {
                    foreach (Player p in players)
                    {
                        p.UpdateSprite(gameTime);
                    }
                }
                if (state == States.Gameplay)
                {
                    foreach (Player p in players)
                    {
                        p.Update(gameTime);
                    }

                    randomRunAnims.Update(gameTime);
                }
            }
            // Runs even when inactive, and only once: winnersSet stops DeclareWinner being called
            // again.
            if (verifyWinners && !winnersSet)
            {
                List<int> winners = new List<int>();
                foreach (Player p in players)
                {
                    // Strictly above 95: a player on exactly 95 is not listed, and several players
                    // can be listed together.
                    if (p.Score > 95)
                        winners.Add(p.PlayerNumber);
                }
                DeclareWinner(winners);
                winnersSet = true;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        void updateIntro()
        {
            // When Settings reports the intro as already seen, it is skipped at once; isIntroShown
            // then keeps the page logic below from running.
            if(Settings.getIntroState(this)){
                transition.TransitionOut(0.01f);
                isIntroShown = true;
                state = States.Ready;
            }

            // Each page shows for just over three seconds: pages 0 to 2 advance with a sound, and
            // time on page 3 ends the intro, so a full intro lasts about twelve seconds.
            if (introTimer.Seconds > 3 && isIntroShown == false)
            {
                introTimer.Reset();
                if (introIndex < 3)
                {
                    SoundPlayer.PlaySound(SoundContent.SwitchSound);
                    introIndex++;
                }
                else
                {
                    transition.TransitionOut(0.01f);
                    isIntroShown = true;
                    // using this game's intro screen so the user won't see it every time they play
                    Settings.useIntro(this);
                    state = States.Ready;
                }
            }
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            renderColor = Color.White;

            // Try rendering shroud layer
            spriteBatch.GraphicsDevice.SetRenderTarget(0, shroudLayer);
            // The shroud target starts white each frame before anything is blended into it.
            spriteBatch.GraphicsDevice.Clear(renderColor);
            spriteBatch.Begin(SpriteBlendMode.None, 
                SpriteSortMode.Deferred, SaveStateMode.None);

            spriteBatch.GraphicsDevice.RenderState.AlphaTestEnable = false;
            spriteBatch.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Always;
            spriteBatch.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            // Colour channels keep the larger of incoming and existing values, while alpha,
            // blended separately, keeps the smaller.
            spriteBatch.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Max;
            spriteBatch.GraphicsDevice.RenderState.SourceBlend = Blend.DestinationColor;
            spriteBatch.GraphicsDevice.RenderState.DestinationBlend = Blend.SourceColor;
            spriteBatch.GraphicsDevice.RenderState.SeparateAlphaBlendEnabled = true;
            spriteBatch.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Min;
            spriteBatch.GraphicsDevice.RenderState.AlphaSourceBlend = Blend.One;
            spriteBatch.GraphicsDevice.RenderState.AlphaDestinationBlend = Blend.One;

            spriteBatch.Draw(level_dark, Vector2.Zero, Color.White);
            foreach (Player p in players)
            {
                // Torches are added to the shroud only during Gameplay.
                if (state.Equals(States.Gameplay))
                    p.DrawTorch(spriteBatch);
            }
            // Four beams at x 170, 470, 770 and 1070, each 200 by 140 and turned a quarter turn
            // anticlockwise about (75, 70).
            float rayPlacement = 170;
            for (int index = 0; index < 4; index++)
            {
                spriteBatch.Draw(staticSpriteSheet.Texture, 
                    new Rectangle((int)rayPlacement, 0, 200, 140),
                    staticSpriteSheet.SourceRectangle("beam"), renderColor, 
                    MathHelper.ToRadians(-90), new Vector2(75, 70),
                    SpriteEffects.None, 0);
                rayPlacement += 300;
            }
            spriteBatch.End();

            // Unsetting the target resolves it, so GetTexture below returns this frame's shroud.
            spriteBatch.GraphicsDevice.SetRenderTarget(0, null);
            spriteBatch.GraphicsDevice.Clear(renderColor);
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
            spriteBatch.GraphicsDevice.RenderState.AlphaTestEnable = true;
            spriteBatch.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Greater;
            spriteBatch.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            spriteBatch.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Add;
            spriteBatch.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            spriteBatch.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            spriteBatch.GraphicsDevice.RenderState.SeparateAlphaBlendEnabled = false;
            // Deferred sorting keeps call order, so the level, buttons and shadows all lie under
            // the shroud drawn last in this batch.
            spriteBatch.Draw(level, Vector2.Zero, Color.White);

            foreach(Player p in players)
            {
                p.DrawButtons(spriteBatch);
            }
            randomRunAnims.DrawAnimationShadows(spriteBatch);
            spriteBatch.Draw(shroudLayer.GetTexture(), Vector2.Zero, Color.White);
            spriteBatch.End();

            // Called with no batch open, as are DrawMeter and DrawPooBin below.
            foreach (Player p in players)
                p.DrawEffects(spriteBatch, gameTime);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
           
            foreach (Player p in players)
            {
                if(!state.Equals(States.GameOver))
                     p.DrawButtonArrows(spriteBatch);
            }
   
            foreach (Player p in players)
            {
            
                // Players stay hidden through the intro; dogs appear once the intro has ended or
                // been skipped.
                if(!state.Equals(States.Intro))
                   p.DrawPlayer(spriteBatch);
                if(isIntroShown)
                    p.DrawDog(spriteBatch);
            }
            spriteBatch.End();
       
            foreach (Player p in players)
            {
                if(!state.Equals(States.Intro))
                    p.DrawMeter(spriteBatch);
                if(!state.Equals(States.Intro))
                    p.DrawPooBin(spriteBatch, ScreenManager.Font, IsActive, state);
            }
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // random characters running in background
            randomRunAnims.DrawAnimations(spriteBatch);
            // The intro page covers everything but the transition, which is drawn last so a fade
            // lies over the whole frame.
            if (state == States.Intro)
            {
                spriteBatch.Draw(introTextures[introIndex], Vector2.Zero, Color.White);
            }
            transition.Draw(spriteBatch, Color.Black);
            spriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
