using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;
using SpriteSheetRuntime;

namespace SelnoVia.Tools
{
    /// <summary>
    /// Colour selection shared across pickers: Choices marks which of the six colours are taken, so
    /// two pickers cannot hold the same colour.
    /// </summary>
    public class ColorPicker
    {
        /// <summary>
        /// Static and sized to match colours; a picker releases its slot only when it moves to
        /// another one.
        /// </summary>
        public static bool[] Choices = new bool[6];
        private Vector2 position;
        private int index;
        private Color[] colours;

        /// <summary>
        /// Colours for the arrows to blink when navigating
        /// </summary>
        private Color upColor, downColor;
        private TimedColorFeedback upArrow, downArrow;
        
        public ColorPicker(Vector2 position)
        {
            // -1 means no colour is held, which makes GetColor return white, as happens when all
            // six are already taken.
            index = -1;
            colours = new Color[]{    new Color((byte)89,(byte)135,(byte)212,(byte)255),
                                      new Color((byte)231,(byte)69,(byte)82,(byte)255),
                                      new Color((byte)137,(byte)211,(byte)90,(byte)255),
                                      new Color((byte)229,(byte)222,(byte)71),
                                      new Color((byte)255,(byte)169,(byte)34),
                                      new Color((byte)227,(byte)109,(byte)244)};
            upArrow = new TimedColorFeedback(0.15f, Color.White);
            downArrow = new TimedColorFeedback(0.15f, Color.White);
            this.position = position;

                int indexTracker = 0;
                foreach (bool b in Choices)
                {
                    if (!b)
                    {
                        this.index = indexTracker;
                        // Passing -1 claims the first free slot without releasing any other.
                        changeSelection(-1);//set the selected colour to be the first free colour
                        return;
                    }
                    indexTracker++;
                }
               
        }

        /// <summary>
        /// Returns the selected colour from the colour array
        /// </summary>
        public Color GetColor()
        {
            if (index >= 0)
            {
                return colours[index];
            }
            else
            {
                return Color.White;
            }
        }

        /// <summary>
        /// Changes the selected colour based on the direction of navigation
        /// </summary>
        /// <param name="direction">positive or negative change in index value</param>
        public void Navigate(int direction)
        {
            SoundPlayer.PlaySound(SoundContent.SwitchSound);

            if (direction > 0)
            {
                downArrow.ChangeColor(Color.Gray);
            }
            else
            {
                upArrow.ChangeColor(Color.Gray);
            }
            
        int previousIndex = index;
        int tempIndex = System.Math.Max(index, 0);

        // The second pass wraps round; if every slot is taken neither pass succeeds and the
        // colour stays as it is.
        for (int pass = 0; pass < 2; pass++)
            {
                bool set = false;
                if (direction > 0)
                {
                    // At the last slot the forward search wraps to index 0.
                    if (tempIndex == Choices.Length - 1)
                    {
                        tempIndex = 0;
                    }

                    for (int i = tempIndex; i < Choices.Length; i++)
                    {
                        if (!Choices[i])
                        {
                            this.index = i;
                            set = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (tempIndex == 0)
                    {
                        tempIndex = Choices.Length - 1;
                    }
                    for (int i = tempIndex; i >= 0; i--)
                    {
                        if (!Choices[i])
                        {
                            this.index = i;
                            set = true;
                            break;
                        }
                    }
                }
                if (set)
                    break;

                // The retry starts from the first slot going forward, or from the last going
                // backward.
                tempIndex = 0;
            }
           
            // Releases the old slot and claims the new one; if both are the same, the slot stays
            // marked as taken. A picker that holds no colour and found none stays without one.
            if (index >= 0)
                changeSelection(previousIndex);
        }

        /// <summary>
        /// Changes the selected index of the colours
        /// </summary>
        /// <param name="previousIndex">previously selected index value</param>
        private void changeSelection(int previousIndex)
        {
            //Deselect previous one      
            if (previousIndex >= 0)
                Choices[previousIndex] = false;

            //Select new one
            Choices[index] = true;
        }

        /// <summary>
        /// draw the colour picker arrows
        /// </summary>
        /// <param name="spriteBatch">spritebatch</param>
        /// <param name="gameTime">gametime for effects</param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime, byte alpha)
        {
            // Updating the blink timers inside Draw means an arrow's grey flash fades only while
            // the picker is being drawn.
            upColor = upArrow.Update(gameTime);
            downColor = downArrow.Update(gameTime);
            SpriteSheet gsheet = GameContent.GlobalSheet;
            spriteBatch.Draw(gsheet.Texture, position + new Vector2(67, -10), gsheet.SourceRectangle("choicearrow"), new Color(upColor, alpha));
            // The down arrow reuses the up-arrow sprite flipped vertically, placed 255 units below
            // the up arrow.
            spriteBatch.Draw(gsheet.Texture, position + new Vector2(67, 245), gsheet.SourceRectangle("choicearrow"), new Color(downColor, alpha), 0, Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);

        }
        /// <summary>
        /// draw the colour picker arrows with x offset
        /// </summary>
        /// <param name="spriteBatch">spritebatch</param>
        /// <param name="gameTime">gametime for effects</param>
        /// <param name="x">x offset from drawing position</param>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime, byte alpha, float x)
        {
            upColor = upArrow.Update(gameTime);
            downColor = downArrow.Update(gameTime);
            SpriteSheet gsheet = GameContent.GlobalSheet;
            spriteBatch.Draw(gsheet.Texture, position + new Vector2(x, -10), gsheet.SourceRectangle("choicearrow"), new Color(upColor, alpha));
            spriteBatch.Draw(gsheet.Texture, position + new Vector2(x, 245), gsheet.SourceRectangle("choicearrow"), new Color(downColor, alpha), 0, Vector2.Zero, 1, SpriteEffects.FlipVertically, 0);

        }
    }
}
