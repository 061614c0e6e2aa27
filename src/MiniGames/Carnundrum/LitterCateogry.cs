/*
 * Answer category for the litter question. It lines up four navigators for glass, metal, paper and
 * plastic in a row beside the player and asks "What was dumped?". The navigators, their sprite
 * names in LoadContent, the answers list and the Draw offsets all share one index order, 0 for
 * glass through 3 for plastic, so reordering one of them means reordering all.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DreamEngine;

using SpriteSheetRuntime;

using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Carnundrum
{
    public class LitterCateogry : Category
    {
        private Vector2 position;

        public LitterCateogry(Player player, Random rand)
            : base(player, rand)
        {

            // Horizontal spacing between navigators. With gap stepping 70, 140 and 210, the four
            // sit at x offsets 0, 70, 140 and 210 from position.
            int sizeGap = 70;
			
			int gap = sizeGap;
            position = player.Position + new Vector2(48, 70);


            navigateSound = SoundContent.NavigateSubSound;

            navigators.Add(new Navigator(Answers.MAX_LITTER_PER_TYPE, position, Answers.Glass, rand, player));
            navigators.Add(new Navigator(Answers.MAX_LITTER_PER_TYPE, position + new Vector2(gap, 0), Answers.Metal, rand, player));
            gap += sizeGap;

            navigators.Add(new Navigator(Answers.MAX_LITTER_PER_TYPE, position + new Vector2(gap, 0), Answers.Paper, rand, player));
            gap += sizeGap;
           
            navigators.Add(new Navigator(Answers.MAX_LITTER_PER_TYPE, position + new Vector2(gap, 0), Answers.Plastic, rand, player));

            question = "What was dumped?";
        }

        /// <summary>
        /// Each call appends the four answers again, so a second call would list them twice.
        /// </summary>
        public void LoadContent(SpriteSheet gameSheet, SpriteSheet wfSheet, SoundEffect sound)
        {
            navigators[0].LoadContent(gameSheet, wfSheet, sound, "glassp");
            navigators[1].LoadContent(gameSheet, wfSheet, sound, "metalp");
            navigators[2].LoadContent(gameSheet, wfSheet, sound, "paperp");
            navigators[3].LoadContent(gameSheet, wfSheet, sound, "plasticp");

            answers.Add(Answers.Glass);
            answers.Add(Answers.Metal);
            answers.Add(Answers.Paper);
            answers.Add(Answers.Plastic);

        }

        public override void Draw(SpriteBatch spriteBatch, SpriteSheet gameSheet)
        {
            navigators[0].Draw(spriteBatch, new Vector2(13, 30), new Vector2(25, 70));
            navigators[1].Draw(spriteBatch, new Vector2(13, 40), new Vector2(25, 70));
            navigators[2].Draw(spriteBatch, new Vector2(0, 34), new Vector2(25, 70));
            navigators[3].Draw(spriteBatch, new Vector2(13, 30), new Vector2(25, 70));

            DrawQuestion(spriteBatch, 45, gameSheet);
        }
    }
}
