/*
 * Draws the end-of-game screen from a list of winning player numbers. The outcome (no winner, one
 * winner, or a tie) picks the header, the footer and the sound, and each winner's number image is
 * tinted with MiniGame.GetPlayerColor. LoadContent fills the texture lists in the order the index
 * constants assume, so it must run before Draw. Everything is faded by the alpha passed to Draw.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;

namespace SelnoVia.Tools
{
    public class EndGameDisplay
    {
        /// <summary>
        /// These are index constants into headers and footers. Each value must match the position
        /// of its Add call in LoadContent; for example, FOOTER_ROUND_DRAWN 4 is the fifth footer
        /// loaded.
        /// </summary>
        private const int HEADER_WIN = 0;
        private const int HEADER_LOSE = 1;
        private const int HEADER_DRAW = 2;

        private const int FOOTER_GAME_WON =0;
        private const int FOOTER_GAME_DRAWN = 1;
        private const int FOOTER_GAME_LOST = 2;

        private const int FOOTER_ROUND_WON = 3;
        private const int FOOTER_ROUND_DRAWN = 4;
        private const int FOOTER_ROUND_LOST = 5;


        private  List<Texture2D> headers;
        private  List<Texture2D> footers;
        private List<Texture2D> numbers;
        /// <summary>
        /// Set by the first playSound call and never cleared, so one instance plays only one sound
        /// however many frames Draw runs.
        /// </summary>
        private bool wasSoundPlayed;

        public EndGameDisplay()
        {
            headers = new List<Texture2D>();
            footers = new List<Texture2D>();
            numbers = new List<Texture2D>();
        }

        public void LoadContent(ContentManager content)
        {
            headers.Add(content.Load<Texture2D>("Textures/Endgame/Headers/headerwin"));
            headers.Add(content.Load<Texture2D>("Textures/Endgame/Headers/headerlose"));
            headers.Add(content.Load<Texture2D>("Textures/Endgame/Headers/headerdraw"));

            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footergamewin"));
            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footergamedraw"));
            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footergamelose"));

            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footerroundwin"));
            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footerrounddraw"));
            footers.Add(content.Load<Texture2D>("Textures/Endgame/Footers/footerroundlose"));


            // Draw picks numbers[p - 1] for player p, so these four images cover players 1 to 4.
            numbers.Add(content.Load<Texture2D>("Textures/Endgame/Numbers/0"));
            numbers.Add(content.Load<Texture2D>("Textures/Endgame/Numbers/1"));
            numbers.Add(content.Load<Texture2D>("Textures/Endgame/Numbers/2"));
            numbers.Add(content.Load<Texture2D>("Textures/Endgame/Numbers/3"));

        }

        public void Draw(SpriteBatch spriteBatch,bool isUsingRounds,List<int> winners,float alpha,MiniGameScreen.States state)
        {
            
            // Only the Lost state produces output; any other state draws nothing and leaves
            // wasSoundPlayed untouched.
            if (state == MiniGameScreen.States.Lost)
            {
                Texture2D header = null;
                Texture2D footer = null;
                Dictionary<int, Vector2> numberPos = new Dictionary<int, Vector2>();

                // A null list is treated as an empty one, so it shows the lose header and footer.
                if (winners == null)
                {
                    winners = new List<int>();
                }

                if (winners.Count == 0)
                {
                    header = headers[HEADER_LOSE];
                    playSound(SoundContent.LoseSound);
                }

                if (winners.Count > 1)
                {
                    playSound(SoundContent.LoseSound);
                    header = headers[HEADER_DRAW];
                    // Tied winners are laid out left to right, 120 pixels apart, starting at (430,
                    // 300); winners {2, 4} put player 2 at x 430 and player 4 at x 550.
                    // Dictionary.Add throws if the same player number appears twice.
                    Vector2 pos = new Vector2(430, 300);
                    foreach (int p in winners)
                    {
                        numberPos.Add(p, pos);
                        pos += new Vector2(120, 0);
                    }
                }

                if (winners.Count == 1)
                {
                    playSound(SoundContent.WinSound);
                    header = headers[HEADER_WIN];
                    numberPos.Add(winners[0], new Vector2(600, 300));
                }

                // The three counts are mutually exclusive, so exactly one footer is chosen: the
                // round variants when isUsingRounds is set, otherwise the whole-game variants.
                if (isUsingRounds)
                {
                    if (winners.Count == 0)
                    {
                        footer = footers[FOOTER_ROUND_LOST];
                    }

                    if (winners.Count > 1)
                    {
                        footer = footers[FOOTER_ROUND_DRAWN];
                    }

                    if (winners.Count == 1)
                    {
                        footer = footers[FOOTER_ROUND_WON];
                    }
                }

                else
                {
                    if (winners.Count == 0)
                    {
                        footer = footers[FOOTER_GAME_LOST];
                    }

                    if (winners.Count > 1)
                    {
                        footer = footers[FOOTER_GAME_DRAWN];
                    }

                    if (winners.Count == 1)
                    {
                        footer = footers[FOOTER_GAME_WON];
                    }
                }

                spriteBatch.Draw(header, Vector2.Zero, new Color(Color.White, alpha));
                foreach (KeyValuePair<int, Vector2> kv in numberPos)
                {
                    // new Color(color, alpha) keeps the color from MiniGame.GetPlayerColor and
                    // applies the fade; a player number outside 1 to 4 is out of range for
                    // numbers.
                    spriteBatch.Draw(numbers[kv.Key - 1], kv.Value, new Color(MiniGame.GetPlayerColor(kv.Key), alpha));
                }
                spriteBatch.Draw(footer, Vector2.Zero, new Color(Color.White, alpha));

            }
        }

        private void playSound(SoundEffect sound)
        {
            if (!wasSoundPlayed)
            {
                wasSoundPlayed = true;
                SoundPlayer.PlaySound(sound);
            }
        }

    }
}
