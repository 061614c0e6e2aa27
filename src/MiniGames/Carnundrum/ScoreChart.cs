/*
 * Draws one score row per player in the list given to the constructor, stacked 35 pixels apart
 * from the given position; each row is a bar frame, a strip in the player's color three pixels
 * wide per point, and a run icon near the strip's end.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using DreamEngine;
using SpriteSheetRuntime;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Carnundrum
{
    public class ScoreChart
    {
        List<Player> players;
        public ScoreChart(List<Player> players) { this.players = players; }
        public void Draw(SpriteBatch spriteBatch, Vector2 position,SpriteSheet sheet)
        {
            float y = position.Y + 0, x = position.X + 0;


            //draw players 
            foreach(Player p in players)
            {
                //Just rough rectangles.
                spriteBatch.Draw(sheet.Texture,
                    new Vector2(x, y),
                    sheet.SourceRectangle("scorebar"),
                    Color.White);
                spriteBatch.Draw(GameContent.Dot,
                    new Rectangle((int)x+4, (int)y+4, p.Score * 3, 25),
                    MiniGame.GetPlayerColor(p.PlayerNumber));
                // With a score of 10 the strip spans x+4 to x+34 and the icon is drawn from x+18.
                spriteBatch.Draw(sheet.Texture, new Vector2(x + ((p.Score - 4) * 3), y), sheet.SourceRectangle("runicon"), MiniGame.GetPlayerColor(p.PlayerNumber));
                y += 35;
            }
        }
    }
}
