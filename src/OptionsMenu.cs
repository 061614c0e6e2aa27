/*
 * Shows an options screen with three rows (music volume, sound effect volume and vibration) and
 * applies a change as soon as left, right or select is pressed on the selected row. HandleInput
 * acts first and then passes the same input on to the base MenuScreen. Draw overlays the two
 * volume bars and an on or off sprite beside the rows.
 */
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelnoVia
{
	public class OptionsMenu : MenuScreen
	{
		/// <summary>
		/// These values match the order in which the constructor adds the entries, which is the
		/// order selectedEntry indexes.
		/// </summary>
		private const int MUSIC_VOL = 0, SFX_VOL = 1, VIBRATION = 2;
		ContentManager content;

		public OptionsMenu() : base("")
		{
			menuEntryStartPosition = new Vector2(520, 300);

			// Create our menu entries.
			var music = new MiniGameMenuEntry("Music");
			var sfx = new MiniGameMenuEntry("SFX");
			var vib = new MiniGameMenuEntry("Vibration");

			MenuEntries.Add(music);
			MenuEntries.Add(sfx);
			MenuEntries.Add(vib);
		}

		public override void LoadContent()
		{
			// The ContentManager is created only once, so reloading this screen reuses it.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");
			foreach(MenuEntry menuEntry in MenuEntries)
			{
				menuEntry.LoadContent(content);
			}
			base.LoadContent();
		}

		public override void HandleInput(InputState input)
		{
			PlayerIndex index;
			if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, null, out index) || input.IsNewButtonPress(Buttons.DPadLeft, null, out index))
			{
				if(selectedEntry == MUSIC_VOL) {
					MusicPlayer.DecreaseVolume();
				}
				if(selectedEntry == SFX_VOL) {
					SoundPlayer.DecreaseVolume();
					SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
				}
				if(selectedEntry == VIBRATION) {
					SoundPlayer.PlaySound(SoundContent.ChangeSound);
					// Left, right and select each flip vibration the same way, so any of them
					// toggles it between on and off.
					if (!PadInput.IsRumbleDisabled)
					{
						PadInput.IsRumbleDisabled = true;
					} else
					{
						PadInput.IsRumbleDisabled = false;
					}
				}
			}
			if(input.IsNewButtonPress(Buttons.LeftThumbstickRight, null, out index) || input.IsNewButtonPress(Buttons.DPadRight, null, out index))
			{
				if(selectedEntry == MUSIC_VOL) {
					MusicPlayer.IncreaseVolume();
				}
				if(selectedEntry == SFX_VOL) {
					bool playSound = false;
					// The level is checked before the increase, so at 0.95 or above no sound
					// plays; pressing right at full volume is silent. Pressing left always plays
					// the sound.
					if(SoundPlayer.Volume < 0.95f) {
						playSound = true;
					}
					SoundPlayer.IncreaseVolume();
					if(playSound) {
						SoundPlayer.PlaySound(SoundContent.NavigateSubSound);
					}
				}
				if(selectedEntry == VIBRATION) {
					SoundPlayer.PlaySound(SoundContent.ChangeSound);
					if (!PadInput.IsRumbleDisabled)
					{
						PadInput.IsRumbleDisabled = true;
					}
					else
					{
						PadInput.IsRumbleDisabled = false;
					}
				}
			}
			if(input.IsMenuSelect(null, out index))
			{
				if(selectedEntry == VIBRATION) {
					SoundPlayer.PlaySound(SoundContent.ChangeSound);
					if (!PadInput.IsRumbleDisabled)
					{
						PadInput.IsRumbleDisabled = true;
					}
					else
					{
						PadInput.IsRumbleDisabled = false;
					}
				}
			}

			// Only the navigation sound is played here. The base HandleInput call below receives
			// the same input.
			if(input.IsMenuUp(null) || input.IsMenuDown(null))
			{
				SoundPlayer.PlaySound(SoundContent.NavigateSound);
			}

			base.HandleInput(input);
		}

		public override void Draw(GameTime gameTime)
		{
			//draw the graphic for the music entry
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			string onoff = "on";
			// The flag picks which sprite name, "on" or "off", is looked up in the global sheet.
			if (PadInput.IsRumbleDisabled)
			{
				onoff = "off";
			}
			// The bars and the switch sprite sit at y 310, 360 and 410, one 50-pixel step apart,
			// and fade with TransitionAlpha.
			GameContent.MusicBar.Draw(spriteBatch, new Vector2(720, 310), MusicPlayer.Volume, TransitionAlpha);
			GameContent.SoundBar.Draw(spriteBatch, new Vector2(720, 360), SoundPlayer.Volume, TransitionAlpha);
			spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(745, 410), GameContent.GlobalSheet.SourceRectangle(onoff), new Color(
				Color.White, TransitionAlpha));
			spriteBatch.End();
			base.Draw(gameTime);
		}

		protected override void OnCancel(PlayerIndex playerIndex)
		{
			SoundPlayer.PlaySound(SoundContent.BackSound);
			ExitScreen();
		}

		/// <summary>
		/// This is left empty because toggling vibration, the only select action, is handled in
		/// HandleInput.
		/// </summary>
		protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
		{

		}
	}
}
