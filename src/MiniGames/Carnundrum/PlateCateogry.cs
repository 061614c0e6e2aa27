/*
 * Builds a multiple-choice number-plate question. The constructor makes six distinct wrong plate
 * numbers, inserts the correct one at a random index, and records that index both as the answer
 * and in a Navigator. LoadContent must run before Draw, because it hands the plate list and font
 * to that navigator, which Draw then renders along with the question text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SpriteSheetRuntime;
using SelnoVia;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// <summary>
    /// Represents category where the users choose an plate
    /// </summary>
    public class PlateCateogry : Category
    {
        private SpriteSheet gameSheet;

        private Vector2 position;
        private List<int> plateNumbers = new List<int>();
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="player">Player to correct plate for</param>
        /// <param name="rand">Randomness to generate incorrect choices</param>
        public PlateCateogry(Player player, Random rand) : base(player, rand)
        {
            navigateSound = SoundContent.NavigateSubSound;
            position = player.Position + new Vector2(-15, 70);
            pointsPerAnswer = 20;

            for (int i = 0; i < 6; i++)
            {
                bool again = false;
                // Each rand.Next(4, 10) returns 4 to 9, so a decoy is a product from 16 to 81; for
                // example, 6 × 7 = 42.
                int next = rand.Next(4, 10) * rand.Next(4, 10);
                if (next == Answers.NumberPlateDigits) again = true;
                if (!again)
                {
                    foreach (var p in plateNumbers)
                    {
                        if (next == p)
                        {
                            again = true;
                            break;
                        }
                    }
                }
                // A decoy equal to the real plate or to an earlier decoy is rejected, and stepping
                // i back retries that slot, so the list ends with exactly six distinct wrong
                // numbers.
                if (again)
                {
                    i--;
                    continue;
                }
                plateNumbers.Add(next);
            }

            int rightIndex = rand.Next(0, Answers.MAX_PLATES);
            // Insert shifts the later decoys to the right, so index rightIndex holds the correct
            // plate; with rightIndex 2 the list reads decoy, decoy, correct, decoy and so on.
            plateNumbers.Insert(rightIndex, Answers.NumberPlateDigits);
            answers.Add(rightIndex);
            navigators.Add(new Navigator(Answers.MAX_PLATES, position, rightIndex, rand, player));
            question = "Which numberplate?";
            
        }

        /// <summary>
        /// Loads the content of the object
        /// </summary>
        /// <param name="gameSheet">To load content with</param>
        /// <param name="plateFont">for the plate</param>
        /// <param name="sound">Sound of navigator</param>
        public void LoadContent(SpriteSheet gameSheet, SpriteFont plateFont, SoundEffect sound)
        {
            this.gameSheet = gameSheet;
            navigators[0].LoadContent(gameSheet, sound, "numberplate", plateNumbers, plateFont);
        }

        /// <summary>
        /// Draws the object
        /// </summary>
        /// <param name="spriteBatch">To draw with</param>
        public override void Draw(SpriteBatch spriteBatch, SpriteSheet gameSheet)
        {
            navigators[0].Draw(spriteBatch, new Vector2(50, 50), new Vector2(190, 70));
            DrawQuestion(spriteBatch, 35, null);
        }
    }
}
