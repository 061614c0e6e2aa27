/*
 * Draws a 100 by 40 volume bar: a gray back, a dark green fill sized by value, and the sheet's
 * "volume" sprite on top. LoadContent must run before Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace SelnoVia.Tools
{
	public class VolumeBar
	{
		Texture2D dot;
		SpriteSheet sheet;

		public void LoadContent(ContentManager content, SpriteSheet sheet)
		{
			dot = content.Load<Texture2D>("Textures/Misc/pixel");
			this.sheet = sheet;
		}

		public void Draw(SpriteBatch spriteBatch, Vector2 position, float value, byte alpha)
		{
			// value is treated as 0 to 1; for example, 0.35 gives a 35-pixel fill.
			float fillWidth = (value / (1.0f)) * 100;
			var fill = new Rectangle((int)position.X, (int)position.Y, (int)fillWidth, 40);
			var back = fill; back.Width = 100;
			spriteBatch.Draw(dot, back, new Color(Color.Gray, alpha));
			spriteBatch.Draw(dot, fill, new Color(Color.DarkGreen, alpha));
			spriteBatch.Draw(sheet.Texture, position, sheet.SourceRectangle("volume"), new Color(Color.White, alpha));
		}
	}
}
