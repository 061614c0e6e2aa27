/*
 * Plays one Animation at a time by turning the elapsed time on a Timer into a frame index within
 * the animation's range of the sprite sheet. Play, PlayFirstFrame or Reset choose the animation
 * and rate, and Update must be called each frame to advance the index for the Draw overloads. A
 * non-looping animation holds its last frame and sets IsStopped, and a null animation makes Update
 * and Draw do nothing.
 */
using System;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    public class Sprite
    {
        #region Fields
        Timer frameTimer = new Timer();
        Animation currentAnimation;
        int index;
        double time;
        bool isDrawFirstFrame;
        bool isStopped;
        /// <summary>
        /// lastStoredFps is the animation's own rate, read by Play, PlayFirstFrame and Reset.
        /// currentFps is the rate Update uses, and AlterFPS offsets it from lastStoredFps.
        /// </summary>
        int lastStoredFps;
        int currentFps;
        #endregion

        #region Properties

        public bool IsStopped
        {
            get { return isStopped; }
        }

        public Animation CurrentAnimation
        {
            get { return currentAnimation; }
        }

        #endregion

        #region Update

        public void Update(GameTime gameTime)
        {
            if (currentAnimation != null)
            {
                // The animation's first frame in the sheet; index counts on from it.
                int start = currentAnimation.SpriteSheet.GetIndex(currentAnimation.StartIndex);

                // The check uses the index left by the previous Update, so with 8 frames a
                // non-looping animation stops once its offset has reached 7. The return leaves the
                // index on that last frame.
                if (index - start >= currentAnimation.FrameCount - 1 && !currentAnimation.IsLooped)
                {
                    isStopped = true;
                    frameTimer.Reset();
                    return;
                }
                
                // Start is called only while the timer still reads 0 seconds and first-frame mode
                // is off.
                if (frameTimer.Seconds == 0 && !isDrawFirstFrame)
                {
                    frameTimer.Start();
                }

                frameTimer.Update(gameTime);

                time = frameTimer.Seconds;

                index = start;
                // The cast happens before the modulo: at 10 fps after 0.95 seconds with 8 frames,
                // (int)9.5 = 9 and 9 % 8 = 1, so a looping animation wraps to start + 1.
                index += (int)(time * currentFps) % currentAnimation.FrameCount;

                // Wraps back to the start when the offset runs past the frame count.
                if (index - start > currentAnimation.FrameCount - 1)
                {
                    index = start;
                }

            }
        }

        /// <summary>
        /// The change is relative to the animation's own rate, not cumulative: on a 10 fps
        /// animation, calling AlterFPS(5) twice still gives 15. Because the frame comes from total
        /// elapsed time, at 2 seconds a switch from 10 to 15 fps moves the offset from 20 to 30
        /// before the modulo.
        /// </summary>
        public void AlterFPS(int value)
        {
            currentFps = lastStoredFps + value;
        }
        #endregion

        #region Play, Reset, ToString

        /// <summary>
        /// Restarts from the beginning and drops any AlterFPS change. Passing null is allowed and
        /// leaves the sprite idle.
        /// </summary>
        public void Play(Animation currentAnimation)
        {
            this.currentAnimation = currentAnimation;
            index = 0;
            frameTimer.Reset();
            isDrawFirstFrame = false;
            isStopped = false;

            if (currentAnimation != null)
            {
                lastStoredFps = currentAnimation.Fps;
                currentFps = lastStoredFps;
            }
        }

        /// <summary>
        /// Unlike Play, this keeps the current index and timer, and only the fourth Draw overload
        /// shows the start frame in this mode.
        /// </summary>
        public void PlayFirstFrame(Animation currentAnimation)
        {
            isDrawFirstFrame = true;
            this.currentAnimation = currentAnimation;
            isStopped = false;
            if (currentAnimation != null)
            {
                lastStoredFps = currentAnimation.Fps;
                currentFps = lastStoredFps;
            }
        }

        /// <summary>
        /// Works like Play on the current animation, but throws instead of accepting a missing one.
        /// </summary>
        public void Reset()
        {
            if (currentAnimation == null)
            {
                throw new Exception("There isn't an animation to reset");
            }

            index = 0;
            frameTimer.Reset();
            isDrawFirstFrame = false;
            isStopped = false;

            if (currentAnimation != null)
            {
                lastStoredFps = currentAnimation.Fps;
                currentFps = lastStoredFps;
            }
        }

        /// <summary>
        /// Reports the animation's own Fps, not any rate changed by AlterFPS.
        /// </summary>
        public override string ToString()
        {
            if (currentAnimation != null)
            {
                return " Frame Count = " + currentAnimation.FrameCount + "\n" +
                       " Fps = " + currentAnimation.Fps + "\n" +
                       " Timer = " + time + "\n" +
                       " Frame Index = " + index;
            }
            return "No animations playing";
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            if (currentAnimation != null)
            {
                currentAnimation.Draw(spriteBatch, position, index, null, color, SpriteEffects.None);
            }

        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color, SpriteEffects effects)
        {
            if (currentAnimation != null)
            {
                currentAnimation.Draw(spriteBatch, position, index, null, color, effects);
            }

        }

        public void Draw(SpriteBatch spriteBatch, Rectangle? destination, Color color)
        {
            if (currentAnimation != null)
            {
                currentAnimation.Draw(spriteBatch, Vector2.Zero, index, destination, color, SpriteEffects.None);
            }

        }

        public void Draw(SpriteBatch spriteBatch, Rectangle? destination, Color color, SpriteEffects effects)
        {
            if (currentAnimation != null)
            {
                // In first-frame mode this overload draws the animation's start frame in plain
                // white, ignoring the color and effects arguments. Destination must have a value
                // here, because reading Value on an empty Rectangle? throws.
                if (!isDrawFirstFrame)
                {
                    currentAnimation.Draw(spriteBatch, Vector2.Zero, index, destination, color, effects);
                }
                else
                {
                    spriteBatch.Draw
                        (
                         currentAnimation.SpriteSheet.Texture,
                         destination.Value,
                         currentAnimation.SpriteSheet.SourceRectangle(currentAnimation.StartIndex),
                         Color.White
                        );
                }

            }

            #endregion
        }
    }
}
