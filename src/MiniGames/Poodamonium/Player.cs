/*
 * Runs one Poodamonium competitor: a character that moves along X, a dog, a poo bin, a
 * button-sequence prompt, a tidiness meter and particle effects. The constructor builds the
 * sub-objects and wires the public delegates to handlers that change speed, score and animation,
 * and other objects invoke those delegates. Update moves the character by `direction` each frame,
 * unless a play-once animation is running; when that animation ends it calls the sender back and
 * resumes a running animation. Initialize and LoadContent must run before Update, since Update
 * plays animations created in LoadContent and updates the sub-objects that LoadContent loads.
 */
using System;
using System.Collections.Generic;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
namespace SelnoVia.MiniGames.Poodamonium
{
    public class Player
    {
        public delegate void OnBashEvent(float increase);
        public delegate void OnButtonEvent(int buttonId);
        public delegate void OnPlayerEvent();
        public delegate void OnAnimationEvent(Animation animation, SpriteEffects spriteEffects, IAnimationAction sender,RunType type);

        /// <summary>
        /// direction is added to position.X on every Update, so these values are pixels per call,
        /// and the sign sets which way the character faces.
        /// </summary>
        const float NORMAL_SPEED = 1.5f;
        const float POO_SPEED= 0.5f;
        /// <summary>
        /// The character starts moving left at 1.5 px per update.
        /// </summary>
        private float direction = LEFT;
        /// <summary>
        /// Used by OnCarryPoo as a slow rightward speed.
        /// </summary>
        const float POO_DIRECTION = 0.5f;
        const float RIGHT = 1.5f;
        const float LEFT = -1.5f;
        private Vector2 position, pooPosition, binPosition, torchPosition, dogPosition;
        private SpriteSheet staticSpriteSheet,globalSpriteSheet;
        private Rectangle playerBox, torchBox;
        private List<Rectangle> collidables;
        private SpriteEffects facingDirection;
        private TidyOMeter meter;
        private ButtonSequenceGenerator sequenceGenerator;
        private PooBin pooBin;
        private Input input;
        private Sprite sprite;
        private Sprite dogSprite;
        private Animation normalRunAnim, pooRunAnim,scaredRunAnim,idleAnim;
        private Animation dogSitAnim;
        private IAnimationAction sender;
        private RunType runType;
        private EffectsManager effects;
        private int score;
        private int playerNumber;
        private bool isAi;
        /// <summary>
        /// Set while a play-once animation runs; during that time Update skips movement, facing and
        /// box updates.
        /// </summary>
        public bool isPlayingOtherAnimation;
        /// <summary>
        /// Base speed that onAlterSpeed adds to, kept separate from direction.
        /// </summary>
        private float currentSpeed;
        public Rectangle Box
        {
            get
            {
                return playerBox;
            }
        }

        public Rectangle TorchBox
        {
            get
            {
                return torchBox;
            }
        }
        public Vector2 Position {
            get
            {
                return position;
            }
        }
        public Vector2 BinPosition { get {
                return binPosition;
            } }

        public float Direction
        {
            get
            {
                return direction;
            }
        }

        public int Score
        {
            get
            {
                return score;
            }
        }

        public int PlayerNumber { get { return playerNumber; } }

        public OnAnimationEvent OnPlayOnceAnimation;
        public OnBashEvent OnAlterSpeed;
        public OnPlayerEvent OnReset, OnStart, OnScore, OnGoToEnd,OnCarryPoo,OnObstacleCollide;
        public OnButtonEvent OnButtonPressed;
        public OnPlayerEvent OnPlayerWin;

        public bool Won;
        private bool wasStarted;
        private float meterAlpha;
        private PoodamoniumGame game;

        public PoodamoniumGame Game { get { return game; } }

        public bool IsAi { get { return isAi; } }
        public Player(int number, Vector2 position, Random rand, ScreenManager screenManager,bool isAi,PoodamoniumGame game)
        {
            this.game = game;
            this.isAi = isAi;
            sprite = new Sprite();
            dogSprite = new Sprite();
            effects = new EffectsManager(screenManager, this);
            collidables = new List<Rectangle>();
            this.position = position;
            playerNumber = number;
            // Overwritten in LoadContent at the dog's sitting spot next to the poo.
            dogPosition = position + new Vector2(0, 32);
            pooPosition = new Vector2(120, position.Y + 40);
            binPosition = new Vector2(1110, position.Y + 45);

            pooBin = new PooBin(this, binPosition, pooPosition, rand);

            meter = new TidyOMeter(new Vector2(1080, position.Y));
            meter.Scale = .5f;

            sequenceGenerator = new ButtonSequenceGenerator(position.Y, rand,this);

            OnObstacleCollide += onObstacleCollide;
            // Sends the character left at normal speed with the normal run animation.
            OnGoToEnd += () =>
            {
                currentSpeed = LEFT;
                direction = LEFT;
                sprite.Play(normalRunAnim);
            };

            // Each score adds 34, so the totals go 34, 68, 102. The third score passes 95 and
            // triggers a win, and Update then clamps the score to 100. meterAlpha is reset to 1 so
            // the meter shows fully and then fades.
            OnScore += () =>
            {
                meterAlpha = 1f;

                score += 34;

                if(score > 95)
                {
                    OnPlayerWin();
                    Won = true;
                }
            };

            // Sets both the base speed and the current step to 0.5, so carrying poo moves the
            // character slowly right.
            OnCarryPoo += () =>
            {
                currentSpeed = POO_DIRECTION;
                direction = POO_DIRECTION;
            };

            OnAlterSpeed += onAlterSpeed;

            OnPlayOnceAnimation += onPlayOnceAnimation;

            torchPosition = position + new Vector2(-140, -20);

            // Input gets the sequence generator and the bin's ButtonBash, so button presses reach
            // the poo bin.
            input = new Input(number,this,isAi,sequenceGenerator,rand,pooBin.ButtonBash);
            
        }

        /// <summary>
        /// The result is currentSpeed plus increase, and currentSpeed itself is left alone, so
        /// repeated calls replace the bonus rather than stacking it. For example, with a base of
        /// 0.5, increases of 1 and then 2 give 1.5 and then 2.5.
        /// </summary>
        private void onAlterSpeed(float increase)
        {
            direction = currentSpeed + increase;
        }
        public void Initialize()
        {
            effects.Initialize();
            meter.Initialize();
        }

        public void LoadContent(ContentManager content,SpriteSheet staticSpriteSheet,Dictionary<int,SpriteSheet> spriteAnimations,SpriteSheet globalSpriteSheet,string contentRoot)
        {
            this.staticSpriteSheet = staticSpriteSheet;
            this.globalSpriteSheet = globalSpriteSheet;

            // Each dictionary key used here must be present in spriteAnimations.
            normalRunAnim = new Animation(spriteAnimations[PoodamoniumGame.NORMAL_RUN], 20, 30,"run1", true);
            pooRunAnim = new Animation(spriteAnimations[PoodamoniumGame.POO_RUN],21 , 20, "prun1", true);
            scaredRunAnim = new Animation(spriteAnimations[PoodamoniumGame.SCARED_RUN],20, 30,"srun1", true);
            idleAnim = new Animation(spriteAnimations[PoodamoniumGame.READY],16, 30,"ready1", true);
            
            dogSitAnim = new Animation(spriteAnimations[PoodamoniumGame.DOG_SIT],20,30,"03_Tidydog_sit_animation_ingame_1",true);

            meter.LoadContent(content);
            pooBin.LoadContent(staticSpriteSheet,globalSpriteSheet, spriteAnimations, content);
            sequenceGenerator.LoadContent(globalSpriteSheet, staticSpriteSheet,contentRoot,spriteAnimations,content);
            effects.LoadContent(content);

            // The torch hit box takes the size of the "beam" sprite. Its position is set on each
            // Update.
            torchBox = new Rectangle(0, 0, staticSpriteSheet.SourceRectangle("beam").Width, staticSpriteSheet.SourceRectangle("beam").Height);
            playerBox = new Rectangle(0, 0, 95, 103);
            sprite.Play(idleAnim);
            dogSprite.Play(dogSitAnim);
            dogPosition = pooPosition - new Vector2(10, 30);
        }

        /// <summary>
        /// Plays the given animation and remembers the facing, the sender to call back and the run
        /// type to resume. Update waits for the sprite to stop before acting on them.
        /// </summary>
        private void onPlayOnceAnimation(Animation animation,SpriteEffects facingDirection, IAnimationAction sender, RunType type)
        {
            sprite.Play(animation);
            isPlayingOtherAnimation = true;
            this.facingDirection = facingDirection;
            this.sender = sender;
            runType = type;
        }

        /// <summary>
        /// Sets both the base speed and the step to 3.5, pushing the character right, faster than
        /// normal speed.
        /// </summary>
        private void onObstacleCollide()
        {
            currentSpeed = 3.5f;
            direction = 3.5f;

        }

        public void RumblePad(float intensity,float duration)
        {
            input.RumblePadOverTime(intensity, intensity, duration);
        }
        
        public void Update(GameTime gameTime)
        {
            effects.Update(gameTime);
            // On the first Update only, the idle animation is swapped for the run animation and
            // OnStart is fired.
            if (!wasStarted)
            {
                wasStarted = true;
                sprite.Play(normalRunAnim);
                OnStart();
            }
            if (!isPlayingOtherAnimation)
            {
                // The sprite is mirrored when moving right (positive direction) and drawn as
                // authored when moving left.
                if (direction > 0)
                    facingDirection = SpriteEffects.FlipHorizontally;
                else
                    facingDirection = SpriteEffects.None;
                
                sequenceGenerator.Update(gameTime);
                pooBin.Update(gameTime);
                torchPosition = position + new Vector2(-140, -20);
                // The boxes follow the position before this frame's move, so collisions use last
                // frame's spot.
                RectangleExtensions.SetRectanglePosition(ref playerBox, position);
                RectangleExtensions.SetRectanglePosition(ref torchBox, torchPosition);
            
                position.X += direction;
            } else
            {
                // When the play-once animation finishes, the sender's action runs first, then
                // movement resumes with the run animation that matches runType; any type other
                // than Normal or Scared resumes the poo-carrying run.
                if(sprite.IsStopped)
                {
                    sender.DoAction();
                    isPlayingOtherAnimation = false;

                    if (runType.Equals(RunType.Normal))
                        sprite.Play(normalRunAnim);
                    else if (runType.Equals(RunType.Scared))
                        sprite.Play(scaredRunAnim);
                    else
                        sprite.Play(pooRunAnim);
                }
            }
            // Input and the meter are updated even while a play-once animation blocks movement.
            input.Update(gameTime);
            score = MathHelper.Clamp(score, 0, 100);
            meter.Update(gameTime,score);
        }
        
        /// <summary>
        /// Advances the sprite frames separately from Update. meterAlpha drops 0.01 per call, so a
        /// full meter fades out in 100 calls.
        /// </summary>
        public void UpdateSprite(GameTime gameTime)
        {
            sprite.Update(gameTime);
            dogSprite.Update(gameTime);
            meterAlpha -= .01f;
            meterAlpha = MathHelper.Clamp(meterAlpha, 0, 1);
        }
        
        public void DrawTorch(SpriteBatch spriteBatch)
        {
            Color colour = Color.White;
            // The beam is drawn only when moving left with a looping animation, so it is hidden
            // during play-once animations that do not loop.
            if(direction<0 && sprite.CurrentAnimation.IsLooped)
            spriteBatch.Draw(staticSpriteSheet.Texture, torchPosition, staticSpriteSheet.SourceRectangle("beam"),colour);
        }
        
        public void DrawPlayer(SpriteBatch spriteBatch)
        {
           // A black shadow at 30% opacity is drawn first and 15 px higher than the tinted sprite,
           // so the sprite is drawn over it.
           sprite.Draw(spriteBatch,position - new Vector2(0,25 ),new Color(Color.Black,0.3f),facingDirection);
           sprite.Draw(spriteBatch, position - new Vector2(0, 10), MiniGame.GetPlayerColor(playerNumber),facingDirection);
           // The name is drawn at a fixed X of 1140, level with this player's lane.
           TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, MiniGame.getPlayerName(playerNumber, isAi),Color.Black, Color.White, 1f,0, new Vector2(1140, position.Y + 20));
        }
        
        public void DrawButtons(SpriteBatch spriteBatch)
        {
            sequenceGenerator.Draw(spriteBatch);
        }
        
        public void DrawButtonArrows(SpriteBatch spriteBatch)
        {
            sequenceGenerator.DrawButtonArrows(spriteBatch);
        }
       
        public void DrawPooBin(SpriteBatch spriteBatch, SpriteFont font,bool isActive,MiniGameScreen.States state)
        {
            pooBin.Draw(spriteBatch,font,isActive,state);
        }
        
        public void DrawMeter(SpriteBatch spriteBatch)
        {
            meter.Draw(spriteBatch,MiniGame.GetPlayerColor(playerNumber), meterAlpha);
        }
       
        public void DrawDog(SpriteBatch spriteBatch)
        {
            dogSprite.Draw(spriteBatch,dogPosition,MiniGame.GetPlayerColor(playerNumber));
        }
        
        public void DrawEffects(SpriteBatch spriteBatch,GameTime gameTime)
        {
            // Only the POO_AND_RUN effect is drawn here.
            effects.GetEffect(EffectsManager.POO_AND_RUN).Draw(spriteBatch,gameTime);
        }
    }
}
