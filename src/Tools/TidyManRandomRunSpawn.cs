/*
 * Runs background characters across the screen at random times, speeds, directions and tints. Each
 * added sprite owns one slot in a set of parallel lists that share the same index, so AddSprite
 * and ClearSprites touch every list together. LoadContent fills a shared queue with three run
 * animations. A sprite starts a run only by taking one from the queue and returns it once it
 * leaves the range, so after one LoadContent call at most three sprites run at once.
 */
using System.Collections.Generic;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
	public class TidyManRandomRunSpawn
	{
		private const float MIN_SPEED = 2.0f;
		private const float MAX_SPEED = 5.0f;
		private const int MIN_MIN_TIME = 3;
		private const int MAX_MIN_TIME = 6;
		private const int MIN_MAX_TIME = 8;
		private const int MAX_MAX_TIME = 15;
		Queue<Animation> runAnimationsQueue;
		List<Sprite> runSprites;
		List<Vector2> runSpritesPosition;
		List<Timer> runSpritesTimer;
		List<int> runSpritesSpawnTime;
		List<int> runSpritesDirection;
		List<float> runSpritesSpeed;
		List<Color> runSpritesColor;
		/// <summary>
		/// These are direction multipliers: 1 moves right and -1 moves left.
		/// </summary>
		int[] directions = { 1, -1 };
		System.Random rand;

		public TidyManRandomRunSpawn()
		{
			rand = new System.Random();
			runAnimationsQueue = new Queue<Animation>();
			runSprites = new List<Sprite>();
			runSpritesPosition = new List<Vector2>();
			runSpritesTimer = new List<Timer>();
			runSpritesSpawnTime = new List<int>();
			runSpritesDirection = new List<int>();
			runSpritesSpeed = new List<float>();
			runSpritesColor = new List<Color>();
		}

		public void LoadContent(ContentManager content)
		{
			runAnimationsQueue.Enqueue(new Animation(GameContent.NormalRunSheet, 20, 30, "run1", true));
			runAnimationsQueue.Enqueue(new Animation(GameContent.PooRunSheet, 21, 20, "prun1", true));
			runAnimationsQueue.Enqueue(new Animation(GameContent.ScaredRunSheet, 20, 30, "srun1", true));
		}

		private int getSpawnTime()
		{
			// Random.Next excludes its upper bound, so the lower limit is 3 to 5 and the upper
			// limit is 8 to 14. A wait is therefore 3 to 13 seconds; for example, limits of 4 and
			// 10 give 4 to 9.
			return rand.Next(rand.Next(MIN_MIN_TIME, MAX_MIN_TIME), rand.Next (MIN_MAX_TIME, MAX_MAX_TIME));
		}

		private Color getRandomColor()
		{
			List<float> rgb = new List<float>();
			for (int i = 0; i < 3; i++)
			{
				// Each channel falls between 0.1 and 0.95, the bounds passed to RandomBetween.
				rgb.Add(CalculationHelper.RandomBetween(0.1f, 0.95f, rand));
			}
			return new Color(rgb[0], rgb[1], rgb[2]);
		}

		public void AddSprite(Sprite sprite, float posY)
		{
			runSprites.Add(sprite);
			runSpritesPosition.Add(new Vector2(0, posY));
			runSpritesSpawnTime.Add(getSpawnTime());
			runSpritesSpeed.Add(CalculationHelper.RandomBetween(MIN_SPEED, MAX_SPEED, rand));
			runSpritesDirection.Add(directions[rand.Next(0, 2)]);
			runSpritesColor.Add(getRandomColor());
			var timer = new Timer();
			// The timer starts at once, so the sprite's first spawn wait counts from the moment it
			// is added.
			timer.Start();
			runSpritesTimer.Add(timer);

		}
		public void ClearSprites()
		{
			runSprites.Clear();
			runSpritesPosition.Clear();
			runSpritesTimer.Clear();
			runSpritesSpawnTime.Clear();
			runSpritesDirection.Clear();
			runSpritesSpeed.Clear();
			runSpritesColor.Clear();
		}

		public void Update(GameTime gameTime)
		{
			updateAnimations(gameTime);
		}

		private void updateAnimations(GameTime gameTime)
		{
			int i = 0;
			float previousPositionX;
			foreach(Sprite sprite in runSprites)
			{
				// X is read before any respawn reset, so the range test below judges where the
				// sprite stood at the start of this update.
				previousPositionX = runSpritesPosition[i].X;
				sprite.Update(gameTime);
				runSpritesTimer[i].Update(gameTime);
				//logic for spawning new sprite
				if(runSpritesTimer[i].Seconds > runSpritesSpawnTime[i] && runAnimationsQueue.Count > 0)
				{
					runSpritesTimer[i].Reset();
					runSpritesDirection[i] = directions[rand.Next(0, 2)];
					runSpritesSpeed[i] = CalculationHelper.RandomBetween(MIN_SPEED, MAX_SPEED, rand);
					runSpritesColor[i] = getRandomColor();
					//new entry point adjusts to direction
					if(runSpritesDirection[i] > 0) {
						runSpritesPosition[i] = new Vector2(-100.0f, runSpritesPosition[i].Y);
					} else {
						runSpritesPosition[i] = new Vector2(1300f, runSpritesPosition[i].Y);
					}
					sprite.Play(runAnimationsQueue.Dequeue());
				}
				if(previousPositionX > 1400 || previousPositionX < -200)
				{
					// The animation goes back to the queue before Play(null) stops the sprite;
					// otherwise it would be lost from the pool.
					runAnimationsQueue.Enqueue(sprite.CurrentAnimation);
					sprite.Play(null); //stops the animation once outside the range
					//reset position to original point
					runSpritesPosition[i] = new Vector2(0, runSpritesPosition[i].Y);
					runSpritesSpawnTime[i] = getSpawnTime();
					runSpritesTimer[i].Start();
				}
				// The sprite moves speed pixels per update, not scaled by elapsed time, so a speed
				// of 3 covers 1400 pixels in about 467 updates.
				if (sprite.CurrentAnimation != null) {
					runSpritesPosition[i] += new Vector2(runSpritesSpeed[i] * runSpritesDirection[i], 0);
				}
				i++;
			}
		}

		public void DrawAnimations(SpriteBatch spriteBatch) {
			int i = 0;
			SpriteEffects flip;
			foreach(Sprite sprite in runSprites) {
				flip = SpriteEffects.None;
				// Sprites moving right are drawn mirrored.
				if(runSpritesDirection[i] > 0){
					flip = SpriteEffects.FlipHorizontally;
				}
				sprite.Draw(spriteBatch, runSpritesPosition[i], runSpritesColor[i], flip);
				i++;
			}
		}

		/// <summary>
		/// This works like the overload above, but one caller-given tint replaces each sprite's
		/// random color.
		/// </summary>
		public void DrawAnimations(SpriteBatch spriteBatch, Color color)
		{
			int i = 0;
			SpriteEffects flip;
			foreach (Sprite sprite in runSprites)
			{
				flip = SpriteEffects.None;
				if (runSpritesDirection[i] > 0)
				{
					flip = SpriteEffects.FlipHorizontally;
				}
				sprite.Draw(spriteBatch, runSpritesPosition[i], color, flip);
				i++;
			}
		}

		public void DrawAnimationShadows(SpriteBatch spriteBatch) {
			int i = 0;
			SpriteEffects flip;
			foreach(Sprite sprite in runSprites) {
				flip = SpriteEffects.None;
				if(runSpritesDirection[i] > 0) {
					flip = SpriteEffects.FlipHorizontally;
				}
				// Shadows are drawn 15 pixels above each sprite in 30 percent black.
				sprite.Draw(spriteBatch, runSpritesPosition[i] + new Vector2(0f, -15f), new Color(Color.Black, 0.3f), flip);
				i++;
			}
		}
	}
}
