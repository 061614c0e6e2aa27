/*
 * Runs the Poodamonium mini-game on the shared GameFixture, stepping the engine one 60 Hz update
 * at a time and setting pad states on the game's own copy of XNA input through the game alias.
 * Private parts of the game, its runners, their row generators and poo bins are reached by
 * reflection through GameFixture.Field. Start opens a game and runs it into Playing, and PlayAs
 * then plays a human lane much as a person would: it taps the bashing pair or the next button
 * under the torch. Tests that drive the pads clear pad states and queued sounds in finally, so the
 * next test starts clean.
 */
extern alias game;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DreamEngine;
using SelnoVia.MiniGames.Poodamonium;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class PoodamoniumTests
    {
        /// <summary>
        /// The other test classes here use this same instance, so anything left on it carries into
        /// later tests: the screen stack, pad states and queued sounds.
        /// </summary>
        readonly GameFixture game = GameFixture.Shared;

        /// <summary>Lane button ids 0..3 as the pad buttons Poodamonium's Input maps them from.</summary>
        static readonly Buttons[] pad = { Buttons.A, Buttons.X, Buttons.Y, Buttons.B };

        /// <summary>One 60 Hz update of the Engine (the runners move per update).</summary>
        void Step()
        {
            game.Advance(1 / 60.0, 1 / 60.0);
        }

        /// <summary>Steps until done (or max updates); says whether done came true.</summary>
        bool RunUntil(Func<bool> done, int max)
        {
            // The whole loop runs inside one game.Get, so done is checked and the engine is
            // stepped without handing back to the test between updates. done is called again after
            // the loop, so the result is true even when it first came true on the last allowed
            // step. With max 0 it only reports the current state.
            return game.Get(() => {
                for (int i = 0; i < max && !done(); i++)
                    Step();
                return done();
            });
        }

        /// <summary>Holds the pad button for one update and releases it for one, on the game thread.</summary>
        void Tap(PlayerIndex index, Buttons button)
        {
            // The state is set on the alias copy of GamePad, the one the game reads: both sticks
            // centred, both triggers 0 and only the given button down, held for one update.
            game::Microsoft.Xna.Framework.Input.GamePad.SetState(index, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button));
            Step();
            // The empty state and the extra update give the game a released frame. Two Taps of the
            // same button in a row therefore count as two presses, which the bashing test relies
            // on.
            game::Microsoft.Xna.Framework.Input.GamePad.SetState(index, new GamePadState());
            Step();
        }

        static List<Player> Players(PoodamoniumGame g)
        {
            // Reflection returns the game's own list, so later reads see the live players, their
            // scores and their flags.
            return GameFixture.Field<List<Player>>(g, "players");
        }

        static List<ButtonSequence> Rows(Player p)
        {
            // Tests index this list from 0 as the first row dealt to the runner.
            return GameFixture.Field<ButtonSequenceGenerator>(p, "sequenceGenerator").ButtonSequences;
        }

        static ButtonBash Bash(Player p)
        {
            // The bash state is reached through the player's private pooBin.
            return GameFixture.Field<PooBin>(p, "pooBin").ButtonBash;
        }

        /// <summary>A player's move: bash the pair while bashing, else the expected button once the torch is on it.</summary>
        void PlayAs(Player p, PlayerIndex index)
        {
            ButtonBash bash = Bash(p);
            // While bashing, no row buttons are looked at, because the call returns before
            // reaching them.
            if (bash.Enabled)
            {
                // BtnPressedCount 0 means the first of the pair is due, and anything else means
                // the second. For example, with Button1 2 and no press yet, pad[2] is Y.
                Tap(index, pad[bash.BtnPressedCount == 0 ? bash.Button1 : bash.Button2]);
                return;
            }
            // The first row not yet cleared is the one the runner is working on. It is null once
            // every row is cleared.
            ButtonSequence row = Rows(p).FirstOrDefault(r => !r.IsObstacleUsed);
            // A negative Direction is the run out toward the rows. While it is positive, which is
            // the run back to the bin shown in the failure test, nothing is pressed.
            if (row != null && p.Direction < 0)
            {
                // CurrentButton indexes the button due next. The row test shows it counting down,
                // so a two-button row is pressed right to left.
                Button next = row.Buttons[row.CurrentButton];
                // Pressing before the torch is on the button is ignored by the game, and a wrong
                // button fails the row, so the tap waits for the overlap.
                if (!next.IsUsed && p.TorchBox.Intersects(next.Box))
                {
                    Tap(index, pad[next.Id]);
                    return;
                }
            }
            // When there is nothing to press, one update still passes. Every PlayAs call therefore
            // moves the game on by one or two updates, which bounds the loops that call it.
            Step();
        }

        /// <summary>Opens the game as the lobby would and plays on to the end of the countdown.</summary>
        PoodamoniumGame Start(int[] playerNumbers, RoundData rounds = null)
        {
            PoodamoniumGame g = new PoodamoniumGame(playerNumbers, rounds);
            game.Open(g);
            // 2000 updates is a little over 33 s for the intro and countdown, and the test fails
            // if Playing is not reached within it.
            Assert.True(RunUntil(() => g.State == MiniGameScreen.States.Playing, 2000));
            // The runners' first update starts them and deals their rows.
            game.Do(Step);
            return g;
        }

        [Fact]
        public void LobbyIntroRaceToTheWinnerThenBackToTheMenu()
        {
            // The private static flag is cleared so the intro pages play. Its old value is
            // restored in finally, so later tests see it unchanged.
            FieldInfo seen = typeof(Settings).GetField("poodaIntroRun", BindingFlags.Static | BindingFlags.NonPublic);
            bool wasSeen = (bool)seen.GetValue(null);
            seen.SetValue(null, false);
            try
            {
                game.Open(new Lobby(1, 4));
                game.Advance(0.5);
                // Pad one joins with A and starts with Start, and the other three seats go to the
                // computer, as the IsAi check shows.
                game.Press(PlayerIndex.One, Buttons.A);
                game.Press(PlayerIndex.One, Buttons.Start);
                game.Advance(4.0);
                PoodamoniumGame g = game.Top<PoodamoniumGame>();
                Assert.NotNull(g);
                List<Player> players = game.Get(() => Players(g));
                Assert.Equal(new[] { false, true, true, true }, game.Get(() => players.Select(p => p.IsAi).ToArray()));

                // Four intro pages of three seconds, then the countdown, then the race.
                Assert.Equal(MiniGameScreen.States.Intro, game.Get(() => g.State));
                // 900 updates is 15 s, enough for the four 3 s pages (12 s). introIndex 3 is the
                // last page when counting from 0.
                Assert.True(RunUntil(() => g.State != MiniGameScreen.States.Intro, 900));
                Assert.Equal(3, game.Get(() => GameFixture.Field<int>(g, "introIndex")));
                Assert.True(RunUntil(() => g.State == MiniGameScreen.States.Playing, 400));

                Player one = players[0];
                // Up to 12000 PlayAs calls, each one or two updates, run on the game thread until
                // the game reaches ChooseWinner.
                game.Do(() => {
                    for (int i = 0; i < 12000 && g.State != MiniGameScreen.States.ChooseWinner; i++)
                        PlayAs(one, PlayerIndex.One);
                });
                Assert.Equal(MiniGameScreen.States.ChooseWinner, game.Get(() => g.State));
                Assert.True(game.Get(() => one.Won && players.Skip(1).All(p => p.Score < 95)));

                // The results fade in from two seconds on; A is taken once they are half in.
                RunUntil(() => false, 180);
                game.Press(PlayerIndex.One, Buttons.A);
                game.Advance(2.0);
                // A single game with no round data returns to the main menu.
                Assert.NotNull(game.Top<MainMenu>());
                Assert.Null(game.Top<PoodamoniumGame>());
            }
            finally
            {
                seen.SetValue(null, wasSeen);
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
                SoundPlayer.ClearSounds();
            }
        }

        [Fact]
        public void RowIsClearedOnlyByItsButtonsInOrderUnderTheTorch()
        {
            PoodamoniumGame g = Start(new[] { 1, 2, 3, 4 });
            Player one = game.Get(() => Players(g)[0]);
            List<ButtonSequence> rows = game.Get(() => Rows(one));
            try
            {
                // Everything runs on the game thread, so no frame passes between one assert and
                // the next step.
                game.Do(() => {
                    // The first row's button is under the torch from the start; the second row's
                    // buttons are not, and the second row waits for the first anyway.
                    Assert.True(one.TorchBox.Intersects(rows[0].Buttons[0].Box));
                    Tap(PlayerIndex.One, pad[rows[0].Buttons[0].Id]);
                    // The first row holds a single button, so this one correct press clears it.
                    Assert.True(rows[0].IsObstacleUsed);

                    ButtonSequence two = rows[1];
                    Assert.False(one.TorchBox.Intersects(two.Buttons[1].Box));
                    // The right button pressed too early neither moves CurrentButton nor marks the
                    // button used.
                    Tap(PlayerIndex.One, pad[two.Buttons[1].Id]);
                    Assert.Equal(1, two.CurrentButton);
                    Assert.False(two.Buttons[1].IsUsed);

                    // Right to left: the right button, then the left once the torch reaches it.
                    while (!one.TorchBox.Intersects(two.Buttons[1].Box)) Step();
                    Tap(PlayerIndex.One, pad[two.Buttons[1].Id]);
                    Assert.Equal(0, two.CurrentButton);
                    // The left button is not under the torch yet, so the press that follows is
                    // ignored and the row stays open.
                    Assert.False(one.TorchBox.Intersects(two.Buttons[0].Box));
                    Tap(PlayerIndex.One, pad[two.Buttons[0].Id]);
                    Assert.False(two.IsObstacleUsed);
                    while (!one.TorchBox.Intersects(two.Buttons[0].Box)) Step();
                    Tap(PlayerIndex.One, pad[two.Buttons[0].Id]);
                    Assert.True(two.IsObstacleUsed && two.Buttons.All(b => b.IsUsed));
                });
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
                SoundPlayer.ClearSounds();
            }
        }

        [Fact]
        public void WrongButtonOrWalkingIntoOneFailsTheRowAndTheObstacleTripsTheRunner()
        {
            PoodamoniumGame g = Start(new[] { 1, 2, 3, 4 });
            List<Player> players = game.Get(() => Players(g));
            Player one = players[0], two = players[1];
            try
            {
                game.Do(() => {
                    ButtonSequence row = Rows(one)[0];
                    // (Id + 1) % 4 is always another lane; for example, Id 3 gives 0. The wrong
                    // press marks the button used but leaves the row uncleared, which is the
                    // failure.
                    Tap(PlayerIndex.One, pad[(row.Buttons[0].Id + 1) % 4]);
                    Assert.True(row.Buttons[0].IsUsed);
                    Assert.False(row.IsObstacleUsed);

                    // Player two presses nothing and walks into its button.
                    ButtonSequence rowTwo = Rows(two)[0];
                    while (!two.Box.Intersects(rowTwo.Buttons[0].Box)) Step();
                    // One more update after the first overlap lets the game handle the collision
                    // before the checks.
                    Step();
                    Assert.True(rowTwo.Buttons[0].IsUsed);
                    Assert.False(rowTwo.IsObstacleUsed);

                    // The obstacle stops the runner while it falls, then it runs back to its bin,
                    // and from there starts again with a new row.
                    while (!one.isPlayingOtherAnimation) Step();
                    float x = one.Position.X;
                    // 30 updates is half a second, and the runner's X must not change during it.
                    for (int i = 0; i < 30; i++) Step();
                    Assert.True(one.isPlayingOtherAnimation);
                    Assert.Equal(x, one.Position.X);
                    while (one.isPlayingOtherAnimation) Step();
                    Assert.True(one.Direction > 0);
                    // The runner gets up to 600 updates, 10 s, to reach the bin. On arrival its
                    // Direction turns negative again with a fresh row, and its score is still 0.
                    for (int i = 0; i < 600 && one.Direction > 0; i++) Step();
                    Assert.True(one.Direction < 0);
                    Assert.Equal(0, one.Score);
                    Assert.False(Rows(one)[0].Buttons[0].IsUsed);
                });
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
                SoundPlayer.ClearSounds();
            }
        }

        [Fact]
        public void BashingCountsPairPressesAndSpeedsTheRunnerToTheBin()
        {
            PoodamoniumGame g = Start(new[] { 1, 2, 3, 4 });
            Player one = game.Get(() => Players(g)[0]);
            try
            {
                game.Do(() => {
                    ButtonBash bash = Bash(one);
                    for (int i = 0; i < 3000 && !bash.Enabled; i++)
                        PlayAs(one, PlayerIndex.One);
                    Assert.True(bash.Enabled);
                    Assert.True(one.Direction > 0);

                    int other = 3 - bash.Button1 - bash.Button2;
                    Tap(PlayerIndex.One, pad[other]);
                    // A button outside the pair leaves the count at 0.
                    Assert.Equal(0, bash.BtnPressedCount);
                    Tap(PlayerIndex.One, pad[bash.Button1]);
                    Assert.Equal(1, bash.BtnPressedCount);
                    Tap(PlayerIndex.One, pad[bash.Button1]);
                    // A second Button1 in place of Button2 starts the pair over, so the count goes
                    // back to 0.
                    Assert.Equal(0, bash.BtnPressedCount);
                    float slow = one.Direction;
                    Tap(PlayerIndex.One, pad[bash.Button1]);
                    Tap(PlayerIndex.One, pad[bash.Button2]);
                    // A completed pair raises Direction above the value before the pair.
                    Assert.True(one.Direction > slow);

                    for (int i = 0; i < 3000 && one.Score == 0; i++)
                        PlayAs(one, PlayerIndex.One);
                    // One binned poo gives 34, and the runner then heads out again.
                    Assert.Equal(34, one.Score);
                    Assert.True(one.Direction < 0);
                });
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
                SoundPlayer.ClearSounds();
            }
        }

        [Fact]
        public void ComputerClearsEveryRowUnderItsTorchAndBashesItsPair()
        {
            // All four seats are 0, so every lane is played by the computer.
            PoodamoniumGame g = Start(new[] { 0, 0, 0, 0 });
            Player com = game.Get(() => Players(g)[0]);
            try
            {
                game.Do(() => {
                    Assert.True(com.IsAi);
                    List<ButtonSequence> rows = Rows(com);
                    ButtonBash bash = Bash(com);
                    for (int i = 0; i < 3000 && !rows.All(r => r.IsObstacleUsed); i++)
                    {
                        // The unused buttons are snapshotted before the step, and any of them used
                        // during that step must have had the torch on it.
                        List<Button> open = rows.SelectMany(r => r.Buttons).Where(b => !b.IsUsed).ToList();
                        Step();
                        // It presses a button only while the torch is on it.
                        foreach (Button b in open.Where(b => b.IsUsed))
                            Assert.True(com.TorchBox.Intersects(b.Box));
                    }
                    Assert.True(rows.All(r => r.IsObstacleUsed));

                    for (int i = 0; i < 3000 && !bash.Enabled; i++) Step();
                    float start = com.Direction;
                    float fastest = start;
                    // Direction is watched for up to 120 updates, 2 s, of bashing, and its peak
                    // must exceed the value when bashing began.
                    for (int i = 0; i < 120 && bash.Enabled; i++)
                    {
                        Step();
                        fastest = Math.Max(fastest, com.Direction);
                    }
                    Assert.True(fastest > start);
                });
            }
            finally
            {
                SoundPlayer.ClearSounds();
            }
        }

        [Fact]
        public void ComputersTakeTheLanesNoHumanHolds()
        {
            PoodamoniumGame g = new PoodamoniumGame(new[] { 2, 0, 0, 0 }, null);
            game.Open(g);
            // The human keeps lane 0 with number 2, and the remaining lanes take the unheld
            // numbers 1, 3 and 4 in rising order.
            Assert.Equal(new[] { 2, 1, 3, 4 }, game.Get(() => Players(g).Select(p => p.PlayerNumber).ToArray()));
        }

        [Fact]
        public void ThePooShimmerWrapsToTheBottomWhenItsStepOvershootsTheTop()
        {
            ShimmerEffect shimmer = new ShimmerEffect(0, 1, 0.01f, 0.3f);
            shimmer.Run();
            float[] seen = Enumerable.Range(0, 10).Select(i => {
                shimmer.Update(new GameTime());
                // The private field is read after each of the ten updates, so seen holds ten
                // successive values.
                return GameFixture.Field<float>(shimmer, "shimmerFrequency");
            }).ToArray();
            Assert.Equal(2, seen.Count(f => f == 0));
            Assert.All(seen, f => Assert.InRange(f, 0, 1.3f));
        }

        [Fact]
        public void ThirdBinnedPooWinsAndATieIsADrawForTheNextRound()
        {
            RoundData rounds = new RoundData(2, new[] { 1, 2, 3, 4 });
            PoodamoniumGame g = Start(new[] { 1, 2, 3, 4 }, rounds);
            List<Player> players = game.Get(() => Players(g));
            try
            {
                game.Do(() => {
                    // After these scores players have 2, 0 and 1 binned poos, nobody has three,
                    // and the game stays in Playing.
                    players[0].OnScore();
                    players[0].OnScore();
                    players[2].OnScore();
                    Step();
                    Assert.Equal(MiniGameScreen.States.Playing, g.State);
                    // Player one reaches three and player two also reaches three before the same
                    // update. The round ends as a tie, both count as winners, and RoundCount is 1.
                    players[0].OnScore();
                    players[1].OnScore();
                    players[1].OnScore();
                    players[1].OnScore();
                    Step();
                    Assert.Equal(MiniGameScreen.States.ChooseWinner, g.State);
                    Assert.Equal(new List<int> { 1, 2 }, rounds.GetWinners());
                    Assert.Equal(1, rounds.RoundCount);
                });
                // The results fade in from two seconds on; A is taken once they are half in.
                RunUntil(() => false, 180);
                game.Press(PlayerIndex.One, Buttons.A);
                game.Advance(2.0);
                // With a round still left, A opens a new PoodamoniumGame instance instead of the
                // menu.
                PoodamoniumGame next = game.Top<PoodamoniumGame>();
                Assert.NotNull(next);
                Assert.NotSame(g, next);
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
                SoundPlayer.ClearSounds();
            }
        }
    }
}
