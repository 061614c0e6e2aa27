/*
 * Builds one row of random buttons and runs it; the player must match the buttons from the last
 * one back to the first to clear an obstacle. The constructor hooks player events: reset and
 * obstacle collisions rebuild the row and restore the obstacle, start rebuilds the row and then
 * reveals it, and each press goes to compareButton. LoadContent must run before the first row is
 * built, because the layout reads the sprite width. A sequence whose order is above zero ignores
 * presses until the previous sequence in the generator has used its obstacle.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using Microsoft.Xna.Framework.Content;
using DreamEngine;
using SelnoVia.Tools;
using SelnoVia.MiniGames.PooPatrol;

namespace SelnoVia.MiniGames.Poodamonium
{
	public class ButtonSequence
	{
		Vector2 position;
		int length;
		int currentButton;

		List<Button> buttons = new List<Button>();

		public int CurrentButton { get { return currentButton; } }
		public bool IsObstacleUsed { get { return obstacle.IsUsed; } }
		public List<Button> Buttons { get { return buttons; } }

		Random rand;

		Player player;

		Obstacle obstacle;

		bool noButtons;
		bool isIncorrectButton;

		ButtonSequenceGenerator generator;

		int order;

		int width;

		SpriteSheet globalSprites;

		public ButtonSequence(Vector2 position, int length, Random rand, Player player, ButtonSequenceGenerator generator, int order)
		{
			this.order = order;
			this.generator = generator;

			this.rand = rand;

			this.position = position;

			this.length = length;

			// Input runs backwards, so the last button is the first one to match.
			this.currentButton = length - 1;

			this.player = player;

			obstacle = new Obstacle(position, rand, player);

			player.OnReset += resetSequence;
			// OnStart handlers run in the order they were added, so a fresh row exists before
			// showSequence reveals it.
			player.OnStart += resetButtons;
			player.OnStart += showSequence;
			player.OnObstacleCollide += resetSequence;
			player.OnButtonPressed += compareButton;
		}

		public void LoadContent(SpriteSheet globalSprites, SpriteSheet sprites, Dictionary<int, SpriteSheet> spriteAnimations, string contentRoot, ContentManager content)
		{
			this.globalSprites = globalSprites;

			width = globalSprites.SourceRectangle("button0").Width;

			obstacle.LoadContent(content, sprites, spriteAnimations);

			createButtons();
		}

		/// <summary>
		/// Lays the buttons out from position.X + 20, each one width + 5 further along; with X =
		/// 100 and width 40 they sit at 120, 165 and 210. Ids in 0..3 never repeat inside a group
		/// of four and never equal the previous id, even across groups, so the retry loop always
		/// has a free id.
		/// </summary>
		private void createButtons()
		{
			List<int> ids = new List<int>();

			int posX = (int)position.X + 20;

			int prevId = -1;

			for (int i = 0; i < length; i++)
			{
				if (ids.Count == 4)
				{
					ids.Clear();
				}

				int id = rand.Next(0, 4);

				bool makeNewID = true;

				while (makeNewID)
				{
					makeNewID = false;
					foreach (int buttonId in ids)
					{
						if (buttonId == id)
						{
							makeNewID = true;
							id = rand.Next(0, 4);
							break;
						}
					}

					if (id == prevId)
					{
						makeNewID = true;
						id = rand.Next(0, 4);
					}
				}

				ids.Add(id);
				prevId = id;

				buttons.Add(new Button(globalSprites, new Vector2(posX, position.Y), rand, id));

				posX += width + 5;
			}
		}

		/// <summary>
		/// Accepts a press only while Direction is negative and the torch box overlaps the current
		/// button. A match marks that button used and steps back one index, and matching index 0
		/// uses the obstacle. A mismatch fails every unused button and blocks input until
		/// resetSequence runs.
		/// </summary>
		private void compareButton(int buttonId)
		{
			if (order > 0)
			{
				if (!generator.ButtonSequences[order - 1].obstacle.IsUsed)
				{
					return;
				}
			}

			if (!noButtons && !isIncorrectButton)
			{
				if (player.Direction < 0)
				{
					Button btn = buttons[currentButton];
					if (player.TorchBox.Intersects(btn.Box))
					{
						if (btn.Id.Equals(buttonId) && !btn.IsUsed)
						{
							btn.Use(true);
							if (currentButton == 0)
							{
								noButtons = true;

								obstacle.Use();

								SoundPlayer.PlaySound(SoundContent.EventGoodSound);
							}
							else
							{
								SoundPlayer.PlaySound(SoundContent.CorrectButtonSound);
								currentButton--;
							}
						}
						else
						{
							SoundPlayer.PlaySound(SoundContent.EventBadSound);

							isIncorrectButton = true;
							foreach (Button b in buttons)
							{
								if (!b.IsUsed)
								{
									b.Use(false);
								}
							}
						}
					}

				}
			}
		}

		public void Update(GameTime gameTime)
		{
			obstacle.Update();
			foreach (Button button in buttons)
			{
				button.Update(gameTime);
			}

			// If the player's box touches an unused, visible button, every button fails; break
			// keeps this to one sound per frame even when several buttons overlap.
			foreach (Button button in buttons)
			{
				if (button.Box.Intersects(player.Box))
				{
					if (!button.IsUsed)
					{
						if (button.IsVisible)
						{
							SoundPlayer.PlaySound(SoundContent.EventBadSound);

							foreach (Button b in buttons)
							{
								b.Use(false);
							}
							break;
						}
					}
				}
			}
		}

		private void resetSequence()
		{
			resetButtons();

			obstacle.Reset();

			currentButton = length - 1;
			noButtons = false;
			isIncorrectButton = false;
		}

		/// <summary>
		/// Replaces the row with newly randomised ids; it leaves currentButton and the flags alone,
		/// and resetSequence restores those.
		/// </summary>
		private void resetButtons()
		{
			buttons.Clear();
			createButtons();

			foreach (Button button in buttons)
			{
				button.Reset();
			}
		}

		private void showSequence()
		{
			foreach (Button button in buttons)
			{
				button.ShowButton();
			}

			obstacle.Show();
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			obstacle.Draw(spriteBatch, Color.White);

			int count = 0;
			Color buttonColor;
			foreach (Button button in buttons)
			{
				buttonColor = Color.White;
				// Only the button awaiting input is drawn at full colour; the rest are dimmed.
				if (currentButton != count)
				{
					buttonColor = new Color(110, 110, 110, 255);
				}

				button.Draw(spriteBatch, buttonColor);

				count++;
			}
		}

		/// <summary>
		/// Shows the hint arrow only over the current button, and only when the torch reaches it,
		/// no other animation is playing and no wrong press has happened.
		/// </summary>
		public void DrawButtonArrows(SpriteBatch spriteBatch)
		{
			int count = 0;
			foreach (Button button in buttons)
			{
				if (currentButton == count)
				{
					if (player.TorchBox.Intersects(button.Box))
					{
						if (!player.isPlayingOtherAnimation)
						{
							if (!isIncorrectButton)
							{
								button.DrawArrow(spriteBatch);
							}
						}
					}
				}
				count++;
			}
		}

		public void DrawDarkenedObstacles(SpriteBatch spriteBatch)
		{
			obstacle.Draw(spriteBatch, Color.DarkBlue);
		}
	}
}
