using System.Diagnostics;
using System.Linq;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;
using Xunit;

namespace SelnoVia.Tests
{
    [Collection("StartUp")]
    public class StartUpTests
    {
        readonly GameFixture game = GameFixture.Shared;

        [Fact]
        public void SplashThenVideoThenTitleWithMovingBackground()
        {
            // The splash fades in; past 2.5 s the intro video starts, and nothing is on the stack yet.
            game.Advance(3.0, 0.05);
            Assert.Empty(game.Stack());

            // The stand-in plays the video for its real duration; its end opens the title through
            // the loading screen.
            Stopwatch clock = Stopwatch.StartNew();
            while (game.Top<Title>() == null && clock.Elapsed.TotalSeconds < 8)
                game.Frames(10);
            Assert.NotNull(game.Top<Title>());
            Assert.True(GameContent.IsLoaded);

            // The parallax background scrolls behind the menus.
            float before = MenuTests.LayerOffsets().Sum();
            game.Advance(1.0);
            Assert.NotEqual(before, MenuTests.LayerOffsets().Sum());
        }
    }
}
