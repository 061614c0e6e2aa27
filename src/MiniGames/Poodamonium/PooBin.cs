using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using System.Collections.Generic;
namespace SelnoVia.MiniGames.Poodamonium
{
    /// <summary>
    /// A poo and bin that forces the player to 
    /// do a button bash when on either. If the 
    /// button bash is unsuccessful then the 
    /// player resets to their first point.
    /// </summary>
    public class PooBin : IAnimationAction
    {
        private Player player;
        private Rectangle pooBox;
        private Rectangle binBox;
        private Vector2 pooPosition;
        private Vector2 binPosition;
        private SpriteSheet spriteSheet;
        private List<Rectangle> collidables;
        private ButtonBash buttonBash;
        private ShimmerEffect pooShimmer;
        private List<Texture2D> pooTextures;
        public ButtonBash ButtonBash
        {
            get { return buttonBash; }
        }
        private int pooIndexCount = 2;
        private bool previousCollisionState;
        private bool hidePoo;
        private bool isPooCollected;
        private Animation binAnim;
        private Animation pickPooAnim;
        private bool isBinAction;

        /// <summary>
        /// Each player has their own bin and poo. rand is shared with the button bash.
        /// </summary>
        public PooBin(Player player, Vector2 binPosition, Vector2 pooPosition, System.Random rand)
        {
            this.player = player;
            this.binPosition = binPosition;
            this.pooPosition = pooPosition;
            buttonBash = new ButtonBash(rand, player);
            collidables = new List<Rectangle>();
            pooTextures = new List<Texture2D>();
            pooShimmer = new ShimmerEffect(0, 20, 0.01f, 0.5f);
            pooShimmer.Run();
        }

        /// <summary>
        /// Load the content for the bin and the poo.
        /// </summary>
        /// <param name="spriteSheet">The sprite sheet that contains the bin and poo graphics</param>
        /// <param name="content">The content manager that will load the font and poo textures</param>
        public void LoadContent(SpriteSheet spriteSheet, SpriteSheet globalSprites, Dictionary<int, SpriteSheet> spriteAnimations, ContentManager content)
        {
            // Keys 3 and 5 of spriteAnimations must hold the bin and pick-up sheets.
            binAnim = new Animation(spriteAnimations[PoodamoniumGame.BIN], 26, 30, "bin1", false);
            pickPooAnim = new Animation(spriteAnimations[PoodamoniumGame.POO_PICK], 26, 30, "pp1", false);
            this.spriteSheet = spriteSheet;
            // The collision boxes take their size from the atlas at load time. Poo uses the "poo0"
            // frame, even though later textures are drawn from the texture list.
            addSpriteSheetBox(ref binBox, binPosition, "bin");
            addSpriteSheetBox(ref pooBox, pooPosition, "poo0");
            buttonBash.LoadContent(globalSprites, content.Load<SpriteFont>("Fonts/menufont"), content);
            pooShimmer.LoadContent(content);
            for (int i = 0; i < 3; i++)
            {
                pooTextures.Add(content.Load<Texture2D>("Poodamonium/Textures/poo" + i));
            }
        }

        /// <summary>
        /// Adds a sprite's dimensions and a position to a box.
        /// </summary>
        /// <param name="box">The box that will be added too.</param>
        /// <param name="boxPosition">The position that the box will reside at.</param>
        /// <param name="name">The name of the sprite in the atlas.</param>
        private void addSpriteSheetBox(ref Rectangle box, Vector2 boxPosition, string name)
        {
            box = new Rectangle(0, 0, spriteSheet.SourceRectangle(name).Width, spriteSheet.SourceRectangle(name).Height);
            RectangleExtensions.SetRectanglePosition(ref box, boxPosition);
            collidables.Add(box);
        }

        /// <summary>
        /// Updates the player's collisions with the poo and the bin.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public void Update(GameTime gameTime)
        {
            //Check if the player is colliding
            bool collisionResult = false;
            foreach (Rectangle box in collidables)
            {
                Rectangle playerBox = player.Box;
                if (playerBox.Intersects(box))
                {
                    collisionResult = true;
                    break;
                }
            }
            pooShimmer.Update(gameTime);
            {
                bool sendMove = false;
                // Acts only on the frame where contact with either box starts or ends, so standing
                // on a box does not re-trigger its animation.
                if (previousCollisionState != collisionResult) { sendMove = true; }
                if (sendMove)
                {
                    Rectangle playerBox = player.Box;
                    if (!hidePoo && playerBox.Intersects(pooBox))
                    {
                        player.OnPlayOnceAnimation(pickPooAnim, SpriteEffects.None, this, RunType.WithPoo);
                    }
                    if (player.Box.Intersects(binBox))
                    {
                        if (isPooCollected)
                        {
                            isBinAction = true;
                            player.OnPlayOnceAnimation(binAnim, SpriteEffects.FlipHorizontally, this, RunType.Normal);
                        }
                        else
                        {
                            // Touching the bin without poo just sends the player back to their
                            // start.
                            player.OnGoToEnd();
                            player.OnStart();
                        }
                    }
                }
                buttonBash.Update(gameTime);
                previousCollisionState = collisionResult;
            }
        }

        /// <summary>
        /// Form the player's perspective the poo has
        /// been collected.
        /// </summary>
        public void DoAction()
        {
            // Called when a play-once animation ends. isBinAction tells whether the animation was
            // the bin drop or the poo pickup.
            if (isBinAction)
            {
                if (isPooCollected)
                {
                    player.OnScore();
                    SoundPlayer.PlaySound(SoundContent.ScorePlusSound);
                    isPooCollected = false;
                }
                player.OnGoToEnd();
                player.OnStart();
                isBinAction = false;
            }
            else
            {
                // pooIndexCount goes 2, 1, 0 as poo is collected, selecting a smaller texture each
                // time; the pickup after it reaches 0 hides the poo.
                if (pooIndexCount > 0) { pooIndexCount--; }
                else { hidePoo = true; }
                isPooCollected = true;
                player.OnReset();
                player.OnCarryPoo();
            }
        }

        /// <summary>
        /// Draws the bin, the poo and the button bash.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch that will draw the bin and poo.</param>
        public void Draw(SpriteBatch spriteBatch, SpriteFont font, bool isActive, MiniGameScreen.States state)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The shadow is drawn first, offset by (5, -10) at 30% black, so the bin drawn next
            // sits on top of it.
            spriteBatch.Draw(spriteSheet.Texture, binPosition - new Vector2(-5, 10), spriteSheet.SourceRectangle("bin"), new Color(Color.Black, 0.3f));
            spriteBatch.Draw(spriteSheet.Texture, binPosition, spriteSheet.SourceRectangle("bin"), MiniGame.GetPlayerColor(player.PlayerNumber));
            spriteBatch.Draw(spriteSheet.Texture, binPosition + new Vector2(19, 25), spriteSheet.SourceRectangle("label"), Color.White);
            spriteBatch.End();
            if (!hidePoo)
            {
                // The poo texture is chosen by pooIndexCount, which stays within the three loaded
                // textures.
                pooShimmer.Draw(spriteBatch, pooTextures[pooIndexCount], pooPosition);
            }

            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            buttonBash.Draw(spriteBatch);
            spriteBatch.End();
        }
    }
}
