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
    public class LobbyTests
    {
        readonly GameFixture game = GameFixture.Shared;

        bool CountingDown(Lobby lobby)
        {
            return game.Get(() => GameFixture.Field<bool>(lobby, "isCountingDown"));
        }

        [Fact]
        public void JoinPickAColourSetRoundsCountDownCancelAndStart()
        {
            Lobby lobby = new Lobby(0, 4);
            game.Open(lobby);
            game.Advance(0.5);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            Color picked = new Color(255, 169, 34);
            Assert.Equal(picked, game.Get(() => GameFixture.Field<List<ColorPicker>>(lobby, "pickers")[0].GetColor()));

            game.Press(PlayerIndex.One, Buttons.Start);
            Assert.True(CountingDown(lobby));
            game.Advance(1.0);
            game.Press(PlayerIndex.One, Buttons.B);
            Assert.False(CountingDown(lobby));
            game.Advance(3.0);
            Assert.Same(lobby, game.Top<Lobby>());
            Assert.Equal(1, game.Get(() => GameFixture.Field<int[]>(lobby, "slots"))[0]);

            game.Press(PlayerIndex.One, Buttons.Start);
            game.Advance(3.5);
            WasteFallGame wf = game.Top<WasteFallGame>();
            Assert.NotNull(wf);
            Assert.Equal(new[] { 1, 0, 0, 0 }, game.Get(() => GameFixture.Field<int[]>(wf, "playerNumbers")));
            Assert.Equal(new[] { false, true, true, true }, Wastefall.Players(game, wf).Select(p => p.IsAi));
            Assert.Equal(2, game.Get(() => GameFixture.Field<RoundData>(wf, "roundData")).Rounds);
            Assert.Equal(picked, MiniGame.GetPlayerColor(1));
            MiniGame.UpdateColors(new[] { new Color(89, 135, 212), new Color(231, 69, 82), new Color(137, 211, 90), new Color(229, 222, 71) });
        }

        [Fact]
        public void StartNeedsAPlayerRoundsStayOneToFiveAndBLeavesTheSlotThenTheLobby()
        {
            Lobby lobby = new Lobby(0, 4);
            game.Open(lobby);
            game.Advance(0.5);
            game.Press(PlayerIndex.Two, Buttons.Start);
            Assert.False(CountingDown(lobby));

            game.Press(PlayerIndex.Two, Buttons.A);
            Assert.Equal(new[] { -1, 2, -1, -1 }, game.Get(() => GameFixture.Field<int[]>(lobby, "slots")));
            for (int i = 0; i < 6; i++)
                game.Press(PlayerIndex.One, Buttons.DPadRight);
            Assert.Equal(5, game.Get(() => GameFixture.Field<int>(lobby, "rounds")));
            for (int i = 0; i < 6; i++)
                game.Press(PlayerIndex.One, Buttons.DPadLeft);
            Assert.Equal(1, game.Get(() => GameFixture.Field<int>(lobby, "rounds")));

            game.Press(PlayerIndex.Two, Buttons.B);
            Assert.Equal(-1, game.Get(() => GameFixture.Field<int[]>(lobby, "slots"))[1]);
            Assert.False(game.Get(() => lobby.IsExiting));
            game.Press(PlayerIndex.Two, Buttons.B);
            Assert.True(game.Get(() => lobby.IsExiting));
        }
    }
}
