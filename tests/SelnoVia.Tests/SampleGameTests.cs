/*
 * Drives SampleGame on the shared fixture by feeding stick and button states and reading the
 * avatar's private position, colour and effect state by reflection. Start loads a game after the
 * intro and checks that it is the only screen. Tests check movement, the colour change and its
 * effect, the reset, the cross bobbing, that input waits for the countdown, and the effect's
 * two-second timer on a player made outside any game.
 */
extern alias game;

using System;
using System.Collections.Generic;
using System.Linq;
using DreamEngine;
using SelnoVia.MiniGames.SampleGame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class SampleGameTests
    {
        readonly GameFixture game = GameFixture.Shared;

        static void Stick(Vector2 left)
        {
            // The state has only the left stick set and no buttons, so it also releases any held
            // button.
            game::Microsoft.Xna.Framework.Input.GamePad.SetState(PlayerIndex.One,
                new GamePadState(left, Vector2.Zero, 0f, 0f, new Buttons[0]));
        }

        SampleGame Start()
        {
            game.PastIntro();
            // The game is built on the game thread with pad one in seat 1 and computers elsewhere.
            SampleGame sample = game.Get(() => new SampleGame(new[] { 1, 0, 0, 0 }, null));
            game.Load(sample);
            game.Advance(1.0, 0.02);
            // Single throws unless exactly one screen is on the stack.
            Assert.Same(sample, game.Stack().Single());
            return sample;
        }

        Vector2 Avatar(SampleGame sample)
        {
            return game.Get(() => GameFixture.Field<Vector2>(
                GameFixture.Field<List<Player>>(sample, "samplePlayers")[0], "avatarPosition"));
        }

        [Fact]
        public void PlayerMovesChangesColourWithTheEffectAndTheCrossBobs()
        {
            SampleGame sample = Start();
            try
            {
                game.Advance(4.0, 0.02);
                Assert.Equal(MiniGameScreen.States.Playing, game.Get(() => sample.State));
                Player player = game.Get(() => GameFixture.Field<List<Player>>(sample, "samplePlayers")[0]);
                IEffect effect = game.Get(() => GameFixture.Field<PlayerEffectsManager>(player, "effects").GetEffect(PlayerEffectsManager.COLOUR_CHANGE));

                // Five updates of a full push right and up: 20 px each.
                Stick(new Vector2(1, 1));
                // 0.1 s in 0.02 s updates is five updates at 20 px each, giving (100, -100). Y
                // falls because a push up moves the avatar up the screen.
                game.Advance(0.1, 0.02);
                game.Release(PlayerIndex.One);
                game.Advance(0.1, 0.02);
                Assert.Equal(new Vector2(100, -100), Avatar(sample));

                // Held for five updates, A changes the colour once.
                int changes = 0;
                // A counter is hooked to the colour-change delegate, so the test can see how many
                // changes a held A causes.
                game.Do(() => player.changePlayerColor += force => changes++);
                game.Hold(PlayerIndex.One, Buttons.A);
                game.Advance(0.1, 0.02);
                game.Release(PlayerIndex.One);
                game.Advance(0.1, 0.02);
                Assert.Equal(1, changes);
                Assert.NotEqual(Color.Black, game.Get(() => GameFixture.Field<Color>(player, "avatarColor")));
                Assert.True(game.Get(() => GameFixture.Field<bool>(effect, "isActive")));

                game.Press(PlayerIndex.One, Buttons.B);
                // B puts the avatar back at the origin.
                Assert.Equal(Vector2.Zero, Avatar(sample));

                float height = game.Get(() => GameFixture.Field<Microsoft.Xna.Framework.Graphics.Texture2D>(sample, "cross").Height);
                float first = game.Get(() => GameFixture.Field<Vector2>(sample, "crossPosition").Y);
                game.Advance(0.5, 0.02);
                float second = game.Get(() => GameFixture.Field<Vector2>(sample, "crossPosition").Y);
                Assert.NotEqual(first, second);
                // After 0.5 s the cross has moved and stays within 0.18 of its texture height of y
                // = 300.
                Assert.InRange(second, 300 - 0.18f * height, 300 + 0.18f * height);
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }

        [Fact]
        public void PlayersWaitForTheCountdown()
        {
            SampleGame sample = Start();
            try
            {
                Assert.Equal(MiniGameScreen.States.CountDown, game.Get(() => sample.State));
                Stick(new Vector2(1, 0));
                game.Advance(0.5, 0.02);
                // During the countdown a full push right for 0.5 s leaves the avatar where it was.
                Assert.Equal(Vector2.Zero, Avatar(sample));
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }

        [Fact]
        public void TheChangeEffectShowsForTwoSecondsAfterEachChange()
        {
            Player player = game.Get(() => {
                // The player has no game (null) and loads its own content with a new
                // ContentManager.
                Player made = new Player(null, 1);
                made.loadContent(new ContentManager(game.Engine.Services, "Content"), game.Screens.Font);
                return made;
            });
            IEffect effect = game.Get(() => GameFixture.Field<PlayerEffectsManager>(player, "effects").GetEffect(PlayerEffectsManager.COLOUR_CHANGE));
            // Each call runs one effect update whose elapsed time is the given number of seconds,
            // so successive calls add up.
            Func<double, bool> after = seconds => game.Get(() => {
                effect.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
                return GameFixture.Field<bool>(effect, "isActive");
            });

            Assert.False(after(1.0));
            game.Do(() => player.changePlayerColor(null));
            // Within 1.9 s of a change the effect is active, and one more update of 0.2 s (2.1 s
            // in all) ends it.
            Assert.True(after(1.9));
            Assert.False(after(0.2));
            Assert.False(after(5.0));
            game.Do(() => player.changePlayerColor(null));
            // A new change restarts the two seconds, so 0.5 s later the effect is active again.
            Assert.True(after(0.5));
        }
    }
}
