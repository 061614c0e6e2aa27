using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests {
    [Collection("StartUp")]
    public class StartUpTests {
        readonly GameFixture game = GameFixture.Shared;

        [Fact]
        public void SplashThenVideoThenTitle() {
            game.Advance(3.0, 0.05);
            game.Hold(PlayerIndex.One, Buttons.A);
            game.Advance(0.1);
            game.Release(PlayerIndex.One);
            game.Advance(1.0);
            Assert.NotNull(game.Top<Title>());
        }
    }
}
