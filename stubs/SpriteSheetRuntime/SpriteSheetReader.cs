// Stand-in for the content reader of the sprite-sheet runtime library (see SpriteSheet.cs).
// An .xnb names it "SpriteSheetRuntime.SpriteSheetReader, SelnoVia". After the reader index, the
// sheet holds: its texture as a nested object (MonoGame's Texture2DReader), an Int32 count and that
// many rectangles (X, Y, Width, Height as Int32, by sprite index), then an Int32 count and that many
// (string name, Int32 index) pairs. tools/MakeContent writes these files.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteSheetRuntime
{
    /// <summary>
    /// Reads a SpriteSheet for ContentManager.Load&lt;SpriteSheet&gt;.
    /// </summary>
    public class SpriteSheetReader : ContentTypeReader<SpriteSheet>
    {
        protected override SpriteSheet Read(ContentReader input, SpriteSheet existingInstance)
        {
            Texture2D texture = input.ReadObject<Texture2D>();

            int count = input.ReadInt32();
            List<Rectangle> spriteRectangles = new List<Rectangle>(count);
            for (int i = 0; i < count; i++)
            {
                spriteRectangles.Add(new Rectangle(input.ReadInt32(), input.ReadInt32(),
                    input.ReadInt32(), input.ReadInt32()));
            }

            count = input.ReadInt32();
            Dictionary<string, int> spriteNames = new Dictionary<string, int>(count);
            for (int i = 0; i < count; i++)
            {
                string name = input.ReadString();
                spriteNames.Add(name, input.ReadInt32());
            }

            return new SpriteSheet(texture, spriteRectangles, spriteNames);
        }
    }
}
