/*
 * Moves, recolours and resets one square avatar through three public delegates, each wired in the
 * constructor to a private handler, so code holding the Player can invoke them or add handlers of
 * its own. The input object and the effects manager are both built with a reference to this
 * Player. loadContent must run before draw, because draw uses the pixel texture, font and effects
 * it loads. Each update advances input and effects; draw then renders the label, the avatar square
 * and the colour-change effect.
 */
using DreamEngine;
using SelnoVia.Tools;
using SelnoVia.Tools.InputEvents;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.MiniGames.SampleGame
{
    public class Player
    {
        // TEXTURES
        Texture2D pixel;
        SpriteFont font;

        // INPUT
        Input sampleInput;

        // SOUND
        SoundEffect soundEffect;

        // EFFECTS
        PlayerEffectsManager effects;

        Rectangle avatarBox;
        System.Random rand = new System.Random();

        Vector2 avatarPosition;
        Color avatarColor = Color.Black;

        // channel stuff
        public delegate void PlayerAction(Vector2? force);
        /// <summary>
        /// Each delegate takes a nullable vector, but only move reads it; the colour and reset
        /// handlers ignore the argument.
        /// </summary>
        public PlayerAction movePlayer;
        public PlayerAction changePlayerColor;
        public PlayerAction resetAvatar;

        public Player(ScreenManager screenManager, int pNumber)
        {
            sampleInput = new Input(pNumber, this);
            avatarBox = new Rectangle(0, 0, 50, 50);
            effects = new PlayerEffectsManager(screenManager, this);
            movePlayer += move;
            changePlayerColor += changeColor;
            resetAvatar += reset;
        }

        public void loadContent(ContentManager content, SpriteFont font)
        {
            pixel = content.Load<Texture2D>("Textures/Misc/pixel");
            soundEffect = content.Load<SoundEffect>("Sound/effect");
            effects.LoadContent(content);
            this.font = font;
        }

        // CHANNEL

        private void move(Vector2? force)
        {
            int offsetValue = 20;
            // force must be non-null, because Value is read without a check; with force (1, 0.5)
            // the avatar moves 20 right and 10 up.
            avatarPosition.X += force.Value.X * offsetValue;
            // Y is subtracted because screen Y grows downward, so a positive force Y moves the
            // avatar up.
            avatarPosition.Y -= force.Value.Y * offsetValue;
        }

        private void changeColor(Vector2? force)
        {
            // Each channel is a random float in [0, 1), so each press gives a new opaque colour.
            avatarColor = new Color((float)rand.NextDouble(), (float)rand.NextDouble(), (float)rand.NextDouble());
            SoundPlayer.PlaySound(soundEffect);
            sampleInput.RumblePadOverTime(.1f, .1f, 1f);
        }

        private void reset(Vector2? position)
        {
            // The argument is ignored, and the avatar always returns to the origin.
            this.avatarPosition = Vector2.Zero;
        }

        // --------------------
        // UPDATE AND DRAW
        // -------------------
        #region "Update And Draw"

        public void update(GameTime gameTime)
        {
            sampleInput.Update(gameTime);
            effects.Update(gameTime);
        }

        public void draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // The label sits 60 pixels right of the avatar, clear of its 50-pixel-wide square.
            spriteBatch.DrawString(font, "Sample Game!..Press 'A' and move!", this.avatarPosition + new Vector2(60, 5), avatarColor);
            spriteBatch.Draw(pixel, this.avatarPosition, avatarBox, avatarColor);
            effects.GetEffect(PlayerEffectsManager.COLOUR_CHANGE).Draw(spriteBatch, gameTime);
        }

        #endregion
    }
}
