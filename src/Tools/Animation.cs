/*
 * Describes an animation on a sprite sheet, holding its sheet, frame count, frame rate, start
 * frame name and whether it loops, and draws one frame of it. The caller picks the frame by
 * integer index, so stepping through frames over time is left to the caller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace SelnoVia.Tools
{
    public class Animation
    {
        SpriteSheet spriteSheet;
        int frameCount;
        int fps;
        string startIndex;
        bool isLooped;

        public SpriteSheet SpriteSheet
        {
            get { return spriteSheet; }
        }

        public int FrameCount
        {
            get { return frameCount; }
        }

        public int Fps
        {
            get { return fps; }
        }

        public string StartIndex
        {
            get { return startIndex; }
        }

        public bool IsLooped
        {
            get { return isLooped; }
        }

        public Animation(SpriteSheet spriteSheet, int frameCount, int fps, string startIndex, bool isLooped)
        {
            this.spriteSheet = spriteSheet;
            this.frameCount = frameCount;
            this.startIndex = startIndex;
            this.isLooped = isLooped;
            this.fps = fps;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, int index, Rectangle? destination, Color color, SpriteEffects effects)
        {
            // With a destination rectangle the frame is stretched to fit it; otherwise it is drawn
            // at position at its own size, scale 1.
            Rectangle source = spriteSheet.SourceRectangle(index);

            if (destination.HasValue)
            {
                spriteBatch.Draw(spriteSheet.Texture, destination.Value, source, color, 0, Vector2.Zero, effects, 0);
            }
            else
            {
                spriteBatch.Draw(spriteSheet.Texture, position, source, color, 0, Vector2.Zero, 1, effects, 0);
            }
        }
    }
}
