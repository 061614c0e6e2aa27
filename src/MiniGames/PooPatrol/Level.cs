/*
 * Builds a play area from a text grid file and draws it. LoadContent must run before Draw. It
 * loads the textures, divides the world texture into 20 by 20 cells, and reads the grid; for each
 * '1' or '2' cell it records the cell corner and a random item position inside that cell. Draw
 * then paints a screen-sized background, the world, a translucent overlay on each used cell, and
 * yellow or red squares for the two item kinds.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace SelnoVia.MiniGames.PooPatrol
{
	public class Level
	{
		private const float DIMENSION = 20;
		private const int MAX_LEVELS = 0;
		List<Vector2> gridZones = new List<Vector2>();
		List<Vector2> gameItems1 = new List<Vector2>();
		List<Vector2> gameItems2 = new List<Vector2>();

		private Texture2D worldTexture;
		private Texture2D outskirtTexture;
		private Texture2D dot;
		private Random rand;
		public PooPatrolInputEvent OnShowPickups;

		private float areaWidth;
		private float areaHeight;

		public Level(Random rand)
		{
			this.rand = rand;
            OnShowPickups += () => {
                return;
            };
		}

		public Rectangle LoadContent(ContentManager content)
		{
			outskirtTexture = content.Load<Texture2D>("PooPatrol/Textures/Environment/grass");
			dot = content.Load<Texture2D>("Textures/Misc/pixel");
			worldTexture = content.Load<Texture2D>("PooPatrol/Textures/Environment/world");

			//load the game world to state
			string path = Path.Combine(StorageContainer.TitleLocation, string.Format("Content/PooPatrol/Levels/pplevel_{0}.txt", 
					rand.Next(0, MAX_LEVELS)));
			List<string> lines = new List<string>();

			using(StreamReader reader = new StreamReader(path))
			{
				string line = reader.ReadLine();
				while(line != null)
				{
					lines.Add(line);
					line = reader.ReadLine();
				}
			}
			bool isNextLine;
			float xPos = 0, yPos = 0;
			// This is integer division: a texture 1280 pixels wide gives cells 64 wide.
			areaWidth = worldTexture.Width / 20;
			areaHeight = worldTexture.Height / 20;
			int lineCounter = 0;
			//create an initialize these models
			foreach(string line in lines)
			{
				isNextLine = false;
				foreach(char c in line)
				{
					// A '-' is an empty cell that only advances xPos. Any other character throws
					// before the line's length is checked.
					if(c.Equals('/') || c.Equals('1') || c.Equals('2') || c.Equals('-'))
					{
						if(c.Equals('/'))
						{
							// A '/' stops reading the line. That line then neither counts as a row
							// nor moves yPos down.
							isNextLine = true;
							break;
						}

						if(c.Equals('1')) {
							// Items stay inside their cell. With 64-wide cells at xPos 128, x is
							// drawn from 128 to 171, leaving room for the 20-pixel square. A cell
							// narrower than DIMENSION makes Random.Next throw.
							float x = rand.Next((int)xPos, (int)xPos + (int)areaWidth - (int)DIMENSION);
							float y = rand.Next((int)yPos, (int)yPos + (int)areaHeight - (int)DIMENSION);
							gameItems1.Add(new Vector2(x, y));
							gridZones.Add(new Vector2(xPos, yPos));
						}
						if(c.Equals('2')) {
							float x = rand.Next((int)xPos, (int)xPos + (int)areaWidth - (int)DIMENSION);
							float y = rand.Next((int)yPos, (int)yPos + (int)areaHeight - (int)DIMENSION);
							gameItems2.Add(new Vector2(x, y));
							gridZones.Add(new Vector2(xPos, yPos));
						}
						xPos += areaWidth;
					} else {
						throw new Exception(string.Format("'{0}', isn't a valid level asset identifier", c));
					}
				}
				if(!isNextLine)
				{
					lineCounter++;
					// Every counted row must be exactly 20 characters long. lineCounter in the
					// message counts only those rows.
					if(line.Length != 20)
					{
						throw new Exception(string.Format("Line {0} must be 20 characters long", lineCounter));
					}
					xPos = 0;
					yPos += areaHeight; //20 rows
				}
			}
			return new Rectangle(0, 0, worldTexture.Width, worldTexture.Height);
		}

		public void Draw(SpriteBatch spriteBatch, Matrix transform)
		{
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
			spriteBatch.Draw(outskirtTexture, new Rectangle(0, 0, 1280, 720), Color.White); //background
			spriteBatch.End();

			// Only this pass uses the caller's transform, so the outskirt image stays fixed on
			// screen while the world moves with the transform.
			spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState, transform);
			spriteBatch.Draw(worldTexture, Vector2.Zero, Color.White);
			foreach(Vector2 v in gridZones)
			{
				spriteBatch.Draw(dot, new Rectangle((int)v.X, (int)v.Y, (int)areaWidth, (int)areaHeight), new Color(Color.LightBlue, 0.5f));
			}
			foreach(Vector2 v in gameItems1)
			{
				spriteBatch.Draw(dot, new Rectangle((int)v.X, (int)v.Y, (int)DIMENSION, (int)DIMENSION), Color.Yellow);
			}
			foreach(Vector2 v in gameItems2)
			{
				spriteBatch.Draw(dot, new Rectangle((int)v.X, (int)v.Y, (int)DIMENSION, (int)DIMENSION), Color.Red);
			}
			spriteBatch.End();
		}
	}
}
