using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;
using SpriteSheetRuntime;

namespace SelnoVia.MiniGames.Wastefall {

    /// <summary>
    /// Litterstream class handles all the litter pieces falling through a single stream
    /// This includes spawning, deactivating, and requeueing.
    /// </summary>
    public class LitterStream {

        /// <summary>
        /// Each type gets its own pool of this many pieces, so at most 12 pieces can be in one
        /// stream at once.
        /// </summary>
        private const int LITTER_LIMIT = 3;  // amount of litter pieces per type
        private const int POSITION_Y = 150;  // starting y position of particles
        /// <summary>
        /// Pieces below this Y are removed and returned to their queue.
        /// </summary>
        private const float LOWEST_THRESHOLD_Y = 580;  // ending y position of particles
        /// <summary>
        /// A new piece spawns only after the last active piece has fallen past this Y, which keeps
        /// pieces apart.
        /// </summary>
        private const float HIGHEST_THRESHOLD_Y = 300;

        bool isActive = true;
        List<Queue<LitterPiece>> queueList;  // list of queues
        List<LitterPiece> activePieces;  // list of litter pieces on screen

        Queue<LitterPiece> glassPieces;  // queue of glass pieces
        Queue<LitterPiece> plasticPieces;
        Queue<LitterPiece> paperPieces;
        Queue<LitterPiece> metalPieces;

        Vector2 lowestThreshold;  // end threshold to be deactivated and requeued
        Vector2 highestThreshold;  // start threshold to spawn litter piece
        Vector2 position;  // position of the stream

        SpriteFont font;
        Random rand;
        DreamEngine.Timer spawnTimer;
        DreamEngine.Timer phaseTimer;
        DreamEngine.Timer stopTimer;
        Texture2D dot;

        LitterBin bin;  // if litter hits anything else, it's not recycled, deactivated
        Player player;
        SpriteSheet staticSpriteSheet, funnelSpriteSheet;

        //power up items
        PowerUpGenerator powerUpGenerator;  // generates power ups
        DreamEngine.Timer powerUpSpawnTimer;  // generates time until power up is spawned
        StreamStop stopStream;

        /// <summary>
        /// Each phase has matching speed and deduction entries indexed by phase; scoreDeductions
        /// has one extra entry for the phase index after the last timed phase.
        /// </summary>
        private int[] phaseTimes = new int[] { 20, 15, 15, 15, 10}; // duration of each phase in seconds
        private float[] streamSpeeds = new float[] { 1.25f, 1.75f, 3, 4, 7.5f };  // change these to change initial speed and increments
        private float streamSpeed;  // speed for converyor belt and particles
        private int[] scoreDeductions = new int[] { 5, 8, 10, 15, 20, 25 };
        /// <summary>
        /// Runs from 0 to phaseTimes.Length; after the last phase it stops advancing and keeps the
        /// final speed.
        /// </summary>
        private int phase;
        /// <summary>
        /// Upper bound of the random spawn gap; it drops by 0.01 each phase.
        /// </summary>
        private float maxRandomTime = 3f;

        // funnel animation
        Sprite funnelSprite;
        Animation funnelAnim;
        SoundEffect spawnSound;

        // stuff for spawning power up logic
        bool isPowerUpReady;  // is the power up time delay up
        bool isStopped;
        bool isHelped;
        float stopDuration;  // stop duration for stoppage from stopStream
        int powerUpDelay;  // time until the power up is ready

        /// <summary>
        /// Gets all the active particles from the stream.
        /// </summary>
        public List<LitterPiece> ActivePieces {
            get { return activePieces; }
        }
        public PowerUpGenerator PowerUpGenerator {
            get { return powerUpGenerator; }
        }
        public int ScoreDeduction {
            // phase can reach 5, which is why this array has six entries against five phase times.
            get { return scoreDeductions[phase]; }
        }

        /// <summary>
        /// Initializes a LitterStream.
        /// 
        /// Contains a queue for each litter type. The number
        /// of pieces is determined by LITTER_LIMIT constant.
        /// </summary>
        /// <param name="positionX">Position of the stream</param>
        /// <param name="bin">Reference to the bin so the stream knows when to recycle</param>
        /// <param name="player">Reference to the player</param>
        /// <param name="rand">Random to pass into the litter pieces for logic in moving, etc.</param>
        public LitterStream(float positionX, LitterBin bin, Player player, Random rand, int randomDelay) {
            position = new Vector2(positionX, POSITION_Y);
            lowestThreshold = new Vector2(positionX, LOWEST_THRESHOLD_Y);
            highestThreshold = new Vector2(positionX, HIGHEST_THRESHOLD_Y);
            this.rand = rand;
            this.bin = bin;
            this.player = player;

            // initializes timers
            spawnTimer = new DreamEngine.Timer();
            phaseTimer = new DreamEngine.Timer();
            stopTimer = new DreamEngine.Timer();
            powerUpSpawnTimer = new DreamEngine.Timer();

            // initializes the funnel sprite to do funnel animation
            funnelSprite = new Sprite();

            // initializes lists
            queueList = new List<Queue<LitterPiece>>();
            activePieces = new List<LitterPiece>();

            // initializes queues
            glassPieces = new Queue<LitterPiece>();
            paperPieces = new Queue<LitterPiece>();
            plasticPieces = new Queue<LitterPiece>();
            metalPieces = new Queue<LitterPiece>();

            // list of the queues
            queueList.Add(glassPieces);
            queueList.Add(plasticPieces);
            queueList.Add(paperPieces);
            queueList.Add(metalPieces);

            // for loop to populate the queues
            for (int i = 0; i < LITTER_LIMIT; i++) {

                // Each piece gets its own home queue, so ReQueue can return it to the right pool.
                glassPieces.Enqueue(new LitterPiece("glassp" + i, position, LitterType.Glass, glassPieces, 
                                                    player, new Color(95, 201, 31)));  // color green

                plasticPieces.Enqueue(new LitterPiece("plasticp" + i, position, LitterType.Plastic, plasticPieces,
                                                      player, new Color(221, 49, 49)));  // color red

                paperPieces.Enqueue(new LitterPiece("paperp" + i, position, LitterType.Paper, paperPieces,
                                                    player, new Color(44, 58, 239)));  // color blue

                metalPieces.Enqueue(new LitterPiece("metalp" + i, position, LitterType.Metal, metalPieces, player, Color.Yellow));  // color yellow
            }

            phaseTimer.IsLooping = true;
            spawnTimer.IsLooping = true;
            powerUpSpawnTimer.IsLooping = true;
            powerUpSpawnTimer.Start();
            spawnTimer.Start();
            phaseTimer.Start();

            powerUpGenerator = new PowerUpGenerator(player, rand);

            // Once the player is out, no new pieces spawn and bin hits no longer score, but pieces
            // already falling still move.
            player.OnPlayerOut += (e) => { isActive = false; };
            player.OnPowerUpBegin += onPowerUpBegin;
            player.OnPowerUpEnd += onPowerUpEnd;

            streamSpeed = streamSpeeds[0];
            // Delay in whole seconds, from randomDelay up to below a value in [randomDelay+5,
            // randomDelay+7); for example, randomDelay 2 gives 2 to 8.
            powerUpDelay = rand.Next(randomDelay, rand.Next(randomDelay + 5, randomDelay + 8));
        }

        /// <summary>
        /// Loads content for all the litter pieces.
        /// 
        /// Also indicates the font and the dot texture.
        /// </summary>
        /// <param name="content">Content manager</param>
        /// <param name="staticSpriteSheet">Game's sprite sheet</param>
        public void LoadContent(ContentManager content, SpriteSheet staticSpriteSheet, SpriteSheet funnelSpriteSheet, SpriteSheet globalSpriteSheet) {

            // loads content for each piece, for each type
            foreach (Queue<LitterPiece> queue in queueList)
                foreach (LitterPiece piece in queue)
                    piece.LoadContent(staticSpriteSheet);

            this.staticSpriteSheet = staticSpriteSheet;
            this.funnelSpriteSheet = funnelSpriteSheet;

            font = GameContent.MenuFont;
            dot = GameContent.Dot;

            funnelAnim = new Animation(funnelSpriteSheet, 30, 60, "funnel1", false);
            powerUpGenerator.LoadContent(content, staticSpriteSheet, globalSpriteSheet);
            funnelSprite.PlayFirstFrame(funnelAnim);

            spawnSound = content.Load<SoundEffect>("Wastefall/Sounds/funnel_shot");
            // Reports phase 1, with one-based numbering, at the starting speed.
            player.OnPhaseChange.Invoke(1, streamSpeed);
        }

        void onPowerUpBegin(PowerUp p, Player player) {
            if (p is StreamStop) {

                StreamStop s = (StreamStop)p;
                // Only one stop is tracked; a second StreamStop restarts the timer and replaces
                // the previous one.
                stopDuration = s.Duration;

                stopTimer.Start();
                isStopped = true;
                stopStream = s;
            }

            if (p is BinHelper)
                isHelped = true;
        }
        void onPowerUpEnd(PowerUp p, Player player) {
            if (p is BinHelper)
                isHelped = false;
        }

        /// <summary>
        /// Updates the stream.
        /// </summary>
        /// <param name="gameTime">GameTime</param>
        public void Update(GameTime gameTime) {
            // sets the hint of the bin rectangle to the last active's type
            // because that's the type of litter that will be recycled if helped from player
            if (isHelped && activePieces.Count > 0)
                bin.SetLastLitterType(activePieces[0].Type);

            powerUpGenerator.Update(gameTime, bin);
            powerUpSpawnTimer.Update(gameTime);
            funnelSprite.Update(gameTime);
            stopTimer.Update(gameTime);

            // deactivate the power up for all particles
            if (stopTimer.Seconds >= stopDuration && isStopped) {
                stopTimer.Reset();
                isStopped = false;

                // The stream ends the stop itself once the duration passes, raising the player's
                // end event.
                player.OnPowerUpEnd(stopStream, player);
            }

            // shows the power up integer in GameScreen
            if(powerUpSpawnTimer.Seconds > powerUpDelay) {
                isPowerUpReady = true;
                refreshPowerUpDelay();
                powerUpSpawnTimer.Reset();
            }

            // if time phase is up, than increment
            if (phase <= phaseTimes.Length - 1 && phaseTimer.Seconds >= phaseTimes[phase]) {
                phaseTimer.Reset();
                phase++;
                if (phase < streamSpeeds.Length)
                    streamSpeed = streamSpeeds[phase];
                maxRandomTime -= 0.01f;

                // Reported one-based, matching the call made in LoadContent.
                player.OnPhaseChange(phase + 1, streamSpeed);
            }

            // how long is it before a new litter piece spawns?
            float randomTime = DreamEngine.CalculationHelper.RandomBetween(0.5f, maxRandomTime, rand);

            // if enough time has passed
            // if the last piece is below the upper threshold
            // also if the non-powerup particle that is spawning in is out of bounds
            // AND only for the active stream, don't add piece for particle that's won/lost
            if (spawnTimer.Seconds > randomTime && isActive)
                if (activePieces.Count == 0) {
                    // When a stop is active the timer is not reset, so spawning resumes as soon as
                    // the stop ends.
                    if (!isStopped) {
                        addRandomPiece();
                        spawnTimer.Reset();
                    }

                } else if (activePieces[activePieces.Count - 1].Position.Y > highestThreshold.Y
                    && powerUpGenerator.PowerUpPositionY() > highestThreshold.Y && !isStopped) {

                    // default stream speed for new pieces
                    addRandomPiece();

                    // restart timer, prevents immediate duplicates
                    spawnTimer.Reset();
                }

            // update the timers
            spawnTimer.Update(gameTime);
            phaseTimer.Update(gameTime);

            foreach (LitterPiece p in activePieces) {
                p.Update(gameTime);
                // A piece that hits the bin is only deactivated here; removal and requeueing
                // happen in the next loop.
                if (p.Box.Intersects(bin.Box)) {
                    if (isActive) {
                        if (p.Type.Equals(bin.Type))
                            player.OnScorePoint();
                        else
                            player.OnLosePoint();
                    }
                    p.Deactivate();
                }
            }

            // goes through all the particles and deactivate them and re-queue them
            foreach (LitterPiece p in activePieces) {
                // Removes at most one piece per frame, because modifying the list ends the
                // foreach; any others are handled on later frames.
                if (p.Position.Y > lowestThreshold.Y || !p.IsActive) {
                    p.Deactivate();
                    p.ReQueue();
                    activePieces.Remove(p);  // remove the re-queued piece from the active list
                    break;  // forced to break because of an iteration exception
                }
            }
        }

        private void addRandomPiece() {

            LitterPiece piece = null;

            // if the power up time delay is not over
            if (!isPowerUpReady) {    

                // Tries one random queue; an empty queue ends the loop, so at most one piece is
                // added and a spawn can yield nothing.
                while (piece == null) {

                    // picks a random queue
                    int randIndex = rand.Next(0, queueList.Count);

                    // if random queue has any pieces
                    if (queueList[randIndex].Count > 0) {

                        // dequeue it, has to be removed from the queue because of the check
                        piece = queueList[randIndex].Dequeue();

                        // spawn it at the position with the current acceleration
                        piece.Spawn(position - new Vector2(10, 0), DreamEngine.CalculationHelper.RandomBetween(-0.05f, 0.05f, rand));

                        // add it to the list
                        activePieces.Add(piece);
                    } else {
                        // if the random queue is empty, no piece is spawned this time
                        break;
                    }
                }
            } else {
                // Spawned with the current speed and the player's score, at the same offset used
                // for litter.
                powerUpGenerator.SpawnPowerUp(player.Score, streamSpeed, position - new Vector2(10, 0));
                isPowerUpReady = false;
            }

            // The funnel animation and sound play even when an empty queue meant no piece was
            // added.
            funnelSprite.Reset();
            DreamEngine.SoundPlayer.PlaySound(spawnSound);
        }

        private void refreshPowerUpDelay() {
            // Gives 10 up to just under a value that is itself between 10 and 14; if the inner
            // roll is 10, the result is 10.
            powerUpDelay = rand.Next(10, rand.Next(10, 15));
        }

        /// <summary>
        /// Draws the litter pieces, the power ups and the funnel.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            // draw active pieces
            foreach (LitterPiece p in activePieces)
                p.Draw(spriteBatch);

            powerUpGenerator.Draw(spriteBatch);
            funnelSprite.Draw(spriteBatch, new Rectangle((int) position.X - 70, 65, 120, 100), MiniGame.GetPlayerColor(player.PlayerNumber));
            
            spriteBatch.End();

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            spriteBatch.End();
        }
    }
}
