/*
 * Runs one Wastefall player: it owns a litter bin, a litter stream feeding it, an input source
 * that may be AI, a tidy-o-meter and an effects manager, and keeps a score between 0 and 100.
 * Score changes arrive through the OnScorePoint and OnLosePoint events, and negative power-ups
 * that are shutters cover the player's view for the shutter's duration. Each Update clamps the
 * score, ends an expired shutter, puts the player out once the score hits 0 and stops reading
 * input from then on, while the bin and stream keep updating. Initialize and LoadContent prepare
 * the parts that Update and Draw use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using SpriteSheetRuntime;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework.Audio;

namespace SelnoVia.MiniGames.Wastefall
{
    public class Player
    {
        SpriteSheet staticSpriteSheet;
        Sprite shutterSprite = new Sprite();

        /// <summary>
        /// Starts at 50, which also seeds the meter's starting total.
        /// </summary>
        int score = 50;
        int playerNumber;

        Input input;
        LitterStream stream;
        LitterBin bin;
        SpriteFont font;
        Texture2D dot;
        TidyOMeter meter;
        SpriteSheet globalSpriteSheet;
        Timer shutterTimer;
        Shutter shutter;
        EffectsManager effects;
        SoundEffect outSound;
        Animation shutterAnim;
        /// <summary>
        /// isOut is set once, when the score reaches 0, and nothing in this class clears it.
        /// </summary>
        bool isOut, isDrawShutter, isAi;
        float shutterDuration;
        float positionX, positionY = 685;


        public int Score
        {
            get { return score; }
        }

        public int PlayerNumber
        {
            get { return playerNumber; }
        }

        public bool IsOut
        {
            get { return isOut; }
        }

        public Vector2 Position
        {
            get { return new Vector2(positionX, positionY); }
        }
        public EffectsManager Effects
        {
            get { return effects; }
        }

        public bool IsAi
        {
            get { return isAi; }
        }

        public delegate void OnPowerUpEvent(PowerUp powerUp, Player player);
        public delegate void OnPowerUpFailEvent(Vector2 where);
        public delegate void OnPlayerEvent();
        public delegate void OnPlayerStateEvent(Player player);
        public delegate void OnButtonEvent(int button);

        /// <summary>
        /// Public delegate fields, so any code holding the player can add handlers or raise them.
        /// </summary>
        public OnPowerUpEvent OnPowerUpSpawn, OnPowerUpBegin, OnPowerUpEnd, OnNegativePowerUpBegin;
        public OnPowerUpFailEvent OnPowerUpFail;
        public OnPlayerEvent OnScorePoint, OnLosePoint, OnNextBin, OnPreviousBin, OnWin;
        public OnButtonEvent OnButtonPressed;
        public OnPlayerStateEvent OnPlayerOut;
        public OnPhaseChangeEvent OnPhaseChange;

        public Player(float positionX, int playerNumber, Random rand, int randomDelay, ScreenManager screenManager, bool isAi)
        {
            this.isAi = isAi;
            this.positionX = positionX;

            this.playerNumber = playerNumber;
            bin = new LitterBin(positionX, this);
            // The stream is built with the bin, and the input with both, so all three act on the
            // same bin.
            stream = new LitterStream(positionX, bin, this, rand, randomDelay);
            input = new Input(playerNumber, this, rand, stream, bin, isAi);

            meter = new TidyOMeter(new Vector2(positionX - 100, positionY - 50));
            meter.Scale = 0.75f;
            meter.SetStartingTotal(score);

            shutterTimer = new Timer();
            effects = new EffectsManager(screenManager, this);

            //Score Updates
            OnScorePoint += delegate 
            {
                // Each point scored adds 5; a lost point subtracts the stream's current
                // ScoreDeduction, which can take the score below 0 until the next Update clamps
                // it.
                score += 5;
                SoundPlayer.PlaySound(SoundContent.ScorePlusSound);
            };
            OnLosePoint += delegate 
            {
                score -= stream.ScoreDeduction;
                SoundPlayer.PlaySound(SoundContent.ScoreMinusSound);
            };


            OnNegativePowerUpBegin += onDisplayShutter;


            // A do-nothing handler, so OnPhaseChange starts with one handler attached.
            OnPhaseChange += delegate(int e, float g) 
            {
                return;
            };

        }

        public void Initialize()
        {
            effects.Initialize();
            meter.Initialize();
        }

        private void onDisplayShutter(PowerUp p, Player player)
        {
            // Only shutters are handled here; other negative power-ups pass through untouched.
            if (p is Shutter)
            {
                Shutter shutter = (Shutter) p;
                shutterDuration = shutter.Duration;

                // A new shutter while one is running restarts the timer, so the shutter lasts its
                // full duration from the latest hit.
                if (shutterTimer.TimerState.Equals(Timer.State.Running))
                {
                    shutterTimer.Reset();
                }

                shutterTimer.Start();

                shutterSprite.Play(shutterAnim);

                isDrawShutter = true;

                this.shutter = shutter;
            }
            
        }

        public void LoadContent(ContentManager content, SpriteSheet staticSpriteSheet, SpriteSheet funnelSpriteSheet, List<List<Animation>> binAnimations, SpriteSheet globalSpriteSheet, SpriteSheet shutterSheet)
        {
            shutterAnim = new Animation(shutterSheet, 27, 30, "shutter_animation3_0", false);
            this.globalSpriteSheet = globalSpriteSheet;
            this.staticSpriteSheet = staticSpriteSheet;
            stream.LoadContent(content, staticSpriteSheet, funnelSpriteSheet, globalSpriteSheet);
            bin.LoadContent(content, staticSpriteSheet, binAnimations);

            font = GameContent.GameFont;
            dot = GameContent.Dot;
            outSound = content.Load<SoundEffect>("Wastefall/Sounds/out");
            meter.LoadContent(content);
            effects.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            // Clamping first settles any overshoot from the score events: a score of 3 losing 5
            // becomes -2, is clamped to 0 here, and then puts the player out below.
            score = MathHelper.Clamp(score, 0, 100);

            shutterTimer.Update(gameTime);

            shutterSprite.Update(gameTime);

            // Once the timer reaches shutterDuration the shutter is hidden and OnPowerUpEnd is
            // raised with the shutter that started it.
            if (shutterTimer.Seconds >= shutterDuration && isDrawShutter)
            {
                shutterTimer.Reset();
                isDrawShutter = false;
                OnPowerUpEnd(shutter, this);
            }

            if (score == 0 && !isOut)
            {
                SoundPlayer.PlaySound(outSound);
                isOut = true;
                OnPlayerOut(this);
                isDrawShutter = false;

                input.RumblePadOverTime(0, 0, 0);
            }
            // A player who is out no longer reads input, but the bin and stream below still
            // update.
            if (!isOut)
            {
                input.Update(gameTime);
            }
            bin.Update(gameTime);
            stream.Update(gameTime);
        }

        public void UpdateEffects(GameTime gameTime)
        {
            effects.Update(gameTime);
            meter.Update(gameTime, score);
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Drawn back to front: bin, power-up effect, stream, name, shutter over the stream,
            // meter backing and meter, then the lose, score and win effects on top.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            bin.Draw(spriteBatch);

            spriteBatch.End();
            effects.GetEffect(EffectsManager.POWERUP).Draw(spriteBatch, gameTime); 

            stream.Draw(spriteBatch);

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            TextHelper.drawOutlinedText(GameContent.GameFont, spriteBatch, MiniGame.getPlayerName(playerNumber,isAi), Color.Black, Color.White, 1, 0, new Vector2(positionX - 10, 91));
            if (isDrawShutter && !isOut)
            {
                // The shutter covers a 400 by 300 area starting 225 left of the player's X.
                shutterSprite.Draw(spriteBatch, new Rectangle((int)positionX - 225, 180, 400, 300), Color.White);
            }
            spriteBatch.Draw(globalSpriteSheet.Texture, new Vector2(positionX - 110, positionY - 59), globalSpriteSheet.SourceRectangle("meterback"), Color.Red);
            spriteBatch.End();
            meter.Draw(spriteBatch, MiniGame.GetPlayerColor(this.playerNumber), 1);

            effects.GetEffect(EffectsManager.LOSE).Draw(spriteBatch, gameTime);

            effects.GetEffect(EffectsManager.SCORE).Draw(spriteBatch, gameTime);

            effects.GetEffect(EffectsManager.WIN).Draw(spriteBatch, gameTime);
        }
    }
}
