/*
 * Static Wastefall helpers take a game from the lobby or its constructor into Playing, knock
 * players out by emptying their meters, and continue past the winner screen. The round and
 * Wastefall tests use these helpers. WastefallTests reaches the private litter stream, bin,
 * computer input and flags by reflection. The tests cover scoring by bin, the phase deduction,
 * last player standing, seating and bin turns for computer players, and how long each power-up
 * lasts.
 */
extern alias game;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DreamEngine;
using SelnoVia.MiniGames.Wastefall;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    /// <summary>
    /// Ways into a Wastefall game shared by the lobby, Wastefall, pause and round tests.
    /// </summary>
    static class Wastefall
    {
        /// <summary>Pad one joins the Wastefall lobby, sets the rounds and starts; the lobby loads the game.</summary>
        public static WasteFallGame FromLobby(GameFixture game, int rounds)
        {
            game.Open(new Lobby(0, 4));
            game.Advance(0.5);
            game.Press(PlayerIndex.One, Buttons.A);
            // One DPadRight for each round after the first, so asking for one round presses none.
            for (int i = 1; i < rounds; i++)
                game.Press(PlayerIndex.One, Buttons.DPadRight);
            game.Press(PlayerIndex.One, Buttons.Start);
            game.Advance(3.0);
            game.Advance(0.5);
            return game.Top<WasteFallGame>();
        }

        public static MiniGameScreen.States State(GameFixture game, MiniGameScreen screen)
        {
            return game.Get(() => screen.State);
        }

        /// <summary>Through the intro pages (or straight past them once seen) and the countdown.</summary>
        public static void ToPlaying(GameFixture game, WasteFallGame wf)
        {
            // The game gets up to 600 steps of 0.1 s, 60 s, and the test fails if Playing is not
            // reached.
            for (int i = 0; i < 600 && State(game, wf) != MiniGameScreen.States.Playing; i++)
                game.Advance(0.1);
            Assert.Equal(MiniGameScreen.States.Playing, State(game, wf));
        }

        public static List<Player> Players(GameFixture game, WasteFallGame wf)
        {
            return game.Get(() => GameFixture.Field<List<Player>>(wf, "players"));
        }

        /// <summary>Litter lands in the wrong bin until the player's meter is empty.</summary>
        public static void Empty(GameFixture game, Player player)
        {
            // The loop runs on the game thread and stops once Score is 0 or below.
            game.Do(() => { while (player.Score > 0) player.OnLosePoint(); });
        }

        /// <summary>Empties the meters of the computer players, one after another.</summary>
        public static void KnockOutComputers(GameFixture game, WasteFallGame wf)
        {
            foreach (Player p in Players(game, wf).Where(p => p.IsAi))
            {
                Empty(game, p);
                // Each emptied player gets 0.1 s of play before the next is emptied, so the
                // players go out in separate updates rather than together.
                game.Advance(0.1);
            }
        }

        /// <summary>
        /// Waits for the winner screen to fade in far enough to take A (2 s, then 0.02 a frame to
        /// 0.5), then presses it.
        /// </summary>
        public static void Continue(GameFixture game)
        {
            game.Advance(2.2);
            game.Advance(0.6, 0.02);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(1.0);
        }
    }

    public class WastefallTests
    {
        readonly GameFixture game = GameFixture.Shared;

        [Fact]
        public void OneKeyboardPlayerAgainstTheComputerToTheWinnerAndTheMenu()
        {
            WasteFallGame wf = Wastefall.FromLobby(game, 1);
            Assert.NotNull(wf);
            List<Player> players = Wastefall.Players(game, wf);
            // Only pad one joined in the lobby, so seats 2 to 4 are computers.
            Assert.Equal(new[] { false, true, true, true }, players.Select(p => p.IsAi));

            Wastefall.ToPlaying(game, wf);
            Player human = players[0];
            LitterStream stream = game.Get(() => GameFixture.Field<LitterStream>(human, "stream"));
            // The game gets up to 4 s for the human's stream to drop its first piece.
            for (int i = 0; i < 40 && game.Get(() => stream.ActivePieces.Count) == 0; i++)
                game.Advance(0.1);
            Assert.NotEmpty(game.Get(() => stream.ActivePieces));

            Wastefall.KnockOutComputers(game, wf);
            Assert.All(players.Skip(1), p => Assert.True(p.IsOut));
            Assert.Equal(MiniGameScreen.States.ChooseWinner, Wastefall.State(game, wf));
            // With the three computers out, player 1 is the only winner, and its WIN effect is
            // active.
            Assert.Equal(new List<int> { 1 }, game.Get(() => GameFixture.Field<List<int>>(wf, "finalWinnersList")));
            Assert.True(game.Get(() => GameFixture.Field<bool>(human.Effects.GetEffect(EffectsManager.WIN), "isActive")));

            Wastefall.Continue(game);
            Assert.NotNull(game.Top<MainMenu>());
            Assert.Null(game.Top<WasteFallGame>());
        }

        /// <summary>Seats 1 and 2 by pad, 3 and 4 by the computer, loaded as the lobby loads them.</summary>
        WasteFallGame TwoPads()
        {
            // Seats 1 and 2 are pads and seats 3 and 4 are computers.
            WasteFallGame wf = new WasteFallGame(new[] { 1, 2, 0, 0 }, null);
            game.Open(wf);
            game.Advance(0.2);
            return wf;
        }

        [Fact]
        public void BinScoresItsOwnLitterAndLosesMoreEachPhase()
        {
            WasteFallGame wf = TwoPads();
            Player p = Wastefall.Players(game, wf)[0];
            LitterStream stream = game.Get(() => GameFixture.Field<LitterStream>(p, "stream"));
            LitterBin bin = game.Get(() => GameFixture.Field<LitterBin>(p, "bin"));
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
            // Plays the stream by itself until its first piece has landed, the bin set by choose.
            Func<Func<LitterType, LitterType>, int> land = choose => game.Get(() => {
                while (stream.ActivePieces.Count == 0) stream.Update(frame);
                LitterPiece piece = stream.ActivePieces[0];
                // choose maps the piece's type to the bin's type. t => t is the right bin, and (t
                // + 1) % 4 is always a different one of the four types.
                bin.SetLastLitterType(choose(piece.Type));
                while (piece.IsActive) stream.Update(frame);
                // The box is centred on the piece, as its sprite is drawn.
                Assert.Equal((int)piece.Position.X, piece.Box.Center.X);
                // The score is read once the piece has landed but before it is removed. The stream
                // then runs until the piece is gone, so the next call takes a new piece.
                int score = p.Score;
                while (stream.ActivePieces.Contains(piece)) stream.Update(frame);
                return score;
            });

            Assert.Equal(55, land(t => t));
            // In the first phase, a wrong bin takes 5 off, from 55 to 50.
            Assert.Equal(50, land(t => (LitterType)(((int)t + 1) % 4)));
            // Past the first phase (20 s) a wrong bin costs 8. Meanwhile the bin follows the
            // lowest piece, so the meter never runs dry.
            game.Do(() => {
                // 20 × 60 frames of 1/60 s is 20 s of stream time.
                for (int i = 0; i < 20 * 60; i++)
                {
                    if (stream.ActivePieces.Count > 0) bin.SetLastLitterType(stream.ActivePieces[0].Type);
                    stream.Update(frame);
                }
            });
            Assert.Equal(8, game.Get(() => stream.ScoreDeduction));
            game.Do(() => SoundPlayer.ClearSounds());
        }

        [Fact]
        public void LastPlayerStandingWinsAndAnOutPlayerStopsScoring()
        {
            WasteFallGame wf = TwoPads();
            Wastefall.ToPlaying(game, wf);
            List<Player> players = Wastefall.Players(game, wf);

            Wastefall.Empty(game, players[2]);
            game.Advance(0.1);
            Assert.True(players[2].IsOut);
            // A point for a player who is out does not bring it back, and with two players left
            // the game stays in Playing.
            game.Do(() => players[2].OnScorePoint());
            game.Advance(0.1);
            Assert.True(players[2].IsOut);
            Assert.Equal(MiniGameScreen.States.Playing, Wastefall.State(game, wf));

            Wastefall.Empty(game, players[0]);
            Wastefall.Empty(game, players[3]);
            game.Advance(0.1);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, Wastefall.State(game, wf));
            // Seat 2 is left standing, so player number 2 is the single winner.
            Assert.Equal(new List<int> { 2 }, game.Get(() => GameFixture.Field<List<int>>(wf, "finalWinnersList")));
            game.Do(() => SoundPlayer.ClearSounds());
        }

        [Fact]
        public void ComputersTakeTheSeatsNoHumanHoldsAndTurnTheShorterWayToTheNextPiece()
        {
            WasteFallGame wf = new WasteFallGame(new[] { 2, 0, 0, 0 }, null);
            game.Open(wf);
            List<Player> players = Wastefall.Players(game, wf);
            // The human keeps seat 0 with number 2, and the computers take the unheld numbers 1, 3
            // and 4 in order.
            Assert.Equal(new[] { 2, 1, 3, 4 }, players.Select(p => p.PlayerNumber));

            // Metal is bin 0 and paper bin 3: one turn back, not three forward.
            Player com = players[1];
            game.Do(() => {
                Ai ai = GameFixture.Field<Ai>(GameFixture.Field<Input>(com, "input"), "ai");
                // The computer's private Random is swapped for one whose draws never lead to a
                // mistake.
                typeof(Ai).GetField("rand", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ai, new NoMistakes());
                LitterBin bin = GameFixture.Field<LitterBin>(com, "bin");
                bin.SetLastLitterType(LitterType.Metal);
                List<LitterPiece> pieces = GameFixture.Field<LitterStream>(com, "stream").ActivePieces;
                // The stream is emptied so that the paper piece is the only one the computer can
                // look at.
                pieces.Clear();
                pieces.Add(new LitterPiece("paperp0", Vector2.Zero, LitterType.Paper, new Queue<LitterPiece>(), com, Color.White));
                // A turn may come every step, a look at the next piece every second step: one
                // look, then two turns.
                GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.36));
                for (int i = 0; i < 4; i++)
                {
                    ai.Update(step);
                    ai.UpdateBinSwitch(step);
                }
                // From Metal the computer reaches Paper within four steps, by turning back.
                Assert.Equal(LitterType.Paper, bin.Type);
                SoundPlayer.ClearSounds();
            });
        }

        /// <summary>A computer that never picks a wrong bin or button.</summary>
        class NoMistakes : Random
        {
            protected override double Sample()
            {
                // In System.Random, NextDouble and the ranged Next overloads are built on Sample,
                // so each such draw sits at the top of its range.
                return 0.99;
            }
        }

        /// <summary>Four idle pads: no computer player enters power-up combos on its own.</summary>
        WasteFallGame FourPads()
        {
            // All four seats are pads that press nothing, so no player fires a power-up on its
            // own.
            WasteFallGame wf = new WasteFallGame(new[] { 1, 2, 3, 4 }, null);
            game.Open(wf);
            Wastefall.ToPlaying(game, wf);
            return wf;
        }

        /// <summary>Whether a press of the pad's D-pad right still turns the player's bin.</summary>
        bool Turns(PlayerIndex pad, LitterBin bin)
        {
            LitterType before = game.Get(() => bin.Type);
            // D-pad right is held for one 0.02 s update and released for one, so each check moves
            // the game on by 0.04 s.
            game.Hold(pad, Buttons.DPadRight);
            game.Advance(0.02, 0.02);
            game.Release(pad);
            game.Advance(0.02, 0.02);
            return game.Get(() => bin.Type) != before;
        }

        void Fire(PowerUp powerUp)
        {
            // The power-up fires on the game thread.
            game.Do(() => powerUp.FirePowerUpEvent());
        }

        [Fact]
        public void BinLockAndShutterHitTheRivalsForTheirDuration()
        {
            List<Player> players = Wastefall.Players(game, FourPads());
            Player one = players[0], two = players[1];
            LitterBin binOne = game.Get(() => GameFixture.Field<LitterBin>(one, "bin"));
            LitterBin binTwo = game.Get(() => GameFixture.Field<LitterBin>(two, "bin"));
            Func<Player, bool> shutter = p => game.Get(() => GameFixture.Field<bool>(p, "isDrawShutter"));

            Fire(new BinLock(two, new Random()));
            // Player two's lock stops player one's bin but not player two's own.
            Assert.False(Turns(PlayerIndex.One, binOne));
            Assert.True(Turns(PlayerIndex.Two, binTwo));
            game.Advance(2.0);
            Assert.False(Turns(PlayerIndex.One, binOne));
            game.Advance(0.3);
            // Counting the 0.04 s of each check, the lock holds at about 2.1 s and is gone by
            // about 2.4 s.
            Assert.True(Turns(PlayerIndex.One, binOne));

            Fire(new Shutter(two, new Random()));
            Assert.True(shutter(one));
            Assert.False(shutter(two));
            game.Advance(3.6);
            Assert.True(shutter(one));
            game.Advance(0.3);
            // The shutter is still drawn on the rival at 3.6 s and gone by 3.9 s, and player two,
            // who fired it, never gets one.
            Assert.False(shutter(one));
            game.Do(() => SoundPlayer.ClearSounds());
        }

        [Fact]
        public void SpannerStopsTheFunnelAndHelperSortsForTheirDuration()
        {
            Player one = Wastefall.Players(game, FourPads())[0];
            LitterBin bin = game.Get(() => GameFixture.Field<LitterBin>(one, "bin"));
            LitterStream stream = game.Get(() => GameFixture.Field<LitterStream>(one, "stream"));

            Fire(new StreamStop(one, new Random()));
            // Pieces already falling are cleared, so an empty stream shows that nothing new was
            // dropped.
            game.Do(() => { foreach (LitterPiece piece in stream.ActivePieces) piece.Deactivate(); });
            game.Advance(0.5);
            Assert.Empty(game.Get(() => stream.ActivePieces));
            game.Advance(4.3);
            Assert.Empty(game.Get(() => stream.ActivePieces));
            game.Advance(3.0);
            // No pieces appear at 0.5 s or at 4.8 s, and some are back by 7.8 s.
            Assert.NotEmpty(game.Get(() => stream.ActivePieces));

            Fire(new BinHelper(one, new Random()));
            game.Advance(0.2);
            // After 0.2 s the helper has turned the bin to match the first piece.
            Assert.Equal(game.Get(() => stream.ActivePieces[0].Type), game.Get(() => bin.Type));
            Assert.False(Turns(PlayerIndex.One, bin));
            game.Advance(7.6);
            Assert.False(Turns(PlayerIndex.One, bin));
            game.Advance(0.3);
            // While the helper runs, the pad cannot turn the bin. It still cannot at about 7.9 s,
            // and by about 8.2 s it can again.
            Assert.True(Turns(PlayerIndex.One, bin));
            game.Do(() => SoundPlayer.ClearSounds());
        }
    }
}
