// Stand-in for the sprite-sheet runtime library (namespace SpriteSheetRuntime) the game was built
// against; that library is not in the repository nor served by any registry. Only the members the
// game calls. Sheets are read from .xnb files by SpriteSheetReader.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    /// <summary>
    /// One texture holding many sprites, each found by its name or by its index.
    /// </summary>
    public class SpriteSheet
    {
        private Texture2D texture;
        private List<Rectangle> spriteRectangles;
        private Dictionary<string, int> spriteNames;

        internal SpriteSheet(Texture2D texture, List<Rectangle> spriteRectangles, Dictionary<string, int> spriteNames)
        {
            this.texture = texture;
            this.spriteRectangles = spriteRectangles;
            this.spriteNames = spriteNames;
        }

        public Texture2D Texture
        {
            get { return texture; }
        }

        public Rectangle SourceRectangle(int spriteIndex)
        {
            return spriteRectangles[spriteIndex];
        }

        public Rectangle SourceRectangle(string spriteName)
        {
            return spriteRectangles[GetIndex(spriteName)];
        }

        public int GetIndex(string spriteName)
        {
            return spriteNames[spriteName];
        }
    }
}
