using Microsoft.Xna.Framework;       
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content; 
using System;

namespace SelnoVia.MiniGames.PooPatrol
{
    public class Bin
    {
        Rectangle box;
        Random rand;
        Texture2D texture; //texture of the bin
        Vector2 position; //position of the bin

        //some getters/setters

        public Rectangle Box
        {
            get { return box; }
        }

        /// <summary>
        /// The Random is shared with the caller, so bins created at the same moment do not repeat
        /// the same sequence.
        /// </summary>
        public Bin(Random rand)
        {
            this.rand = rand;
        }

        public void LoadContent(ContentManager content, Rectangle world)
        {
            texture = content.Load<Texture2D>("PooPatrol/Textures/Environment/bin"); //loading sprite 

            // Width and Height are used as the exclusive end coordinates here, not as sizes. Next
            // throws if either end is below its start.
            position = new Vector2(
                           rand.Next(
                world.X,
                world.Width), //using the rectangle world has the end coordinate/dimensions as its width
                           rand.Next(
                world.Y, world.Height)); 

    
           // The box keeps the texture's full size, so the bin can reach past the world's right
           // and bottom edges.
           box = new Rectangle(
            (int)position.X,
            (int)position.Y,
            texture.Width,
            texture.Height); //getting the bounding box of the bin
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, Color.White); //drawing with no texture effects.
        }
    }
}
