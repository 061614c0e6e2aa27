/*
 * A quiz category that asks which car was seen. It has three navigators, one each for the back,
 * decal and front areas, and each lets the player pick a part. Draw layers the chosen parts onto a
 * wheels-and-body car inside one fixed 255 by 155 box. The constructor creates the navigators.
 * LoadContent must run before Draw, because it gives the navigators their sprite sheets and fills
 * the expected answers in the same Back, Decal, Front order as the navigators.
 */
using System;
using System.Collections.Generic;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using SpriteSheetRuntime;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace SelnoVia.MiniGames.Carnundrum
{
    public class CarCateogry : Category
    {

        SpriteSheet gameSheet;
        List<SpriteSheet> carSheets;
        Vector2 position;

     
        public CarCateogry(Player player, Random rand):base(player, rand)
        {
           
            navigateSound = SoundContent.NavigateSubSound;
            // The navigators and the drawn car box both sit 50 pixels right of and below the
            // player's board position.
            position = player.Position + new Vector2(50, 50);

            navigators.Add(new Navigator(Answers.MAX_PARTS_PER_AREA, position, Answers.Back,rand, player));
            navigators.Add(new Navigator(Answers.MAX_PARTS_PER_AREA, position, Answers.Decal,rand, player));
            navigators.Add(new Navigator(Answers.MAX_PARTS_PER_AREA, position,Answers.Front,rand, player));

            question = "What type of car was it?";
            
        }

        //lets us control the car parts via the navigators rather than having seperate
        //code for drawing rotating
        public void LoadContent(SpriteSheet gameSheet, List<SpriteSheet> carSheets, SoundEffect sound)
        {
            this.gameSheet = gameSheet;
            this.carSheets = carSheets;

            
            navigators[0].LoadContent(gameSheet, sound, carSheets, "2");
            navigators[1].LoadContent(gameSheet, sound, carSheets, "1");
            navigators[2].LoadContent(gameSheet, sound,carSheets, "3");

            
            // Added in the same order as the three navigators created in the constructor.
            answers.Add(Answers.Back);
            answers.Add(Answers.Decal);
            answers.Add(Answers.Front);


        }

        public override void Draw(SpriteBatch spriteBatch, SpriteSheet gameSheet)
        {
            Rectangle box = new Rectangle((int)position.X, (int)position.Y, 255, 155);
            
            //car wheels
            spriteBatch.Draw(carSheets[Answers.Wheels].Texture, box, carSheets[Answers.Wheels].SourceRectangle("0"), Color.White);

            Color carColor = Color.DarkGray;
            // The body turns from dark grey to white when the inherited index is 1 or the second
            // navigator has been marked.
            if(index == 1 || navigators[1].WasMarked)
            {
                carColor = Color.White;

            }
                
            spriteBatch.Draw(gameSheet.Texture, box, gameSheet.SourceRectangle("car"), carColor);


            // The offsets step 80 pixels apart so the three part selectors spread across the box.
            navigators[0].Draw(spriteBatch, box, new Vector2(50, 80));
            navigators[1].Draw(spriteBatch, box, new Vector2(130, 80));
            navigators[2].Draw(spriteBatch, box, new Vector2(210, 80));


            DrawQuestion(spriteBatch, 10, gameSheet);



           
        }
    }
}
