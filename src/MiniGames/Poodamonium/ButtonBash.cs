/*
 * Runs a two-button mashing challenge for one Poodamonium player: two distinct random buttons are
 * shown, each correct pair of presses raises speed, and a timer drains it again. Player events set
 * the state: OnStart picks new buttons, OnCarryPoo enables, OnPlayOnceAnimation disables, and
 * OnButtonPressed feeds checkBash. While enabled, Update decays speed, alternates the highlighted
 * button and stops past x 850, and Draw shows the buttons, an arrow and a speed meter. LoadContent
 * must run before Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;
using SpriteSheetRuntime;
using DreamEngine;

namespace SelnoVia.MiniGames.Poodamonium
{
    public class ButtonBash
    {
        /// <summary>
        /// Seconds between decay steps; each step also takes this value off speed, so speed falls
        /// by roughly 1 per second while enabled.
        /// </summary>
        const float INTERVAL = 0.1f;
        const float MAX_SPEED = 5f;

        Random rand;

        Timer timer;
        Timer bashScaleTimer;

        Player player;
        SpriteSheet spriteSheet;
        SpriteFont font;
        Texture2D dot;
        ButtonUseEffect b1Effect;
        ButtonUseEffect b2Effect;

        int button1;
        int button2;

        int buttonScore;
        /// <summary>
        /// The larger value marks the highlighted button; Update swaps the two values and Draw
        /// places the arrow by them.
        /// </summary>
        float buttonScale1 = 1.15f, buttonScale2 = 1.0f;
        bool enabled;
        int buttonTotal;
        int btnPressedCount;

        float speed;

        int averageCount;
        float average;

        public int Button1
        { get { return button1; } }

        public int Button2
        { get { return button2; } }

        public bool Enabled
        { get { return enabled; } }

        public int BtnPressedCount
        { get { return btnPressedCount; } }

        public ButtonBash(Random rand, Player player)
        {
            this.rand = rand;
            this.player = player;

            timer = new Timer();
            bashScaleTimer = new Timer();
            bashScaleTimer.IsLooping = true;
            timer.IsLooping = true;
            timer.Start();
            bashScaleTimer.Start();

            b1Effect = new ButtonUseEffect();
            b2Effect = new ButtonUseEffect();

            resetButtons();

            player.OnButtonPressed += new Player.OnButtonEvent(checkBash);
            player.OnStart += new Player.OnPlayerEvent(resetButtons);
            // OnStart draws new buttons and also disables the challenge until OnCarryPoo enables
            // it.
            player.OnStart += delegate { enabled = false; };
            player.OnCarryPoo += delegate { enabled = true; };
            player.OnPlayOnceAnimation += delegate { enabled = false; };
        }

        public void LoadContent(SpriteSheet spriteSheet, SpriteFont font, ContentManager content)
        {
            dot = content.Load<Texture2D>("Textures/Misc/pixel");
            b1Effect.LoadContent(spriteSheet);
            b2Effect.LoadContent(spriteSheet);
            this.spriteSheet = spriteSheet;
            this.font = font;
        }

        public void Update(GameTime gameTime)
        {
            b1Effect.Update();
            b2Effect.Update();

            if (enabled)
            {
                bashScaleTimer.Update(gameTime);

                // Every 0.15 s the scales trade places, so the enlarged button alternates.
                if (bashScaleTimer.Seconds > 0.15f)
                {
                    bashScaleTimer.Reset();

                    float temp = buttonScale1;
                    buttonScale1 = buttonScale2;
                    buttonScale2 = temp;
                }

                if (player.Position.X > 850f)
                {
                    enabled = false;
                }

                timer.Update(gameTime);

                if (timer.Seconds > INTERVAL)
                {
                    // The decrement is reported before the clamp below, so this call can see a
                    // value just under zero, such as -0.05 from 0.05.
                    speed -= INTERVAL;
                    player.OnAlterSpeed(speed);

                    timer.Reset();
                }

                // Against that decay, each correct pair adds 0.25, so about four correct pairs a
                // second hold speed steady.
                speed = MathHelper.Clamp(speed, 0.0f, MAX_SPEED);
            }
        }

        private void resetButtons()
        {
            // Next(0, 3) yields 0 to 2; button2 is redrawn until distinct, giving {0,1}, {0,2} or
            // {1,2}.
            button1 = rand.Next(0, 3);
            button2 = rand.Next(0, 3);

            while (button1 == button2)
            {
                button2 = rand.Next(0, 3);
            }

            // Only pressing both buttons reaches this sum, in either order: for {0,2} the total is
            // 2, while 0 twice scores 0 and 2 twice scores 4.
            buttonTotal = button1 + button2;

            resetSequence();

            speed = 0;
        }

        private void resetSequence()
        {
            btnPressedCount = 0;
            buttonScore = 0;
        }

        /// <summary>
        /// Presses of other buttons are ignored and do not break the current pair.
        /// </summary>
        private void checkBash(int button)
        {
            if (enabled)
            {
                if (button == button1 || button == button2)
                {
                    btnPressedCount++;
                    buttonScore += button;

                    // The second accepted press closes the pair, right or wrong.
                    if (btnPressedCount == 2)
                    {
                        if (buttonScore == buttonTotal)
                        {
                            SoundPlayer.PlaySound(SoundContent.CorrectButtonSound);
                            speed += .25f;
                            player.OnAlterSpeed(speed);

                            b1Effect.Run(true);
                            b2Effect.Run(true);

                            // Adds the decay timer's current reading; the reported figure is the
                            // mean over correct pairs.
                            average += timer.Seconds;
                            averageCount++;

                            if (!player.IsAi && player.Game.OnNotifyAverageBashTime != null)
                            {
                                player.Game.OnNotifyAverageBashTime(
                                player.PlayerNumber, average / averageCount);
                            }
                        }
                        else
                        {
                            b1Effect.Run(false);
                            b2Effect.Run(false);
                        }

                        resetSequence();
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (enabled)
            {
                // Button1 is drawn 100 pixels left of the player, button2 45 pixels further right.
                Vector2 position = new Vector2(player.Position.X -
                    100, player.Position.Y);

                b1Effect.Draw(spriteBatch, position + (
                    new Vector2(20, 18)), 1.0f);

                b2Effect.Draw(spriteBatch, position + (
                    new Vector2(65, 18)), 1.0f);

                spriteBatch.Draw(spriteSheet.Texture, position, spriteSheet.SourceRectangle("button" +
                    button1), Color.White, 0.0f, Vector2.Zero, buttonScale1, SpriteEffects.None, 0.0f);

                spriteBatch.Draw(spriteSheet.Texture, position + new Vector2(45,
                    0), spriteSheet.SourceRectangle("button" + button2), Color.White, 0.0f, Vector2.Zero, buttonScale2, SpriteEffects.None, 0.0f);

                Vector2 arrowPos = position - new Vector2(0, 60);

                // Exactly 1.0 on button1 means button2 is enlarged, so the arrow shifts 50 pixels
                // right.
                if (buttonScale1 == 1.0f)
                {
                    arrowPos = position - new Vector2(-50, 60);
                }

                spriteBatch.Draw(spriteSheet.Texture, new Rectangle((int)arrowPos.X, (int)arrowPos.Y,
                    45, 55), spriteSheet.SourceRectangle("bigarrow"), Color.White);

                Vector2 meterPos = new Vector2(position.X, position.Y + 50);
                float width = 95;

                Rectangle meter = new Rectangle((int)meterPos.X, (int)meterPos.Y, 0,20);

                // Speed 2.5 gives 50 percent and a 47-pixel fill of the 95-pixel track.
                float percent = (speed / MAX_SPEED) * 100;
                meter.Width = (int)((width/100)*percent);

                // Black frame 4 pixels wider on each side, drawn first beneath the gray track and
                // orange fill.
                Rectangle behind = new Rectangle((int)meterPos.X - 4, (int)
                    meterPos.Y - 4, (int)width + 8, 28);

                spriteBatch.Draw(dot, behind, Color.Black);

                Rectangle back = meter;
                back.Width = (int)width;

                spriteBatch.Draw(dot, back, Color.LightGray);
                spriteBatch.Draw(dot, meter, Color.Orange);
            }
        }

        public override string ToString()
        {
            return "Speed = " + speed +
                "\n Time = " + timer.Seconds;
        }
    }
}
