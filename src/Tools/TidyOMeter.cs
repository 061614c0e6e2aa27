/*
 * Shows a 0–100 value as five sprite-sheet blocks of 20 units each, filled left to right, and
 * spawns plus or minus particles at the fill edge when the value rises or falls. Update clamps the
 * new amount and compares it with the previous frame's value. Draw computes the fill edge and
 * stores it in effectPosX, so particles spawned in Update use the edge from the last Draw.
 * Initialize and LoadContent must run first, because they prepare both particle systems and fetch
 * the sheet and the dot texture.
 */
using System.Collections.Generic;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools
{
    public class TidyOMeter
    {
        Texture2D dot;
        Vector2 position;
        SpriteSheetRuntime.SpriteSheet sheet;
        PlusScorePS plusScoreEffect;
        MinusScorePS minusScoreEffect;

        float total;
        float prevTotal;
        float effectPosX;
        /// <summary>
        /// Maps each block's sprite name to the lowest total at which that block starts to fill.
        /// </summary>
        Dictionary<string, int> blocks;
        public float Scale = 1f;

        public TidyOMeter(Vector2 position)
        {
            plusScoreEffect = new PlusScorePS(5);
            minusScoreEffect = new MinusScorePS(5);

            this.blocks = new Dictionary<string, int>();

            int val = 0;
            // Produces block0→0, block1→20, block2→40, block3→60 and block4→80.
            for (int i = 0; i < 5; i++)
            {
                blocks.Add("block" + i, val);
                val += 20;
            }

            this.position = position;
        }

        public void Initialize()
        {
            plusScoreEffect.Initialize();
            minusScoreEffect.Initialize();
        }

        public void LoadContent(ContentManager content)
        {
            plusScoreEffect.LoadContent(content);
            minusScoreEffect.LoadContent(content);
            this.sheet = GameContent.GlobalSheet;
            this.dot = GameContent.Dot;
        }

        public void Update(GameTime gameTime, int amount)
        {
            this.plusScoreEffect.Update(gameTime);
            this.minusScoreEffect.Update(gameTime);
            this.total = amount;
            // For example, 130 becomes 100 and −5 becomes 0, so a rise beyond 100 spawns no
            // particles.
            total = MathHelper.Clamp(total, 0, 100);
            
            // An unchanged total spawns nothing; a rise feeds the plus system and a fall feeds the
            // minus system.
            if (total != prevTotal)
            {
                if (total > prevTotal)
                {
                    this.plusScoreEffect.AddParticles(new Vector2(position.X + effectPosX, position.Y));
                }
                else
                {
                    this.minusScoreEffect.AddParticles(new Vector2(position.X + effectPosX, position.Y));
                }
            }
            
            this.prevTotal = total;
        }

        /// <summary>
        /// Setting both totals means a first Update with the same amount spawns no particles.
        /// </summary>
        public void SetStartingTotal(int amount)
        {
            this.total = amount;
            this.prevTotal = amount;
        }

        public void Draw(SpriteBatch spriteBatch, Color fillColor, float alpha)
        {
            float x = position.X;
            float fillEdgeX = 0;

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            foreach (KeyValuePair<string, int> block in blocks)
            {
                float width = sheet.SourceRectangle(block.Key).Width * Scale;
                float fillerX = 0;
                float height = sheet.SourceRectangle(block.Key).Height * Scale;

                // check here if the color is fully filled... width = sheet.Src.Width
                if (total >= block.Value)
                {
                    float fill = 0;

                    // The block's share as a percentage: with total 50, block2 (40) gets 10/20×100
                    // = 50, and block1 (20) gets 150, capped to 100 below.
                    fill = (total - block.Value) / 20 * 100f;

                    if (fill > 100)
                    {
                        fill = 100;
                    }

                    // A block whose lower bound is above the total keeps fillerX at 0 and shows
                    // empty.
                    fillerX = width / 100f * fill;
                }

                // erase whatever is behind what we are about to draw
                spriteBatch.Draw(dot, new Rectangle((int)x, (int)position.Y, (int)width, (int)height),
                    new Color(Color.White, alpha));

                // draw the fill bit...
                spriteBatch.Draw(dot, new Rectangle((int)x, (int)position.Y, (int)fillerX, (int)height),
                   new Color(new Color(fillColor, 0.9f), alpha));

                // draw the image on 
                spriteBatch.Draw(sheet.Texture, new Rectangle((int)x, (int)position.Y, (int)width, (int)height),
                        sheet.SourceRectangle(block.Key), new Color(Color.LightBlue, alpha));

                // draw the border of the img
                spriteBatch.Draw(sheet.Texture, new Rectangle((int)x, (int)position.Y, (int)width, (int)height),
                    sheet.SourceRectangle("border"), new Color(Color.White, alpha));

                // increase our position x
                x += width + (width / 10);

                // get our exact current width amount
                fillEdgeX += (fillerX) + (total >= block.Value + 20 ? width / 10 : 0); // the width / 10 is the border width after a full block
            }
            // With blocks 40 wide and total 50, the edge is 44 + 44 + 20 = 108: full blocks add
            // their width plus the width/10 gap, and a partial block adds only its fill.
            effectPosX = fillEdgeX;
            spriteBatch.End();
            // The particle systems are drawn after End, outside this Begin/End pair.
            this.plusScoreEffect.Draw(spriteBatch);
            this.minusScoreEffect.Draw(spriteBatch);
        }
    }
}
