/*
 * Runs one player's side of the Carnundrum minigame: four categories played in a fixed order, a
 * score, a tidiness meter and a panel drawn at the player's position. The constructor builds the
 * categories, subscribes only the first, and attaches scorePoint and nextCategory to OnScorePoint
 * and OnNextCategory. Invoking OnNextCategory moves on to the next category; after the last one,
 * activeCategory becomes null, the score chart is shown and the game is told this player finished.
 * Initialize and LoadContent must run before Update and Draw, because Draw relies on the sprite
 * sheet that LoadContent stores.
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
    /// <summary>
    /// Main player class for the Carnundrum MiniGame
    /// </summary>
    public class Player : EventArgs
    {
        #region events

        /// <summary>
        /// Events are public delegate fields, so any holder can add handlers or invoke them; the
        /// constructor attaches this class's own handlers to OnScorePoint and OnNextCategory.
        /// </summary>
        public delegate void OnScoreEvent(int value, Vector2? position);
        public OnScoreEvent OnScorePoint;

        public delegate void OnPlayerEvent();
        public OnPlayerEvent OnPlayerOut;
        /// <summary>
        /// scorePoint invokes OnPlayerWin without a null check, so a handler must be attached
        /// before the score can reach 100.
        /// </summary>
        public OnPlayerEvent OnPlayerWin;
        public OnPlayerEvent OnNextCategory;

        public delegate void OnInputEvent(int value);
        public OnInputEvent OnButtonPressed;
        public OnInputEvent OnHorizontalDirection;
        public OnInputEvent OnVerticalDirection;

        public delegate void OnEffectEvent(Vector2 where, bool condition);
        public OnEffectEvent OnMarkEffect;

        #endregion

        #region member variables

        /// <summary>
        /// Anchors the whole panel: the polaroid sits at (X-40, Y+10), the meter at (X+50, Y+230)
        /// and the name at (X+180, Y+30).
        /// </summary>
        private Vector2 position;

        private Texture2D selection;

        private Input input;
        private LitterCateogry litterCategory;
        private CarCateogry carCategory;
        private BuildingCateogry buildingCategory;
        private SpriteSheet spriteSheet;
        private SoundEffect clickSound;

        private TidyOMeter meter;

        private int score;
        private CarnundrumGame game;
        private SpriteSheet globalSpriteSheet;
        private PlateCateogry plateCategory;

        private Random rand;
        /// <summary>
        /// Index into categories of the active one; it reaches 3, the last index, when the fourth
        /// category is active.
        /// </summary>
        private int categoryIndex;
        private List<Category> categories;
        private Category activeCategory;
        private EffectsManager effects;

        private int playerNumber;

        private ScoreChart scoreChart;
        /// <summary>
        /// Set once the last category ends, which makes Draw show the score chart in the frame.
        /// </summary>
        private bool isDrawStats;

        private bool isAi;

        private SoundEffect scoreSound;
        private SoundEffect badEventSound;

        #endregion

        #region properties

        public int Score
        {
            get { return score; }
        }

        public int PlayerNumber
        {
            get { return playerNumber; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Accessor for the ai state of the player
        /// </summary>
        public bool IsAi
        {
            get { return isAi; }
        }

        public SoundEffect ScoreSound
        {
            get { return scoreSound; }
        }

        public SoundEffect BadEventSound
        {
            get { return badEventSound; }
        }

        public Category ActiveCategory
        {
            get { return activeCategory; }
        }
        #endregion

        #region constructor

        public Player(int playerNumber, Vector2 position, CarnundrumGame game,
            ScreenManager screenManager, Random rand, ScoreChart scoreChart,
            bool isAi)
        {

            this.isAi = isAi;
            this.game = game;
            this.position = position;
            this.playerNumber = playerNumber;
            // The same Random is handed to every category and to the input, so they all draw from
            // one sequence.
            this.rand = rand;
            this.scoreChart = scoreChart;
            categories = new List<Category>();
            litterCategory = new LitterCateogry(this, rand);
            carCategory = new CarCateogry(this, rand);
            buildingCategory = new BuildingCateogry(this, rand);
            effects = new EffectsManager(screenManager, this);
            plateCategory = new PlateCateogry(this, rand);
            // The order added here is the play order: building, litter, car, then plate.
            categories.Add(buildingCategory);
            categories.Add(litterCategory);
            categories.Add(carCategory);
            categories.Add(plateCategory);
            activeCategory = categories[0];
            // Only the first category subscribes now; each later one subscribes when nextCategory
            // reaches it.
            activeCategory.SubscribeEvents();
            OnScorePoint += new OnScoreEvent(scorePoint);
            OnNextCategory += new OnPlayerEvent(nextCategory);
            // The input is built after the categories and reads time from the game's clock.
            input = new Input(playerNumber, this, isAi, rand, game.Clock);
            meter = new TidyOMeter(new Vector2(position.X + 50, position.Y + 230));
        }

        #endregion

        #region member methods
        /// <summary>
        /// Initializes all member variables for player
        /// </summary>
        public void Initialize()
        {
            effects.Initialize();
            meter.Initialize();
        }

        /// <summary>
        /// Loads content for the player
        /// </summary>
        /// <param name="content">Content manager</param>
        public void LoadContent(ContentManager content, 
            SpriteSheet spriteSheet, SpriteSheet wfSheet,
            SpriteFont font, SpriteFont plateFont, List<Texture2D> sceneTextures, List<Texture2D> buildingTextures,
            List<SpriteSheet> carSheets)
        {
            // Draw uses this sheet for the polaroid, so Draw must not run before LoadContent.
            this.spriteSheet = spriteSheet;
            this.globalSpriteSheet = GameContent.GlobalSheet;
            effects.LoadContent(content);
            selection = GameContent.Dot;
            // A single click sound is loaded here and shared by all four categories.
            clickSound = content.Load<SoundEffect>("Carnundrum/Sounds/click");
            scoreSound = SoundContent.ScorePlusSound;
            badEventSound = SoundContent.EventBadSound;
            meter.LoadContent(content);
            buildingCategory.LoadContent(spriteSheet, buildingTextures, sceneTextures, clickSound);
            litterCategory.LoadContent(spriteSheet, wfSheet, clickSound);
            carCategory.LoadContent(spriteSheet, carSheets, clickSound);
            plateCategory.LoadContent(spriteSheet, plateFont, clickSound);
        }

        /// <summary>
        /// Method that acts as an event to update the score
        /// </summary>
        /// <param name="value">The amount to be added to score</param>
        /// <param name="nothing">Null (not used)</param>
        private void scorePoint(int value, Vector2? nothing)
        {
            // The win check runs on every score event, so OnPlayerWin fires again on each later
            // event while the score stays at or above 100. For example, a score of 95 plus 10
            // gives 105, which raises OnPlayerWin.
            score += value;
            if (score >= 100)
            {
                OnPlayerWin();
            }
        }

        /// <summary>
        /// The next category method for when a category is finished
        /// Iterates through and then subscribes to the events as usual
        /// </summary>
        private void nextCategory()
        {
            // With four categories lastIndex is 3, so a call while the plate category is active
            // finishes the round instead of advancing.
            int lastIndex = categories.Count - 1;
            if (lastIndex == categoryIndex)
            {
                // A null activeCategory is the finished state: Update stops updating a category
                // and Draw stops drawing one.
                activeCategory = null;
                isDrawStats = true;
                game.AddPlayerFinished();
                return;
            }
            categoryIndex++;
            activeCategory = categories[categoryIndex];
            activeCategory.SubscribeEvents();
        }
        
        /// <summary>
        /// Update method for the player.
        /// </summary>
        /// <param name="gameTime">Current game time</param>
        public void Update(GameTime gameTime)
        {
            // Effects, input and the meter keep updating after the round is finished; only the
            // category update stops.
            effects.Update(gameTime);
            input.Update(gameTime);
            meter.Update(gameTime, score);
            if (activeCategory != null)
            {
                activeCategory.Update(gameTime);
            }
        }

        /// <summary>
        /// The draw method for the player class
        /// </summary>
        /// <param name="spriteBatch">sprite batch</param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime, SpriteFont font, bool isActive)
        {
            // Draw opens and closes its own batch, so the caller must not have one open.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            spriteBatch.Draw(spriteSheet.Texture, position - new Vector2(40, -10),
                spriteSheet.SourceRectangle("polaroid"), Color.White);
            // The fill is drawn over the frame at the same spot, tinted with this player's colour.
            spriteBatch.Draw(spriteSheet.Texture, position - new Vector2(40, -10),
                spriteSheet.SourceRectangle("polaroidfill"), MiniGame.GetPlayerColor(playerNumber));

            if (isDrawStats)
            {
                scoreChart.Draw(spriteBatch, position + new Vector2(20, 60), spriteSheet);
            }

            if (activeCategory != null)
            {
                activeCategory.Draw(spriteBatch, spriteSheet);
            }
            
            TextHelper.drawOutlinedText(GameContent.GameFont, 
                spriteBatch, 
                MiniGame.getPlayerName(playerNumber, isAi), 
                Color.Black, 
                Color.White,
                1,
                0, 
                position + new Vector2(180, 30));
            spriteBatch.End();

            // Together these two checks hide the meter only while the active category is showing a
            // question; they draw it after this method's batch has ended.
            if (activeCategory == null)
            {
                meter.Draw(spriteBatch, MiniGame.GetPlayerColor(playerNumber), 1f);
            }
            if (activeCategory != null && activeCategory.IsShowQuestion == false)
            {
                meter.Draw(spriteBatch, MiniGame.GetPlayerColor(playerNumber), 1f);
            }
          
            // The selection effect is drawn on every frame, whether or not a category is active.
            effects.GetEffect(EffectsManager.SELECTION).Draw(spriteBatch, gameTime);
        }
        #endregion
    } 
}
