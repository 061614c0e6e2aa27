/*
 * Runs a memory mini-game in two phases. The intro plays cartoon panels every four seconds unless
 * settings report them already seen. It then shows three camera-flash scenes of a building, litter
 * and a car with its plate, eight seconds apart, before starting the clock and moving to
 * Countdown. In Play, every Player updates against a 45-second clock. The round ends on timeout,
 * when all players report finishing through AddPlayerFinished, or when a player's win event is
 * verified on the next Update. The constructor generates the answers, Initialize builds the
 * players, and LoadContent passes them loaded sheets and fonts.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;  
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using SpriteSheetRuntime;
using DreamEngine;

using SelnoVia.Tools;



namespace SelnoVia.MiniGames.Carnundrum
{
    public class CarnundrumGame : MiniGame
    {

        const float INTRO_COMIC_TIME = 16;
        /// <summary>
        /// Seconds each photo scene stays up before the next flash, or, after the third scene,
        /// before the move to Countdown.
        /// </summary>
        const float INTRO_PHASE_TIME = 8;
        /// <summary>
        /// Play lasts this many seconds; the clock text counts down from it, and endGame runs once
        /// the clock reaches it.
        /// </summary>
        const float GAME_DURATION = 45;
        /// <summary>
        /// Rest height of the bouncing arrow; the bounce offset is added to it on each update.
        /// </summary>
        const float ARROW_Y = 250;
        
        /// <summary>
        /// Reset at each panel or scene change, so its Seconds is the time spent in the current
        /// panel or scene.
        /// </summary>
        Timer introTimer;
        /// <summary>
        /// Started only when the intro ends; its elapsed seconds are subtracted from GAME_DURATION.
        /// </summary>
        Timer clock;
        
      
        List<Vector2> playerPositions;
        List<Player> players;
        SpriteFont font;
        Random rand;
        SpriteSheet spriteSheet;
        SpriteSheet globalSpriteSheet;
        SpriteSheet wfSheet;
        SpriteFont clockFont;
        SpriteFont gameFont;
        SpriteFont plateFont;
        /// <summary>
        /// Fixed point the final-seconds jitter is measured from, so the clock shakes in place
        /// instead of wandering.
        /// </summary>
        Vector2 originalClockPosition;
        Vector2 clockPosition = new Vector2(560,260);
        Color clockTextColor = Color.Yellow;
        Vector2 arrowPosition = new Vector2(550, ARROW_Y);
        Texture2D dot;
        SoundEffect cameraSound;
        SoundEffect carSound;
        SoundEffect clockSound;
        Transition transition;
        Bounce arrowBounce;


        ClockEffects clockEffects;

        //updated variables
        bool isOver;
        /// <summary>
        /// Set by onGameWon and consumed on the next Update, so the winner check runs inside Update
        /// rather than inside the player's event.
        /// </summary>
        bool isWaiting;
        /// <summary>
        /// Keeps later win events from scheduling another check.
        /// </summary>
        bool isWon;
        /// <summary>
        /// Becomes true when the flash reaches full brightness; the plate scene is drawn only after
        /// that, so it appears from under the flash.
        /// </summary>
        bool wasFlashed;
        /// <summary>
        /// Becomes true after the last cartoon panel, or at once when settings report the intro
        /// seen; the photo scenes wait for it.
        /// </summary>
        bool isIntroTextOver;
        bool isAlarmSoundPlayed;

        /// <summary>
        /// Opacity of the white full-screen overlay. Both flash fields start at 0, so nothing shows
        /// before the first flash. After flashCamera it climbs 0.1 per update to at least 1, then
        /// falls 0.01 per update until it drops below 0 and stops changing.
        /// </summary>
        float flashAlpha;
        float flashIncrease;
        /// <summary>
        /// Number of flashes so far: 1 shows the building with an arrow, 2 adds the litter and the
        /// car, and 3 shows the plate scene.
        /// </summary>
        int introIndex;
        /// <summary>
        /// Selects which of the four cartoon textures covers the intro, from 0 to 3.
        /// </summary>
        int introCartoonIndex;
        string clockText = "";
        
        List<SpriteSheet> carSprites = new List<SpriteSheet>();
        List<Texture2D> introCartoonTextures = new List<Texture2D>();
        List<Texture2D> introTextures;
        List<Texture2D> backgroundTextures = new List<Texture2D>();
        /// <summary>
        /// Angles are chosen once in Initialize so the four litter pieces keep the same tilt every
        /// frame.
        /// </summary>
        List<float> litterRotations;
        /// <summary>
        /// Offsets for each index from Answers.Building, drawn at 640 minus X; building 0 lands at
        /// (425, -115). There are five entries, so the index must stay between 0 and 4.
        /// </summary>
        float[] buildingX = { 215, 420, 655, 890, 1110 };
        float[] buildingY = { -115, -100, -120, -80, -110 };
        

        Texture2D introBG;
        Texture2D introFG;
        Bounce bounce;
        /// <summary>
        /// Vertical offset from bounce, added to each intro arrow.
        /// </summary>
        float bounceY;

        #region variables added for supporting multiple boards

        /// <summary>
        /// Shared by every Player built in Initialize.
        /// </summary>
        ScoreChart scoreChart;
        /// <summary>
        /// Kept for RestartGame; an entry of 0 marks a CPU player.
        /// </summary>
        int[] playerNumbers;

        //to finish the game we need the number of player finished equal to number of players
        int playerFinishedCount;

        /// <summary>
        /// this is needed as a getter so clockeffects can check to see if the clock is changed
        /// </summary>
        public Timer Clock
        {
            get { return clock; }
        }
        #endregion
        public CarnundrumGame(int[] playerNumbers, RoundData roundData)
            : base(playerNumbers, roundData)
        {
            
            this.playerNumbers = playerNumbers;

            // Vector2 is a struct, so this stores a separate copy that the jitter never moves.
            originalClockPosition = clockPosition;
            rand = new Random();

            players = new List<Player>();
            playerPositions = new List<Vector2>();

           
            introTimer = new Timer();
            introTimer.IsLooping = true;
            clock = new Timer();
            transition = new Transition();
            clockEffects = new ClockEffects(this);

            introTextures = new List<Texture2D>();
            litterRotations = new List<float>();
            // Answers are generated once per instance; RestartGame builds a new instance, so a
            // restart generates them again.
            Answers.Generate(rand);

        }

        

        public override void Initialize()
        {
          
            // Board corners; a player numbered n uses entry n - 1.
            playerPositions.Add(new Vector2(180, 80));
            playerPositions.Add(new Vector2(730, 80));
            playerPositions.Add(new Vector2(180, 400));
            playerPositions.Add(new Vector2(730, 400));

            //create score chart
            scoreChart = new ScoreChart(players);
           
          // One rotation for each litter piece drawn in the intro.
          for (int i = 0; i < 4; i++)
            {
                litterRotations.Add(CalculationHelper.RandomBetween(0, 5, rand));
            }


            // Drives bounceY for the intro arrows.
            bounce = new Bounce(0.08f, 10, 55);
           
            // Equals players.Count - 1 after each add, so players[count] is the player just
            // created.
            int count = 0;
            // Next candidate board for a CPU player, starting at 1.
            int cpuPlayer = 1;

            foreach (var player in playerNumbers)
            {
                bool isAi = false;
                int actual_player = player;
                // A CPU takes the next board no human sits at, so actual_player stays between 1
                // and 4 to index playerPositions.
                if (player == 0)
                {
                    isAi = true;
                    // Example: with player numbers {2, 0, 0, 4}, the first CPU finds board 1 free
                    // and takes it; the second finds 2 taken and takes 3.
                    while (Array.IndexOf(playerNumbers, cpuPlayer) >= 0)
                        cpuPlayer += 1;
                    actual_player = cpuPlayer;
                    cpuPlayer += 1;
                }
                Player p = new Player(actual_player, playerPositions[actual_player - 1], this, ScreenManager, rand, scoreChart, isAi);
              
                players.Add(p);
                // Initialize runs right after construction, before the win handler is attached.
                p.Initialize();

                //add events triggered by player
                players[count].OnPlayerWin += onGameWon;

               

                count += 1;
            
             
            }
           
            // Starts timing the first cartoon panel.
            introTimer.Start();

            clockEffects.Initialize();

            //set up text
            clockText = GAME_DURATION.ToString();

            base.Initialize();
        }

        public override void LoadContent()
        {
           
            
            font = GameContent.MenuFont;
            
            // Loaded through content, which UnloadContent empties; the fonts taken from
            // GameContent are not loaded here.
            clockFont =  content.Load<SpriteFont>("Fonts/clock");
            gameFont= GameContent.GameFont;
            plateFont = content.Load<SpriteFont>("Fonts/Plate");
            cameraSound = content.Load<SoundEffect>("Carnundrum/Sounds/camera");
            carSound = content.Load<SoundEffect>("Carnundrum/Sounds/car");
            clockSound = content.Load<SoundEffect>("Carnundrum/Sounds/alarmclock");

            //load all the car parts
            for (int i = 0; i < Answers.MAX_PARTS_PER_AREA; i++)
            {
                // One sheet per part variant; DrawCar chooses among them using indexes from
                // Answers.GetCarPartList.
                carSprites.Add(content.Load<SpriteSheet>("Carnundrum/Spritesheets/car_" + i));
               
            }
            globalSpriteSheet = GameContent.GlobalSheet;
            spriteSheet = content.Load<SpriteSheet>("Carnundrum/Spritesheets/static");
            wfSheet = GameContent.LitterSheet;

            //load the building textures for the intro
            for (int i = 0; i < 4; i++)
            {
                introTextures.Add(content.Load<Texture2D>("Carnundrum/Textures/Intro/intro" + i));
            }

            List<Texture2D> buildingThumbnails = new List<Texture2D>();
            for (int i = 0; i < Answers.MAX_BUILDINGS; i++)
            {
                

                 // The thumbnails are not drawn here; they are handed to every player.
                 buildingThumbnails.Add(content.Load<Texture2D>("Carnundrum/Textures/Building_thumbnails/"+i));
                
            }


            dot = GameContent.Dot;

            introBG = content.Load<Texture2D>("Carnundrum/Textures/Intro/introbg");
            introFG = content.Load<Texture2D>("Carnundrum/Textures/Intro/introfg");

            //number of players actually will always be 4 SO INCLUDE ALL
            foreach (var player in players)
            {
                // Every player receives the same sheets, fonts and lists.
                player.LoadContent(content, spriteSheet, wfSheet, ScreenManager.Font, plateFont, backgroundTextures,buildingThumbnails, carSprites);

            }

            // The arrow's bounce range is its own sprite height.
            arrowBounce = new Bounce(0.02f, 5, GameContent.GlobalSheet.SourceRectangle("bigarrow").Height);
            transition.LoadContent(dot);
            clockEffects.LoadContent(content);

            for (int i = 0; i < 4; i++)
            {
                // Four cartoon panels, matching introCartoonIndex 0 to 3.
                introCartoonTextures.Add(content.Load<Texture2D>("Carnundrum/Textures/Intros/" + i));
            }

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        // called when a player has won event is triggered!
        void onGameWon()
        {
            // Only the first win event is recorded; the check itself runs on the next Update.
            if (!isWon)
            {
                isWon = true;
                isWaiting = true;
            }
        }

        /// <summary>
        /// Verify if winner(s) is valid or not
        /// </summary>
        void verifyWinner()
        {
            // A human needs a score over 95 for the round to have winners. CPU players over 95 are
            // listed too, but only when at least one human also qualifies. Example: a human on 96
            // and a CPU on 97 both win, while a human on 80 and a CPU on 97 give null, the same
            // value endGame passes for no winners.
            List<int> winners = new List<int>();  // list of player winner
            bool isAllowWinning = false; //boolean value check

            foreach (var player in players)
            {
                
                if (player.Score > 95)//if player reaches score higher then required score
                {
                    if (player.IsAi == false)//if player is not ai then that player is allowed to win and player allowed to win
                    {
                        isAllowWinning = true;

                    }
                    

                    winners.Add(player.PlayerNumber);

                    
                  
                   
                }
              
            }

            if (!isAllowWinning)
            {
                winners = null;
            }

            
            // Sounds are cleared before the winner is declared.
            SoundPlayer.ClearSounds();
            DeclareWinner(winners);

        }


        protected override void RestartGame()
        {
            ScreenManager.RemoveBackgrounds();
            // Rebuilds the game with the same player numbers and round data behind a loading
            // screen, so every field starts fresh.
            LoadingScreen.Load(ScreenManager, true, null, new CarnundrumGame(playerNumbers, roundData));

        }

        void flashCamera()
        {
            // Restarts the flash from transparent and marks it as not yet peaked, so the plate
            // scene waits for the new peak.
            flashAlpha = 0;
            flashIncrease = 0.1f;
            wasFlashed = false;
            SoundPlayer.PlaySound(cameraSound);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // Nothing here advances while the screen is inactive, though base.Update still runs.
            if (IsActive)
            {
                 
                // The bounces and clock effects update in every state.
                bounceY = bounce.Update(gameTime, Vector2.Zero);
                clockEffects.Update(gameTime);
                transition.Update();
                arrowPosition.Y = arrowBounce.Update(gameTime, arrowPosition) + ARROW_Y;

                //if state is at intro - play the intro 
                if (state.Equals(States.Intro))
                {
                    introTimer.Update(gameTime);
                    // Skips the cartoon panels when settings report this game's intro as already
                    // seen.
                    if(Settings.getIntroState(this) == true)
                    {
                        isIntroTextOver = true;
                    }

                    // Advances one cartoon panel every four seconds; after the fourth panel, the
                    // intro is recorded in settings.
                    if (introTimer.Seconds>4 && !isIntroTextOver)
                    {
                        introTimer.Reset();
                        if (introCartoonIndex < 3)
                        {
                            SoundPlayer.PlaySound(SoundContent.SwitchSound);
                            introCartoonIndex++;
                        }
                        else
                        {
                            Settings.useIntro(this);
                            isIntroTextOver = true;

                        }
                    }

 
                    if (isIntroTextOver)
                    {
                        // An introIndex of 0 lets the first flash fire as soon as the panels end;
                        // later flashes wait INTRO_PHASE_TIME, and the third flash also plays the
                        // car sound.
                        if(introTimer.Seconds>INTRO_PHASE_TIME ||introIndex==0)
                        {

                            
                            if (introIndex < 3)
                            {
                                flashCamera();
                                introTimer.Reset();
                                if(introIndex == 2)
                                {
                                    SoundPlayer.PlaySound(carSound);
 
                                }

                                introIndex += 1;
                            }
                            else
                            {
                                // After the third scene has shown for INTRO_PHASE_TIME, this fades
                                // out, starts the play clock and leaves the intro.
                                transition.TransitionOut(0.01f);
                                clock.Start();
                                state = States.Countdown;
                                MusicPlayer.PlayGameSong(this);
                              
                            }

                        }

                        //if flash is not 0 - update flash effect.
                        if (flashAlpha >= 0)
                        {
                            // Once the overlay peaks at 1, flashIncrease turns negative and the
                            // flash starts fading.
                            if(flashAlpha>=1)
                            {
                                wasFlashed = true;
                                flashIncrease = -0.01f;
                                
                            }

                           
                            flashAlpha += flashIncrease;

                        }
                    }
                }


                else
                {
                    // Outside the intro, this game advances the shared background itself, because
                    // BackgroundManager stops updating it while a MiniGame is on the screen stack.
                    GameContent.Background.Update(gameTime);
                }


                //play the game
                if (state.Equals(States.Play))
                {

                    // Computed before clock.Update, so it reflects the previous update's time.
                    // Example: a clock at 41.2 gives 3.8, which plays the alarm once, turns the
                    // clock red and shows "03".
                    float secondsLeft = GAME_DURATION - clock.Seconds;
                  
                    if(secondsLeft<=5)
                    {
                        //play the sound and change the colour of the clock + make it jitter
                        if (!isAlarmSoundPlayed)
                        {
                            SoundPlayer.PlaySound(clockSound);
                            isAlarmSoundPlayed = true;
                        }


                        clockPosition = DreamEngine.CalculationHelper.Jitter(originalClockPosition,rand,10);
                        clockTextColor = Color.Red;
                    }
                    if (secondsLeft <= 5 && secondsLeft>0 && state.Equals(States.Play))
                    {
                        // Clock effects run only during the last five seconds of Play.
                        clockEffects.IsActive(true);

                    }

                    foreach (var player in players)
                    {
                        player.Update(gameTime);
                    }
                    clock.Update(gameTime);
                    // The cast truncates toward zero, so 3.8 becomes 3 before padding.
                    clockText = ((int)secondsLeft).ToString(); //getting clock

                    if(clockText.Length==1)
                    {
                       clockText = "0"+clockText; //limiting digits
                    }


                    //if reach 45 seconds end game
                    if (clock.Seconds >= GAME_DURATION && isOver == false)
                    {
                        // isOver keeps the timeout from ending the game twice.
                        endGame();
                    }

                     
                }

                else
                {
                    // Clock effects are switched off in every state other than Play.
                    clockEffects.IsActive(false);
                }

                if (isWaiting) //when winning condition ready to exam
                {
                    isWaiting = false;
                    verifyWinner();

                }



            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        // this method event is triggered when any player taheir that last question
        public void AddPlayerFinished()
        {
             // Ends the round once the number of finish reports equals the number of players, for
             // example on the fourth report with four players.
             playerFinishedCount++;
            if (playerFinishedCount == players.Count)
             {
                 endGame();
            }
        }


        void endGame()//called when 45 seconds given is over
        {
            // Picks the highest score; ties share the win, and unlike verifyWinner, CPU players
            // count. Example: scores of 30, 50, 50 and 0 make both players on 50 winners. If every
            // score is 0 or below, winningList becomes null.
            float tempWinnerScore = 0;
            List<int> winningList = new List<int>();


            foreach (Player player in players)  
            {
                if (player.Score > tempWinnerScore)
                {
                    tempWinnerScore = player.Score;
                }
            }

            //if there is a winner get the player number
            if (tempWinnerScore > 0)
            {
                foreach (Player player in players)
                {
                    if (player.Score == tempWinnerScore)
                    {
                        winningList.Add(player.PlayerNumber);
                    }
                }
            }
            //no winners
            else
            {
                winningList = null;

            }



            DeclareWinner(winningList);
            isOver = true;  //declare winner
        }


        void DrawCar(SpriteBatch spriteBatch, Vector2 where, float alpha)
        {
            //true car pieces
            List<int> carIndexes = Answers.GetCarPartList();
            // Draws the body, then one layer per car area: for area i, carIndexes[i] picks the
            // sheet and i picks the frame, all with the given alpha.
            spriteBatch.Draw(spriteSheet.Texture, where, spriteSheet.SourceRectangle("car"),
                new Color(Color.White, alpha));

            for (int i = 0; i < carIndexes.Count; i++)
            {
                spriteBatch.Draw(carSprites[carIndexes[i]].Texture, where, carSprites[carIndexes[i]].SourceRectangle(i),
                    new Color(Color.White, alpha));
            }


        }

        void drawRedArrow(SpriteBatch spriteBatch, Rectangle destination)
        {
            // Stretches the red arrow into the destination rectangle.
            spriteBatch.Draw(GameContent.GlobalSheet.Texture, destination,
                        GameContent.GlobalSheet.SourceRectangle("bigarrow"), Color.White);
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
           
            //draw the background
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The background is drawn first in every state, under the intro or the boards.
            GameContent.Background.Draw(spriteBatch, null);
            spriteBatch.End();
            //-------------------------------

            //if state is at the beginning - play the intro cartoon
            if(state.Equals(States.Intro))
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                // The intro layers go back to front: backdrop, building, foreground, scene items,
                // cartoon, then the flash.
                spriteBatch.Draw(introBG, Vector2.Zero, Color.White);
                
                if (introIndex > 0) //if on second or third part - draw the game image
                {
                    //draw car pieces scattered around a building.
                    int building = Answers.Building;

                    // The building stays drawn from the first flash onward.
                    spriteBatch.Draw(GameContent.BuildingTextures[building],
                        new Vector2(640 - buildingX[building], buildingY[building]), Color.White);                   

                    if (introIndex == 1)
                    {

                        // A 50-wide arrow centred at x 640 points at the building.
                        drawRedArrow(spriteBatch, new Rectangle(640 - 25, 100 + (int)bounceY, 50, 100));
                        
                    }
                }

                //draw foreground image here
                spriteBatch.Draw(introFG, Vector2.Zero, Color.White);

                // Shown only after the third flash has peaked.
                if (introIndex == 3 && wasFlashed)
                {
                    
                    // Three copies 25 pixels apart at alpha 0.4, 0.7 and 1.0, so the last, fully
                    // opaque car sits on top.
                    float tempTransparency = 0.4f;
                    float tempX = 800;
                    
                    
                    //draw three slightly transparent cars for effect
                    for (int i = 0; i < 3; i++)
                    {
                        DrawCar(spriteBatch, new Vector2(tempX, 380), tempTransparency);
                        tempX += 25;
                        tempTransparency += 0.3f;
                    }
                    

                    //draw the 'white' plate
                   

                    spriteBatch.Draw(spriteSheet.Texture, new Vector2(480, 480), spriteSheet.SourceRectangle("numberplate"), Color.White);


                    //draw the red arrows
                    drawRedArrow(spriteBatch,new Rectangle(595, (int)bounceY + 360, 50, 100));
                    

                    spriteBatch.DrawString(plateFont, "TIPPER" + Answers.NumberPlateDigits, new Vector2(545, 486), Color.Black);
                    drawRedArrow(spriteBatch, new Rectangle(960, (int)bounceY + 280, 50, 100));

                }

                //if at stage two - its the litter picture
                if (introIndex ==2)
                {
                    
             
                    // Four litter spots along y 630, at x 200, 260, 320 and 380; each piece
                    // rotates about origin (10, 30).
                    List<Vector2> where = new List<Vector2>();
                    float h = 630;
                    float w = 200;

                    for(int i = 0; i<4; i++)
                    {
                        where.Add(new Vector2(w, h));
                        w += 60;
                    }

                   
                    

                    spriteBatch.Draw(wfSheet.Texture, where[0],
                        wfSheet.SourceRectangle("glassp" + Answers.Glass), Color.White,
                        litterRotations[0], new Vector2(10, 30), 1, SpriteEffects.None, 0);

                    spriteBatch.Draw(wfSheet.Texture, where[1],
                        wfSheet.SourceRectangle("metalp" + Answers.Metal), Color.White,
                        litterRotations[1], new Vector2(10, 30), 1, SpriteEffects.None, 0);

                    spriteBatch.Draw(wfSheet.Texture, where[2],
                        wfSheet.SourceRectangle("paperp" + Answers.Paper), Color.White,
                        litterRotations[2], new Vector2(10, 30), 1, SpriteEffects.None, 0);

                    spriteBatch.Draw(wfSheet.Texture, where[3],
                        wfSheet.SourceRectangle("plasticp" + Answers.Plastic), Color.White,
                        litterRotations[3], new Vector2(10,30), 1, SpriteEffects.None, 0);
                    

                    if (introIndex > 1)
                    {
                        // The car appears with the litter, and each litter spot gets an arrow 145
                        // pixels above it; the first is at (175, 485) plus the bounce.
                        DrawCar(spriteBatch, new Vector2(500, 380), 1);

                        foreach (Vector2 loc in where)
                        {
                            drawRedArrow(spriteBatch, new Rectangle((int)loc.X - 25, (int)bounceY + (int)(loc.Y - 145), 50, 100));
                        }
                        
                    }


                }


                //draw the cartoon over the top
                if(!isIntroTextOver)
                { 
                    // Covers the scene while panels are still playing; the white flash overlay is
                    // drawn after it, at flashAlpha over the full 1280 by 720 area.
                    spriteBatch.Draw(introCartoonTextures[introCartoonIndex], Vector2.Zero, Color.White); 
                }
                //draw the flash camera effect over the top
                
                spriteBatch.Draw(dot, Vector2.Zero, new Rectangle(0, 0, 1280, 720), new Color(Color.White, flashAlpha));

               spriteBatch.End();
            }

            //once intro has finished 
            else
            {
                //draw players background
                foreach (Player player in players)
                {
                    // Called outside this method's Begin and End pairs.
                    player.Draw(spriteBatch, gameTime, ScreenManager.Font, IsActive);
                }

                clockEffects.Draw(spriteBatch, gameTime);

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                //draw the clock
                spriteBatch.Draw(spriteSheet.Texture, clockPosition, spriteSheet.SourceRectangle("clock"), Color.White);
                // The clock text sits on the clock sprite and turns red and jitters in the last
                // five seconds.
                spriteBatch.DrawString(clockFont, clockText, new Vector2(608, 328), clockTextColor);
            spriteBatch.End();
            }

            // The fade overlay is drawn last, so it covers everything while it has any alpha.
            if (transition.Alpha > 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                transition.Draw(spriteBatch, Color.Black);
                spriteBatch.End();
            }

          

            base.Draw(gameTime);
        }
    }
}
