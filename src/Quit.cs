/*
 * Exit screen: draws its image faded by the transition alpha. Menu cancel plays the back sound and
 * closes this screen; a new Back button press exits the whole game.
 */
#region Using Statements

using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace SelnoVia
{
	public class Quit : MenuScreen
	{
		public Quit () : base ("")
		{
		}
		public override void Draw (GameTime gameTime)
		{
			SpriteBatch sb = ScreenManager.SpriteBatch;
			sb.Begin (SpriteBlendMode.AlphaBlend);
			sb.Draw (GameContent.ExitScreen, Vector2.Zero, new Color (Color.White, TransitionAlpha));
			sb.End ();

            base.Draw(gameTime);
		}

		public override void HandleInput (InputState input)
		{
			PlayerIndex pi;
			if (input.IsMenuCancel (null, out pi))
			{
				SoundPlayer.PlaySound (SoundContent.BackSound);
				ExitScreen ();
			}
			// Both checks run on every call, so one input state can both close the screen and exit
			// the game.
			if (input.IsNewButtonPress (Buttons.Back, null, out pi))
			{
				ScreenManager.Game.Exit ();
			}
		}
	}
}
