/*
 * Drives the title, main menu, options, credits, quit, game-select and loading screens by pressing
 * pad buttons and stepping game time through the shared fixture. The checks cover the screen
 * stack, statics such as volumes and rumble, the music cue, and private fields read by reflection.
 * ExitRequested catches and cancels the Engine's Exiting event, so quit paths can be checked
 * without ending the shared game. Tests that change shared settings restore them in finally
 * blocks. The extern alias reaches the game assembly's own input types, such as the keyboard's key
 * list.
 */
extern alias game;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DreamEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SelnoVia.Tools;
using Xunit;

namespace SelnoVia.Tests
{
    public class MenuTests
    {
        readonly GameFixture game = GameFixture.Shared;

        public static float[] LayerOffsets()
        {
            // Reads the Offset field of each entry in the shared background's private layers list,
            // in list order.
            IList layers = GameFixture.Field<IList>(GameContent.Background, "layers");
            return layers.Cast<object>().Select(l => GameFixture.Field<float>(l, "Offset")).ToArray();
        }

        /// <summary>Runs the action, then one real frame, and tells whether the game asked to exit (the exit is cancelled).</summary>
        bool ExitRequested(Action action)
        {
            bool exiting = false;
            EventHandler<ExitingEventArgs> handler = (s, e) => { exiting = true; e.Cancel = true; };
            // The handler is attached and detached on the game thread, where Exiting is raised.
            // Setting Cancel keeps the shared Engine running.
            game.Do(() => game.Engine.Exiting += handler);
            try
            {
                action();
                // One real frame runs MonoGame's own Tick, so an exit requested by the action is
                // raised within this call.
                game.Frames(1);
            }
            finally
            {
                // The handler is removed even when the action throws, so later tests do not have
                // their exits silently cancelled.
                game.Do(() => game.Engine.Exiting -= handler);
            }
            return exiting;
        }

        void OpenMainMenu()
        {
            // Open skips the intro and leaves only a Title. That title is then swapped for the
            // main menu the way Menus adds it, and 0.6 s passes before any input.
            game.Open(new Title());
            game.Do(() => {
                game.Screens.RemoveScreen(game.Screens.GetScreens()[0]);
                Menus.AddMainMenuScreen(game.Screens);
            });
            game.Advance(0.6);
        }

        [Fact]
        public void TitleStartOpensOneMainMenu()
        {
            game.Open(new Title());
            game.Advance(2.0);
            game.Press(PlayerIndex.One, Buttons.Start);
            game.Advance(1.0);
            // Single shows both that the title left and that exactly one main menu was added.
            Assert.IsType<MainMenu>(game.Stack().Single());

            // Over a main menu already on the stack, Start adds no second one.
            game.Do(() => game.Screens.AddScreen(new Title(), null));
            game.Advance(2.0);
            game.Press(PlayerIndex.One, Buttons.Start);
            game.Advance(1.0);
            Assert.IsType<MainMenu>(game.Stack().Single());
        }

        [Theory]
        [InlineData(0, typeof(GameSelectMenu))]
        [InlineData(1, typeof(OptionsMenu))]
        [InlineData(2, typeof(Credits))]
        [InlineData(3, typeof(Quit))]
        [InlineData(5, typeof(OptionsMenu))]
        public void MainMenuEntriesOpenTheirScreens(int downs, Type screen)
        {
            OpenMainMenu();
            for (int i = 0; i < downs; i++)
                game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(0.6);
            Assert.IsType(screen, game.Stack().Last());

            // B leaves the sub-screen; B on the main menu opens Quit, never exits.
            game.Press(PlayerIndex.One, Buttons.B);
            game.Advance(0.6);
            Assert.IsType<MainMenu>(game.Stack().Last());
            game.Press(PlayerIndex.One, Buttons.B);
            game.Advance(0.6);
            Assert.IsType<Quit>(game.Stack().Last());
        }

        [Fact]
        public void AFastLoadCutsStraightToTheScreenWithoutTheLoadingMessage()
        {
            game.PastIntro();
            // false asks for a load without the loading message. The loading screen is captured
            // while it is still on top.
            game.Do(() => LoadingScreen.Load(game.Screens, false, null, new MainMenu()));
            LoadingScreen loading = game.Top<LoadingScreen>();
            game.Advance(1.0);
            Assert.IsType<MainMenu>(game.Stack().Single());
            // The message's animation timer never advanced, so the message was never shown.
            Assert.Equal(TimeSpan.Zero, GameFixture.Field<TimeSpan>(loading, "loadAnimationTimer"));
        }

        [Fact]
        public void MainMenuReturnsToTitleAfterThirtyIdleSeconds()
        {
            OpenMainMenu();
            // The press at 29 s resets the idle timer. A further 29 s (58 in all) still leaves the
            // menu, but 3 more, 32 s after the press, return to the title.
            game.Advance(29);
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Advance(29);
            Assert.IsType<MainMenu>(game.Stack().Single());

            game.Advance(3);
            Assert.IsType<Title>(game.Stack().Single());
        }

        [Fact]
        public void EachMainMenuVisitPlaysTheNextMenuTrack()
        {
            List<string> played = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                OpenMainMenu();
                // Records the cue's name for each visit, or null when nothing is playing, which
                // fails the comparison.
                played.Add(game.Music().IsPlaying ? game.Music().Name : null);
            }
            // Names are expected to be "menu" followed by a digit. Index 4 is that digit, so if
            // the first visit plays menu2, the expected run is menu2, menu0, menu1, menu2.
            int first = played[0][4] - '0';
            Assert.Equal(Enumerable.Range(first, 4).Select(n => "menu" + n % 3), played);
        }

        [Fact]
        public void OptionsStepVolumesAndToggleVibration()
        {
            game.Open(new OptionsMenu());
            game.Advance(0.6);
            try
            {
                // Volumes step by 0.2. Music goes from 1 to 0.8, clamps at 0 after five more
                // lefts, then rises to 0.2.
                game.Press(PlayerIndex.One, Buttons.DPadLeft);
                Assert.Equal(0.8f, MusicPlayer.Volume, 3);
                for (int i = 0; i < 5; i++)
                    game.Press(PlayerIndex.One, Buttons.DPadLeft);
                Assert.Equal(0f, MusicPlayer.Volume);
                game.Press(PlayerIndex.One, Buttons.DPadRight);
                Assert.Equal(0.2f, MusicPlayer.Volume, 3);

                game.Press(PlayerIndex.One, Buttons.DPadDown);
                // The second row is sound: two lefts take it from 1 to 0.6, and five rights clamp
                // it at 1.
                game.Press(PlayerIndex.One, Buttons.DPadLeft);
                game.Press(PlayerIndex.One, Buttons.DPadLeft);
                Assert.Equal(0.6f, SoundPlayer.Volume, 3);
                for (int i = 0; i < 5; i++)
                    game.Press(PlayerIndex.One, Buttons.DPadRight);
                Assert.Equal(1f, SoundPlayer.Volume);

                game.Press(PlayerIndex.One, Buttons.DPadDown);
                bool rumbleOff = PadInput.IsRumbleDisabled;
                game.Press(PlayerIndex.One, Buttons.A);
                // The third row toggles rumble with A and again with a d-pad right.
                Assert.Equal(!rumbleOff, PadInput.IsRumbleDisabled);
                game.Press(PlayerIndex.One, Buttons.DPadRight);
                Assert.Equal(rumbleOff, PadInput.IsRumbleDisabled);

                game.Press(PlayerIndex.One, Buttons.B);
                game.Advance(0.6);
                // B leaves Options, and since it was the only screen, the stack is empty.
                Assert.Empty(game.Stack());
            }
            finally
            {
                // Five increases bring music back to 1 from anywhere down to 0, so a failure
                // mid-test still restores it.
                game.Do(() => { for (int i = 0; i < 5; i++) MusicPlayer.IncreaseVolume(); });
            }
        }

        [Fact]
        public void CreditsCarouselWrapsBothWays()
        {
            Credits credits = new Credits();
            game.Open(credits);
            game.Advance(0.6);
            game.Press(PlayerIndex.One, Buttons.DPadLeft);
            // Left from the first entry wraps to index 6. Two rights then go 6 to 0 to 1.
            Assert.Equal(6, GameFixture.Field<int>(credits, "selectionIndex"));
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            Assert.Equal(1, GameFixture.Field<int>(credits, "selectionIndex"));
        }

        [Fact]
        public void QuitReturnsOnBAndExitsOnBack()
        {
            OpenMainMenu();
            game.Press(PlayerIndex.One, Buttons.B);
            game.Advance(0.6);
            // On the main menu B opens Quit. B inside Quit returns to the menu without an exit
            // request, while Back inside Quit requests one.
            Assert.False(ExitRequested(() => game.Press(PlayerIndex.One, Buttons.B)));
            game.Advance(0.6);
            Assert.IsType<MainMenu>(game.Stack().Last());

            game.Press(PlayerIndex.One, Buttons.B);
            game.Advance(0.6);
            Assert.True(ExitRequested(() => game.Press(PlayerIndex.One, Buttons.Back)));
        }

        [Fact]
        public void EscapeClosesTheGame()
        {
            game.PastIntro();
            // Keyboard keeps its pressed keys in this private static list. Escape is added for one
            // update step and removed on the game thread.
            List<Keys> keys = GameFixture.Field<List<Keys>>(typeof(Keyboard), "_keys");
            Assert.True(ExitRequested(() => {
                game.Do(() => keys.Add(Keys.Escape));
                game.Advance(0.02, 0.02);
                game.Do(() => keys.Remove(Keys.Escape));
            }));
        }

        [Fact]
        public void TrialStartsOnlyTheFirstGame()
        {
            GameSelectMenu select = new GameSelectMenu();
            game.Open(select);
            game.Advance(0.6);
            // Trial mode is on during tests. The first entry still opens a lobby for game type 0.
            game.Press(PlayerIndex.One, Buttons.A);
            Assert.Equal(0, GameFixture.Field<int>(game.Top<Lobby>(), "gameType"));

            // Open clears the lobby and pushes the same select screen instance again.
            game.Open(select);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            game.Press(PlayerIndex.One, Buttons.A);
            // The second entry does nothing while in trial mode.
            Assert.Null(game.Top<Lobby>());

            Guide.SimulateTrialMode = false;
            try
            {
                game.Press(PlayerIndex.One, Buttons.A);
                Assert.Equal(1, GameFixture.Field<int>(game.Top<Lobby>(), "gameType"));
            }
            finally
            {
                // Trial mode is switched back on even on failure, since later tests expect it.
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
