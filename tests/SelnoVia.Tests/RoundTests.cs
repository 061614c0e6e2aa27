/*
 * Tests RoundData's counting on its own and a two-round Wastefall series played through the shared
 * fixture and the Wastefall helpers. The series checks that one RoundData object carries from the
 * first game into the second and that the last round ends at the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using DreamEngine;
using SelnoVia.MiniGames.Wastefall;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class RoundTests
    {
        readonly GameFixture game = GameFixture.Shared;

        [Fact]
        public void TwoRoundsShowEachResultThenTheOverallWinnersThenTheMenu()
        {
            WasteFallGame first = Wastefall.FromLobby(game, 2);
            RoundData data = game.Get(() => GameFixture.Field<RoundData>(first, "roundData"));
            // FromLobby presses DPadRight once for two rounds.
            Assert.Equal(2, data.Rounds);

            Wastefall.ToPlaying(game, first);
            Wastefall.KnockOutComputers(game, first);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, Wastefall.State(game, first));
            Assert.Equal(1, data.RoundCount);
            Assert.True(game.Get(() => GameFixture.Field<bool>(first, "isUsingRounds")));

            // Nobody presses A: the round result goes on by itself after 10 s.
            game.Advance(11.0);
            WasteFallGame second = game.Top<WasteFallGame>();
            Assert.NotNull(second);
            Assert.NotSame(first, second);
            // The second game holds the very same RoundData object, not a copy.
            Assert.Same(data, game.Get(() => GameFixture.Field<RoundData>(second, "roundData")));

            // The second round skips the intro pages; player one loses it to the computer in seat 2,
            // whose round wins the overall count leaves out (computer seats are 0 to RoundData).
            Wastefall.ToPlaying(game, second);
            List<Player> players = Wastefall.Players(game, second);
            Wastefall.Empty(game, players[0]);
            Wastefall.Empty(game, players[2]);
            Wastefall.Empty(game, players[3]);
            game.Advance(0.1);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, Wastefall.State(game, second));
            Assert.Equal(new List<int> { 1 }, game.Get(() => GameFixture.Field<List<int>>(second, "finalWinnersList")));
            // Rounds counts down and is 0 once no rounds are left.
            Assert.Equal(0, data.Rounds);

            Wastefall.Continue(game);
            Assert.NotNull(game.Top<MainMenu>());
        }

        [Fact]
        public void RoundDataCountsWinsDrawsAndLosses()
        {
            // Four rounds, with humans in seats 1 and 3 and computers in the seats marked 0.
            RoundData data = new RoundData(4, new[] { 1, 0, 3, 0 });
            data.AddWinOrLoseResult(3);
            data.AddDrawResult(new List<int> { 1, 3 });
            data.AddWinOrLoseResult(RoundData.LOSS);
            // Three results are recorded, so RoundCount is 3 and Rounds drops from 4 to 1.
            Assert.Equal(3, data.RoundCount);
            Assert.Equal(1, data.Rounds);
            Assert.Equal(new List<int> { 3 }, data.GetWinners());
            // The results are a win for 3, a draw (-1), then LOSS, and the unplayed fourth round
            // still holds 0.
            Assert.Equal(new List<int> { 3, -1, RoundData.LOSS, 0 }, GameFixture.Field<List<int>>(data, "results"));

            data.AddWinOrLoseResult(1);
            // After this, players 1 and 3 each have one win, and the draw counted as a win for
            // neither, so both are winners.
            Assert.Equal(new List<int> { 1, 3 }, data.GetWinners());
            Assert.Equal(0, data.Rounds);
            // No rounds remain, so recording another result throws.
            Assert.Throws<System.Exception>(() => data.AddDrawResult(new List<int> { 1 }));
        }

        [Fact]
        public void NobodyWinsWhenEveryRoundIsLost()
        {
            RoundData data = new RoundData(2, new[] { 1, 2 });
            data.AddWinOrLoseResult(RoundData.LOSS);
            data.AddWinOrLoseResult(RoundData.LOSS);
            Assert.Empty(data.GetWinners());
        }
    }
}
