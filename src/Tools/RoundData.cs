using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SpriteSheetRuntime;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Tracks per-round results and per-player win counts for one match; one instance covers every
    /// round of the match.
    /// </summary>
    public class RoundData
    {
        int rounds;
        int roundCount;
        int totalRounds;
        /*
         *  SPECIAL MODIFIERS FOR ARRAY NUMBERS.  Since we use the arrays to track player status, these
         *  numbers are equal to player numbers plus the modifier
         */
        const int UNPLAYED = 0;
        const int DRAW = -1;
        public const int LOSS = -2;
        /*
         *  THIS IS THE IDEA OF HOW THIS WORKS.
         *  This is the count of wins, but this doubles as our player information. player numbers are 1 to 4.
         *  Every slot starts at -1, meaning that player is not in the game.  For each player that is in the game,
         *  we set the appropriate index to 0 (available for play).  If this array is referenced, but we go from 1 to 4 for working
         *  this array, we add 1 to the index.  This method is identical for the results array.
         * Initialize our spots that will track the wins of each player
         */
        List<int> winCounts = new List<int>(4);
        //-1 represents no game won (a tie), 0 means game hasn't been played yet.  default loss is -2 
        List<int> results = new List<int>();
        SpriteSheet spriteSheet;
        public int RoundCount { get { return roundCount; } }
        public int Rounds { get { return rounds; } }
        public RoundData(int rounds, int[] playerNumbers)
        {
            this.rounds = rounds;
            totalRounds = rounds;
            // intilize our spots for tracking rounds
            for (int i = 0; i < totalRounds; i++) { results.Add(UNPLAYED); }
            // winCounts is created with capacity 4, so this always fills four slots with DRAW,
            // marking every player absent until the loop below.
            for (int i = 0; i < winCounts.Capacity; i++) { winCounts.Add(DRAW); }
            // mark available slots as a 0
            foreach (int pn in playerNumbers) { if (pn > 0) 
            { 
                // Player numbers are 1 to 4, so pn - 1 is the slot; a player number above 4
                // throws. Zero or negative entries are skipped.
                winCounts[pn - 1] = UNPLAYED; 
            } }
        }
        public void LoadContent(SpriteSheet spriteSheet)
        {
            this.spriteSheet = spriteSheet;
        }
        /*
         *  Get Winners will return the player number (1,2,3,4) of the highest value in winCounts
         *  return the highest counts (a list can return ties).     It will do this by searching the winCounts array adding the index+1 (player numbers) to the list.  
         */
        public List<int> GetWinners()
        {
            List<int> winners = new List<int>();
            // Starting at 0 means absent players (-1) and players with no wins never count, so an
            // empty list comes back when nobody has won.
            int winnerCount = 0;
            //find the winner count
            foreach (int pn in winCounts) { if (pn > 0 && pn > winnerCount) { winnerCount = pn; } }
            //add the who has the winner count
            {
                int x = 0;
                // x is the slot index, so x + 1 is the player number; every player tied at the top
                // count is added.
                foreach (int pn in winCounts) { if (pn == winnerCount && winnerCount > 0) { winners.Add(x + 1); } x++; }
            }
            return winners;
        }
        /*
         * AddWinOrLoseResult records the result of the current round.  If the round has a winner, the win is counted
         *  and the round holds that player number, otherwise the round is marked as a loss (-2).
         */
        public void AddWinOrLoseResult(int playerNumber)
        {
            // Any value of zero or below, not only LOSS, records the round as a loss.
            if (playerNumber > 0)
            {
                winCounts[playerNumber - 1]++;
                // results is indexed by roundCount, so recording after the last round throws
                // because roundCount then equals the list length.
                results[roundCount] = playerNumber;
            }
            else
            {
                results[roundCount] = LOSS;
            }
            // rounds counts down the remaining rounds while roundCount counts up; once rounds
            // reaches 0 neither moves.
            if (rounds > 0) { roundCount++; rounds--; }
        }
        public void AddDrawResult(List<int>players)
        {
            //sanity error check for multiple players that won
            if (players.Count < 2) { throw new Exception("Insufficient players for a draw"); }
            //add the who has the winner count
            foreach(int pn in players) winCounts[pn-1]++;
            // Every drawing player gets a win, but the round itself shows as DRAW rather than a
            // player number.
            results[roundCount] = DRAW;
            if (rounds > 0) { roundCount++; rounds--; }
        }
        /*
         * Draw shows the result of each round: the winner's color, white for a draw, black for a loss and gray if not played yet.
         *  The current round is highlighted.
         */
        public void Draw(SpriteBatch spriteBatch, float alpha)
        {
            Color drawCol = Color.Gray;
            float x = 290;
            float y = 460;
            // Markers run left to right from (290, 460), each spaced the "round" sprite width plus
            // 10 pixels.
            for (int i = 0; i < totalRounds; i++)
            {
                if (results[i] > 0) { drawCol = MiniGame.GetPlayerColor(results[i]); } //wins per round
                else if (results[i] == DRAW) drawCol = Color.White; //draw
                else if (results[i] == LOSS) drawCol = Color.Black; //loss
                else drawCol = Color.Gray; //players not active this round
                // The highlight is drawn first, 8 pixels larger on every side, so the round marker
                // sits on top of it.
                if (i == roundCount)
                {
                    spriteBatch.Draw(spriteSheet.Texture, new Rectangle((int)x - 8, (int)y - 8, spriteSheet.SourceRectangle("round").Width + 16, spriteSheet.SourceRectangle("round").Height + 16),
                                                            spriteSheet.SourceRectangle("round"), new Color(Color.White,alpha));
                }
                spriteBatch.Draw(spriteSheet.Texture, new Vector2(x,y), spriteSheet.SourceRectangle("round"),new Color(drawCol,alpha));

                x += spriteSheet.SourceRectangle("round").Width + 10;
            }
        }
    }
}
