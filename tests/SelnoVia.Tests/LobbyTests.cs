/*
 * Drives the Lobby and two things it relies on, ColorPicker and Sprite animations, through the
 * shared GameFixture. Each test opens a screen or builds an object, presses pad buttons or steps
 * game time on the game's thread, then reads private fields by reflection to check the result. The
 * one Engine and its statics outlive each test, so tests that change static state (colour choices,
 * player colours, sounds) put it back before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DreamEngine;
using SelnoVia.MiniGames.Wastefall;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class LobbyTests
    {
        /// <summary>
        /// Every test class takes the same Shared instance, so screens, statics and game time carry
        /// over from earlier tests. Each test calls Open or PastIntro to set its own starting
        /// point.
        /// </summary>
        readonly GameFixture game = GameFixture.Shared;

        bool CountingDown(Lobby lobby)
        {
            // The flag is read inside Get, so the read happens on the game thread, where Update
            // writes it.
            return game.Get(() => GameFixture.Field<bool>(lobby, "isCountingDown"));
        }

        [Fact]
        public void JoinPickAColourSetRoundsCountDownCancelAndStart()
        {
            Lobby lobby = new Lobby(0, 4);
            game.Open(lobby);
            // Each Press holds the buttons for one 0.02 s update and releases them for another, so
            // every call is one fresh button-down edge.
            game.Advance(0.5);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            // Player one joins with A, then moves down and right in its colour picker. This is the
            // colour those moves are expected to land on.
            Color picked = new Color(255, 169, 34);
            Assert.Equal(picked, game.Get(() => GameFixture.Field<List<ColorPicker>>(lobby, "pickers")[0].GetColor()));

            game.Press(PlayerIndex.One, Buttons.Start);
            // Start from a joined player begins the countdown, and B during it cancels it.
            Assert.True(CountingDown(lobby));
            game.Advance(1.0);
            game.Press(PlayerIndex.One, Buttons.B);
            Assert.False(CountingDown(lobby));
            game.Advance(3.0);
            // Three seconds after the cancel the lobby is still on top, so the cancelled countdown
            // launched nothing.
            Assert.Same(lobby, game.Top<Lobby>());
            Assert.Equal(1, game.Get(() => GameFixture.Field<int[]>(lobby, "slots"))[0]);

            game.Press(PlayerIndex.One, Buttons.Start);
            // Start again, then 3.5 s of game time, lets the countdown finish and the loading
            // screen bring in the WasteFallGame.
            game.Advance(3.5);
            WasteFallGame wf = game.Top<WasteFallGame>();
            Assert.NotNull(wf);
            // Only pad one joined, so only the first seat carries a player number, the other three
            // seats are AI, and no round change was made, so the game receives 2 rounds.
            Assert.Equal(new[] { 1, 0, 0, 0 }, game.Get(() => GameFixture.Field<int[]>(wf, "playerNumbers")));
            Assert.Equal(new[] { false, true, true, true }, Wastefall.Players(game, wf).Select(p => p.IsAi));
            Assert.Equal(2, game.Get(() => GameFixture.Field<RoundData>(wf, "roundData")).Rounds);
            Assert.Equal(picked, MiniGame.GetPlayerColor(1));
            // Resets the shared player colours, which this test changed for player one, so later
            // tests see these four.
            MiniGame.UpdateColors(new[] { new Color(89, 135, 212), new Color(231, 69, 82), new Color(137, 211, 90), new Color(229, 222, 71) });
        }

        [Fact]
        public void StartNeedsAPlayerRoundsStayOneToFiveAndBLeavesTheSlotThenTheLobby()
        {
            Lobby lobby = new Lobby(0, 4);
            game.Open(lobby);
            game.Advance(0.5);
            game.Press(PlayerIndex.Two, Buttons.Start);
            // With nobody joined, Start does not begin a countdown.
            Assert.False(CountingDown(lobby));

            game.Press(PlayerIndex.Two, Buttons.A);
            // Pad two joining fills slot 1 with player number 2, and -1 marks the empty slots.
            Assert.Equal(new[] { -1, 2, -1, -1 }, game.Get(() => GameFixture.Field<int[]>(lobby, "slots")));
            // Pad one has not joined, so its d-pad steps the round count. Six rights end at the
            // cap of 5, and six lefts end at the floor of 1.
            for (int i = 0; i < 6; i++)
                game.Press(PlayerIndex.One, Buttons.DPadRight);
            Assert.Equal(5, game.Get(() => GameFixture.Field<int>(lobby, "rounds")));
            for (int i = 0; i < 6; i++)
                game.Press(PlayerIndex.One, Buttons.DPadLeft);
            Assert.Equal(1, game.Get(() => GameFixture.Field<int>(lobby, "rounds")));

            game.Press(PlayerIndex.Two, Buttons.B);
            // The first B from a joined pad only frees its slot. A second B, with the slot already
            // empty, makes the lobby exit.
            Assert.Equal(-1, game.Get(() => GameFixture.Field<int[]>(lobby, "slots"))[1]);
            Assert.False(game.Get(() => lobby.IsExiting));
            game.Press(PlayerIndex.Two, Buttons.B);
            Assert.True(game.Get(() => lobby.IsExiting));
        }

        /// <summary>Navigates on a thread of its own; false if it has not returned within two seconds.</summary>
        static bool Navigates(ColorPicker picker, int direction)
        {
            // Navigate runs on a pool thread with a 2 s wait, so a picker that loops forever fails
            // the assertion instead of stalling the whole run.
            return Task.Run(() => picker.Navigate(direction)).Wait(2000);
        }

        [Fact]
        public void APickerKeepsItsColourWhenEveryColourIsTakenAndOneWithoutTakesTheFirstFreed()
        {
            game.PastIntro();
            try
            {
                // Choices is a static array of taken flags. Clearing it frees every colour before
                // the pickers are built.
                Array.Clear(ColorPicker.Choices);
                ColorPicker[] six = Enumerable.Range(0, 6).Select(i => new ColorPicker(Vector2.Zero)).ToArray();
                ColorPicker late = new ColorPicker(Vector2.Zero);
                // The six pickers are expected to take every colour. Navigating six[1] either way
                // with nothing free must bring back its own colour.
                Color red = six[1].GetColor();

                Assert.True(Navigates(six[1], 1));
                Assert.True(Navigates(six[1], -1));
                Assert.Equal(red, six[1].GetColor());
                Assert.True(Navigates(late, 1));
                // late was built when no colour was free, so it holds white and stays white.
                Assert.Equal(Color.White, late.GetColor());

                // Freeing entry 4 by hand lets late's next navigate take it, which fills the set
                // again.
                ColorPicker.Choices[4] = false;
                Assert.True(Navigates(late, 1));
                Assert.Equal(new Color(255, 169, 34), late.GetColor());
                Assert.True(ColorPicker.Choices.All(taken => taken));
            }
            finally
            {
                Array.Clear(ColorPicker.Choices);
                // Both the choices and SoundPlayer's sounds are static, so they are cleared even
                // on failure to keep them from reaching later tests.
                game.Do(() => SoundPlayer.ClearSounds());
            }
        }

        [Fact]
        public void AnAnimationStartingPastItsFrameCountInItsSheetCyclesThroughItsOwnFrames()
        {
            game.PastIntro();
            // Frames "5" to "7" are sheet indices 4 to 6; one step is one frame at 8 fps.
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.125));
            // Builds a fresh sprite on the game thread and samples its frame index after each of
            // five steps, or -1 once it has stopped.
            Func<bool, int[]> frames = looped => game.Get(() => {
                Sprite sprite = new Sprite();
                sprite.Play(new Animation(GameContent.WinAnimSheet, 3, 8, "5", looped));
                return Enumerable.Range(0, 5).Select(i => {
                    sprite.Update(step);
                    return sprite.IsStopped ? -1 : GameFixture.Field<int>(sprite, "index");
                }).ToArray();
            });

            // Looped, it starts at index 4, shows 5 and 6 after the first two steps, then wraps
            // back to 4, never leaving its own three frames.
            Assert.Equal(new[] { 5, 6, 4, 5, 6 }, frames(true));
            // Unlooped, it stops after its last frame, so the remaining samples are -1.
            Assert.Equal(new[] { 5, 6, -1, -1, -1 }, frames(false));
        }
    }
}
