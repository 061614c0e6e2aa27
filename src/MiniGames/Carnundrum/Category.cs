/*
 * Holds one quiz category for a single player: a row of Navigator choices, the correct answer for
 * each, and the input handlers that move between and change them. SubscribeEvents must run after
 * navigators is filled, because it selects the first one and hooks the player's direction and
 * button events. Pressing A freezes input and starts the timer. Update then marks each navigator
 * right or wrong in turn, scores the matching ones, and finally calls the player's OnNextCategory.
 */
using System.Collections.Generic;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using System;

namespace SelnoVia.MiniGames.Carnundrum
{
	public abstract class Category
	{
		public string Summary { get { return summary; } }
			string summary = "";

		Player player;
			Timer timer = new Timer();

		bool isShowQuestion = true;
		protected Random rand;

		public List<int> GetAnswers{ get { return answers; } }
		public List<Navigator> Navigators { get { return navigators; } }

		public bool IsShowQuestion
		{
			get
			{
				return isShowQuestion;
			}
		}

		public int Index
		{
			get
			{
				return index;
			}
		}

		protected List<int> answers = new List<int>();
		protected List<Navigator> navigators = new List<Navigator>();

		//indicates which bar or arrow is presently selected
		int evaluationIndex;
		/// <summary>
		/// The A button sets isEvaluating, which blocks further navigation and switching.
		/// evaluationIndex counts through the navigators while they are being scored.
		/// </summary>
		bool isEvaluating;
		protected int pointsPerAnswer = 10;
		protected string question = "";
			float interval = 0.35f;

		TimedColorFeedback leftArrow, rightArrow;
		Color leftColor, rightColor;
		protected int index;
		protected SoundEffect navigateSound;

		public Category(Player player, Random rand)
		{
			leftArrow = new TimedColorFeedback(0.1f, new Color((byte)220, (byte)220, (byte)140));
			rightArrow = new TimedColorFeedback(0.1f, new Color((byte)220, (byte)220, (byte)140));
			this.player = player;
			this.rand = rand;
			timer.IsLooping = true;
		}

		/// <summary>
		/// Register this player's events
		/// </summary>
		public void SubscribeEvents()
		{
			// This throws if navigators is empty, so the list must be filled first.
			navigators[0].Select(true);
			player.OnHorizontalDirection += changeNavigator;
			player.OnVerticalDirection += changeNavigatorSelection;
			player.OnButtonPressed += onEvaluateButtonPressed;

		}

		private void changeNavigator(int direction)
		{
			// With a single navigator there is nothing to switch to, so the arrows don't flash and
			// no sound plays.
			if (navigators.Count > 1 && !isEvaluating)
			{
				if (direction == -1)
				{
					leftArrow.ChangeColor(Color.Black);
				}
				else
				{
					rightArrow.ChangeColor(Color.Black);
				}
				foreach (Navigator nav in navigators)
				{
					nav.Select(false);
				}
				if(navigateSound != null) {
					SoundPlayer.PlaySound(navigateSound);
				}
				// The index wraps around both ends. With three navigators, index 2 plus 1 becomes
				// 0, and index 0 minus 1 becomes 2.
				int lastIndex = navigators.Count - 1;
				int newIndex = index + direction;
				if (newIndex > lastIndex)
				{
					newIndex = 0;
				}
				if (newIndex < 0)
				{
					newIndex = lastIndex;
				}
				index = newIndex;
				navigators[index].Select(true);
			}
			
		}
		private void changeNavigatorSelection(int direction)
		{
			if (!isEvaluating)
			{
				// Vertical input changes the choice inside the current navigator, not which
				// navigator is active.
				navigators[index].Switch(direction);
			}
		}

		private void onEvaluateButtonPressed(int button)
		{
			if (button == (int)GameButtons.A && !isEvaluating)
			{
				foreach (Navigator nav in navigators)
				{
					nav.HideArrows();
				}
				timer.Start();
				isEvaluating = true;
				isShowQuestion = false;
			}
		}

		public void Update(GameTime gameTime)
		{
			leftColor = leftArrow.Update(gameTime);
			rightColor = rightArrow.Update(gameTime);
			foreach (Navigator nav in navigators)
			{
				nav.Update(gameTime);
			}
			timer.Update(gameTime);
			if (isEvaluating)
			{
				// The evaluationIndex == 0 test marks the first navigator on the first update
				// after A is pressed. Each later one waits interval seconds, 0.35 by default.
				if (timer.Seconds > interval || evaluationIndex == 0)
				{
					int lastIndex = navigators.Count - 1;
					timer.Reset();
					if (evaluationIndex > lastIndex)
					{
						player.OnNextCategory();
						return;
					}
					// answers must hold at least one entry per navigator, indexed the same way as
					// navigators.
					if (navigators[evaluationIndex].Index == answers[evaluationIndex])
					{
						player.OnScorePoint(pointsPerAnswer, null);
						navigators[evaluationIndex].Mark(true);
					}
					else
					{
						navigators[evaluationIndex].Mark(false);
					}
					evaluationIndex++;
					if (evaluationIndex > lastIndex)
					{
						// After the last mark the wait grows to one second, so the final result
						// stays visible before the next pass reaches OnNextCategory.
						interval = 1;
					}
				}
			}
		}

		public virtual void Draw(SpriteBatch spriteBatch, SpriteSheet gameSheet)
		{

		}

		protected void DrawQuestion(SpriteBatch spriteBatch, float x, SpriteSheet gameSheet)
		{
			if (isShowQuestion)
			{
				// Everything is placed relative to player.Position. The question sits 230 below
				// it; the arrows sit 130 below at x offsets 20 and 330, rotated by -1.6 and 1.6
				// radians (about a quarter turn each way) around their centers.
				spriteBatch.DrawString(GameContent.GameFont, question, player.Position + new Vector2(x, 230f), Color.White);
				if(gameSheet != null) {
					var arrowDest = new Rectangle(0, 0, GameContent.GlobalSheet.SourceRectangle("choicearrow").Width, 
							GameContent.GlobalSheet.SourceRectangle("choicearrow").Height);
					var position = player.Position + new Vector2(0, 130);
					spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X + 20, position.Y), GameContent.GlobalSheet.SourceRectangle("choicearrow"), leftColor,
						-1.6f, new Vector2(arrowDest.Width / 2, arrowDest.Height / 2), 1.0f, SpriteEffects.None, 0);

					spriteBatch.Draw(GameContent.GlobalSheet.Texture, new Vector2(position.X + 330, position.Y), GameContent.GlobalSheet.SourceRectangle("choicearrow"), rightColor,
						1.6f, new Vector2(arrowDest.Width / 2, arrowDest.Height / 2), 1.0f, SpriteEffects.None, 0);
				}
			}
		}
	}
}
