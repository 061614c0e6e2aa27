using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SelnoVia.Tools
{
    public class MiniGameStats
    {
        private List<string> categories = new List<string>();
        private List<List<string>> statCollections = new List<List<string>>();

        public MiniGameStats()
        {
        }
        //this is used to add headings for the stats that are retrieved from players at the end of a minigame
        public void AddCategory(string category)
        {
            // Caps the label at 10 characters so it fits in the 300-pixel gap before the first
            // player column at x = 400.
            if (category.Length > 10)
            {
                throw new Exception("Category label is too long");
            }

            // Labels are numbered from 1 in the order added, so "Score" added first becomes "1
            // Score :".
            categories.Add((categories.Count + 1).ToString() + " " + category + " :");
        }

        //this is used to pass in an array of stats that relate to the categories defined above, in the order they are defined
        public void AddStats(List<string> stats)
        {
            // Each stats list must have exactly one entry per category already added, so every
            // category must be added before any stats.
            if (stats.Count != categories.Count)
            {
                throw new Exception("List contains an invalid number of stats");
            }

            // Each call adds one player column, and columns are numbered in call order.
            statCollections.Add(stats);
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
           // Rows start at y = 100 and step 50 pixels, so a stat lines up with its category label
           // on the same row.
           int height = 100;

            // draw the categories

            foreach(string category in categories)
            {
                spriteBatch.DrawString(font, category, new Vector2(100, height), Color.Black);
                height += 50;
            }

            // draw the stats for each player that was part of the minigame
            int playerIndex = 1;
            // Player columns start at x = 400 and step 200 pixels, so the third player is drawn at
            // x = 800.
            int indent = 400;

            foreach (List<string> list in statCollections)
            {
                height = 100;
                // The player heading sits at y = 50, one row above the first category.
                spriteBatch.DrawString(font, "Player " + playerIndex, new Vector2(indent, 50), Color.Black);

                foreach (string stat in list)
                {

                    spriteBatch.DrawString(font, stat, new Vector2(indent,height), Color.Black);
                    height += 50;
                }

                indent += 200;
                playerIndex++;
            }
        }
    }
}
