/*
 * Wastefall mini game screen. Initialize seats up to four players at fixed x columns with distinct
 * random spawn rows, gives computer players the seats that humans leave free, and wires the
 * players' phase, power-up and out events back here. LoadContent builds the shared bin animations
 * and intro images, so Initialize must run first. In the Pause state Update steps through an intro
 * slideshow and then moves to Countdown. During play a phase change freezes the players behind a
 * banner, negative power-ups are relayed to opponents, and the game ends when one player remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SelnoVia.Tools;
using DreamEngine;


using SpriteSheetRuntime;

namespace SelnoVia.MiniGames.Wastefall
{
    public class WasteFallGame : MiniGame
    {
        private const float PHASE_CHANGE_DISPLAY_TIME = 2f; //display the phase change for 2 seconds

        private const float INTRO_TIME = 12f;

        /// <summary>
        /// Filled in Initialize in playerNumbers order. LoadContent, Update and Draw walk this
        /// list, so it must be built before they run.
        /// </summary>
        private List<Player> players;
        private Random rand = new Random();

        private List<Texture2D> introTextures;

        private SpriteFont font;
        private Timer phaseDisplayTimer;
        private PhaseChangeDisplay phaseDisplay;

        private Transition transition = new Transition();
        private Timer introTimer;

        private Texture2D introScreen;

        /// <summary>
        /// Kept so the AI seating can skip taken seats and so RestartGame can rebuild the game with
        /// the same players.
        /// </summary>
        private int[] playerNumbers;

        /// <summary>
        /// Highest phase announced so far. onDisplayPhaseChange accepts only values above it and
        /// raises it by one each time.
        /// </summary>
        private int phaseCount = 1;

        /// <summary>
        /// Counts the players not yet out. onPlayerOut decrements it and declares the winners when
        /// it reaches one.
        /// </summary>
        private int remainingPlayers;

        private bool isDisplayingPhaseChange;

        public OnPhaseChangeEvent OnEnteredNextPhase;

        /// <summary>
        /// Sun and skyline textures handed to Background.Draw every frame.
        /// </summary>
        private List<Texture2D> ignored;

        /// <summary>
        /// Index of the intro image on screen, from 0 to 3, matching the four textures that
        /// LoadContent loads.
        /// </summary>
        private int introIndex;

        private bool isIntroOver;

        public WasteFallGame(int[] playerNumbers, RoundData roundData)
            : base(playerNumbers, roundData)
        {
            this.playerNumbers = playerNumbers;

            // The game's own phase event shares the handler that players use, so both routes pass
            // through the same phase filter.
            OnEnteredNextPhase += new OnPhaseChangeEvent(onDisplayPhaseChange);

            ignored = new List<Texture2D>();
            ignored.Add(GameContent.Sun);
            ignored.Add(GameContent.SkyLine);
        }

        public override void Initialize()
        {
            // Initialize needs the screen manager, because each Player is built with it.
            if (ScreenManager == null) throw new Exception();

            players = new List<Player>();

            introTimer = new Timer();
            introTimer.Start();
            introTimer.IsLooping = true;
            

            phaseDisplayTimer = new Timer();

            introTextures = new List<Texture2D>();

            //Create default values for spawn y positions of players
            List<int> randomSpawns = new List<int>(4);
            // Builds the spawn rows 2, 4, 6 and 8. Capacity is 4 here, so the loop runs four
            // times.
            int initialY = 2;
            
            for (int i = 0; i < randomSpawns.Capacity; i++)
            {
                randomSpawns.Add(initialY);
                initialY += 2;
            }

            //Create default values for spawn x positions of players
            int[] positions = new int[4];
            // Seat columns: seat 1 at 240, seat 2 at 520, seat 3 at 800 and seat 4 at 1080.
            int initialX = 240;
            for (int i = 0; i < 4; i++)
            {
                positions[i] = initialX;
                initialX += 280;
            }
            // Computer players (number 0) take the next seat that no human player holds.
            int aiPosition = 1;
            
            foreach (int pNumber in playerNumbers)
            {
                int randomY = 0;
                int randomYIndex = 0;

                // Used rows are zeroed below, so redrawing until the value is nonzero gives each
                // player a different row. This relies on there being at most four players.
                while (randomY == 0)
                {
                    randomYIndex = rand.Next(0, randomSpawns.Count);
                    randomY = randomSpawns[randomYIndex];
                }

                bool isAI = false;
                int position = pNumber;

                // Example: playerNumbers {2, 0, 0, 3} seats the first AI at seat 1. The second AI
                // skips the taken seats 2 and 3 and lands at seat 4.
                if (pNumber == 0)
                {
                    isAI = true;
                    while (Array.IndexOf(playerNumbers, aiPosition) >= 0)
                        aiPosition++;
                    position = aiPosition;
                    aiPosition++;
                }
                // position is 1-based, so seat 1 takes positions[0].
                Player p = new Player(positions[position - 1], position, rand, randomY, ScreenManager, isAI);
                p.OnPhaseChange += new OnPhaseChangeEvent(onDisplayPhaseChange);

                players.Add(p);

                p.Initialize();

                initialX += 280;

                // Marks the chosen row as used for the remaining picks.
                randomSpawns[randomYIndex] = 0;
            }

            remainingPlayers = players.Count;
            foreach (Player p in players)
            {
                p.OnPowerUpBegin += new Player.OnPowerUpEvent(onNegativePowerUp);
                p.OnPlayerOut += new Player.OnPlayerStateEvent(onPlayerOut);
            }

            base.Initialize();
        }


       

        /// <summary>
        /// Only phases 2 to 5 that are above the current count are shown. phaseCount rises by one
        /// per accepted call, so when several players report phase 2, only the first report shows
        /// the banner. phaseDisplay is created in LoadContent, so this handler needs LoadContent to
        /// have run.
        /// </summary>
        private void onDisplayPhaseChange(int whichPhase, float speed)
        {
            if (whichPhase > phaseCount && whichPhase > 1 && whichPhase < 6)
            {
                phaseDisplayTimer.Start();
                isDisplayingPhaseChange = true;
                // Sounds stay paused until Update hides the banner after the display time.
                SoundPlayer.PauseSounds();

              
                    phaseDisplay.IndicateNextPhase();
                    MusicPlayer.SpeedUp(7.5f);
               
                phaseCount++;
                
            }
        }

        public override void LoadContent()
        {
            font = ScreenManager.Font;

            //load static effects of the arena
            SpriteSheet statics = content.Load<SpriteSheet>("Wastefall/Spritesheets/static");

            //load funnel spritesheet
            SpriteSheet funnelSheet = content.Load<SpriteSheet>("Wastefall/Spritesheets/funnel");


            //load rubbish bin spritesheets
            SpriteSheet yellowLeft = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_yellow_left");
            SpriteSheet yellowRight = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_yellow_right");
            SpriteSheet redLeft = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_red_left");
            SpriteSheet redRight = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_red_right");
            SpriteSheet greenLeft = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_green_left");
            SpriteSheet greenRight = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_green_right");
            SpriteSheet blueLeft = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_blue_left");
            SpriteSheet blueRight = content.Load<SpriteSheet>("Wastefall/Spritesheets/bin_blue_right");

            //load shutter spritesheet
            SpriteSheet shutter = content.Load<SpriteSheet>("Wastefall/Spritesheets/shutter");

            SpriteSheet gameSheet = GameContent.GlobalSheet;

            //animations for rubbish bins
            
            int binLength = 160;
            int binHeight = 30;

            // Indexed by side, then color: [0] holds the left bins and [1] the right bins, each in
            // yellow, red, green, blue order.
            List<List<Animation>> binAnimations = new List<List<Animation>>();
            List<Animation> binsLeft = new List<Animation>();
            binsLeft.Add(new Animation(yellowLeft, binHeight, binLength,
                    "yellow_l1", false));
            binsLeft.Add(new Animation(redLeft, binHeight, binLength,
                    "red_l1", false));
            binsLeft.Add(new Animation(greenLeft, binHeight, binLength,
                    "green_l1", false));
            binsLeft.Add(new Animation(blueLeft, binHeight, binLength,
                    "blue_l1", false));

            List<Animation> binsRight = new List<Animation>();
            binsRight.Add(new Animation(yellowRight, binHeight, binLength,
                "yellow_r1", false));
            binsRight.Add(new Animation(redRight, binHeight, binLength,
                "red_r1", false));
            binsRight.Add(new Animation(greenRight, binHeight, binLength,
                "green_r1", false));
            binsRight.Add(new Animation(blueRight, binHeight, binLength,
                "blue_r1", false));

            binAnimations.Add(binsLeft);
            binAnimations.Add(binsRight);
            

            introScreen = content.Load<Texture2D>("Wastefall/Textures/intro");

            transition.LoadContent(GameContent.Dot);

            foreach (Player player in players)
            {
                player.LoadContent(content, statics, funnelSheet, binAnimations, gameSheet, shutter);
            }

            phaseDisplay = new PhaseChangeDisplay(statics, content.Load<SoundEffect>("Wastefall/Sounds/speedup"),rand);


            for (int i = 0; i < 4; i++)
            {
                // Loads the images named 0 to 3 from the Intros folder, one for each introIndex
                // value.
                introTextures.Add(content.Load<Texture2D>("Wastefall/Textures/Intros/" + i));
            }

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Called through each player's OnPlayerOut. When exactly one player is left, every player
        /// not yet out gets the win effect and OnWin, the music speed resets, and those player
        /// numbers go to DeclareWinner. With four players, the third loss brings the count to 1.
        /// </summary>
        private void onPlayerOut(Player player)
        {
            remainingPlayers--;
            
            playerStateEffects.OnPlayerLost(player.Position);
            if (remainingPlayers == 1)
            {
                List<int> lastPlayers = new List<int>();
                foreach (Player p in players)
                {
                    if (!p.IsOut)
                    {
                        playerStateEffects.OnPlayerWon(p.Position);
                        lastPlayers.Add(p.PlayerNumber);
                        p.OnWin.Invoke();
                    }
                }
                MusicPlayer.ResetSpeed();
                DeclareWinner(lastPlayers);  
            }
        }

        private void onNegativePowerUp(PowerUp powerUp, Player player)
        {
            // BinLock and Shutter both hit every player except the one who collected them, and
            // each of those players receives the power-up with itself as the target. Other
            // power-up types are not relayed.
            if (powerUp is BinLock)
            {   
                foreach (Player p in players)
                {
                    if (p != player)
                    {
                         p.OnNegativePowerUpBegin.Invoke(powerUp, p);
                    }
                }
            }

            if (powerUp is Shutter)
            {
                foreach (Player p in players)
                {
                    if (p != player)
                    {
                        p.OnNegativePowerUpBegin.Invoke(powerUp, p);
                    }
                }
            }
            
        }


        protected override void RestartGame()
        {
            // Starts a fresh game with the same player numbers and round data through the loading
            // screen.
            LoadingScreen.Load(ScreenManager, true, null, new WasteFallGame(playerNumbers, roundData));
        }


        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Nothing here advances while the screen is inactive; only the base update runs.
            if (IsActive)
            {
                transition.Update();

                if (state == States.Pause)
                {

                    introTimer.Update(gameTime);

                    // When Settings.getIntroState returns true, the slideshow is treated as over.
                    if (Settings.getIntroState(this))
                    {
                        isIntroOver = true;

                    }

                    // Every 3 seconds on the intro timer, the slideshow advances one image with a
                    // switch sound. After the fourth image the intro is recorded with
                    // Settings.useIntro and ends, so images 0 to 3 take about 12 seconds in all.
                    if (introTimer.Seconds >= 3 && !isIntroOver)
                    {
                        introTimer.Reset();

                        if (introIndex < 3)
                        {
                            SoundPlayer.PlaySound(SoundContent.SwitchSound);
                            introIndex++;
                        }else{
                            Settings.useIntro(this);
                            isIntroOver = true;

                        }

                    }
                    // Only the first round, or a game without round data, leaves the intro through
                    // checkExitIntro. Later rounds go straight to Countdown.
                    if (roundData != null)
                    {
                        if (roundData.RoundCount == 0)
                        {
                            checkExitIntro();
                        }
                        else
                        {
                            
                            isIntroOver = true;
                            state = States.Countdown;
                            
                        }
                    }
                    else
                    {
                        checkExitIntro();
                    }
                   
                }
                    // While the phase banner shows, the background and players are frozen.
                    // Otherwise players run gameplay only in Play, while their effects update in
                    // every state.
                    if (!isDisplayingPhaseChange)
                    {
                        GameContent.Background.Update(gameTime);
                        foreach (Player player in players)
                        {
                            if (state.Equals(States.Play))
                            {
                                player.Update(gameTime);
                            }
                            player.UpdateEffects(gameTime);
                        }
                    }
                
                phaseDisplayTimer.Update(gameTime);
                // Strictly more than PHASE_CHANGE_DISPLAY_TIME seconds must pass before the banner
                // hides and the paused sounds resume.
                if (phaseDisplayTimer.Seconds > PHASE_CHANGE_DISPLAY_TIME && isDisplayingPhaseChange)
                {
                    phaseDisplay.Hide();
                    phaseDisplayTimer.Reset();
                    isDisplayingPhaseChange = false;
                    SoundPlayer.ResumeSounds();
                }
                phaseDisplay.Update(gameTime);
                
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Once the intro is over, starts a fade out of the transition overlay and enters
        /// Countdown. Update calls this every Pause frame, so it simply waits until isIntroOver is
        /// set.
        /// </summary>
        private void checkExitIntro()
        {
            if (isIntroOver)
            {
                transition.TransitionOut(0.01f);
                state = States.Countdown;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sp = ScreenManager.SpriteBatch;


            sp.Begin(SpriteBlendMode.AlphaBlend);
            GameContent.Background.Draw(sp, ignored);
            // In Pause the intro image is drawn over the background. Players are drawn only in the
            // other states.
            if (state == States.Pause)
            {
                sp.Draw(introTextures[introIndex], Vector2.Zero, Color.White);
            }
            
            sp.End(); //End the spritebatch so that it draws the local effects on top of the particles

            if (state != States.Pause)
            {
                foreach (Player player in players)
                {
                    player.Draw(sp, gameTime);
                }

                phaseDisplay.Draw(sp);
            }

            // The black transition overlay gets its own batch after everything else, so it covers
            // the players and the banner.
            if (transition.Alpha > 0)
            {
                sp.Begin(SpriteBlendMode.AlphaBlend);
                transition.Draw(sp, Color.Black);
                sp.End();
            }

            base.Draw(gameTime);
        }
    }
}
