/*
 * Animates a phase gauge: the needle turns 0.025 radians per Update until it reaches the mark for
 * the current phase, then jitters within 0.007 of that mark, while alpha climbs after
 * IndicateNextPhase and falls after Hide. Callers advance the phase with IndicateNextPhase, call
 * Update each frame, and call Draw, which draws nothing while alpha is zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;
using SpriteSheetRuntime;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// A gauge whose needle swings to the next phase mark and jitters there,
    /// shown when the game changes phase.
    /// </summary>
    public class PhaseChangeDisplay
    {
        #region Fields
        /// <summary>
        /// Needle angles in radians, one per phase; index selects the mark, so it must stay between
        /// 0 and 4 and IndicateNextPhase can be called at most four times.
        /// </summary>
        float[] rotationPoints = new float[]{0.3f, 0.9f, 1.55f, 2.2f, 2.8f};
        const float MIN_JITTER_TIME = 0.01f;
        const float MAX_JITTER_TIME = 0.03f;

        SpriteSheet sheet;
        SoundEffect sound;
        Timer timer;
        Random rand;
        float alpha;
        float rotation;
        float alphaIncrease;
        bool isConstrained;
        int index;
        float nextJitterTime;
        /// <summary>
        /// Offset added every Update until the next pick, so the needle drifts one way until the
        /// clamp stops it.
        /// </summary>
        float jitter;        
        #endregion
        #region Contructors
        public PhaseChangeDisplay(SpriteSheet sheet, SoundEffect sound, Random rand)
        {
            this.sheet = sheet;
            this.rand = rand;
            this.sound = sound;
            timer = new Timer();
            timer.IsLooping = true;
            timer.Start();
            nextJitterTime = CalculationHelper.RandomBetween(MIN_JITTER_TIME, MAX_JITTER_TIME, this.rand);
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Clearing isConstrained restarts the swing from the current angle; for example, going
        /// from 0.3 to 0.9 takes 24 updates at 0.025.
        /// </summary>
        public void IndicateNextPhase()
        {
            alphaIncrease = 0.05f;
            isConstrained = false;
            index++;
            SoundPlayer.PlaySound(sound);
        }
        #endregion
        #region Display Methods
        public void Hide()
        {
            // At 0.07 per Update a fully shown gauge is gone in 15 updates, against 20 to fade in
            // at 0.05.
            alphaIncrease = -0.07f;
        }
        public void Update(GameTime gameTime)
        {
            alpha += alphaIncrease;
            alpha = MathHelper.Clamp(alpha, 0.0f, 1.0f);
            // Before the first IndicateNextPhase, index is 0 and alpha 0, so the needle swings to
            // 0.3 unseen.
            if (!isConstrained)
            {
                if (rotation >= rotationPoints[index])
                    isConstrained = true;
            }
            if (isConstrained)
            {
                timer.Update(gameTime);
                if (timer.Seconds >= nextJitterTime)
                {
                    timer.Reset();
                    jitter = CalculationHelper.RandomBetween(-0.02f, 0.02f, rand);
                    nextJitterTime = CalculationHelper.RandomBetween(MIN_JITTER_TIME, MAX_JITTER_TIME, rand);
                }
                rotation += jitter;
                rotation = MathHelper.Clamp(rotation, rotationPoints[index] - 0.007f, rotationPoints[index] + 0.007f);
            }
            else
                rotation += 0.025f;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            if (alpha > 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                spriteBatch.Draw(sheet.Texture, new Vector2(800 - 470, 200), 
                    sheet.SourceRectangle("gauge"), new Color(Color.White, alpha));
                spriteBatch.Draw(sheet.Texture, new Vector2(1280 - 635, 720 - 205), 
                    sheet.SourceRectangle("needle"), new Color(Color.White, alpha),
                    rotation, new Vector2(sheet.SourceRectangle("needle").Width - 25,
                        sheet.SourceRectangle("needle").Height / 2), 1, SpriteEffects.None, 0); 
                spriteBatch.End();
            }
        }
        #endregion
    }
}
