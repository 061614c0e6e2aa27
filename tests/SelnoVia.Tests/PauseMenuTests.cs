/*
 * Reaches a Wastefall round through the Wastefall helpers and checks the pause menu. It checks
 * that pausing freezes the falling litter, that it changes music and sound volume and rumble, that
 * it resumes, and that it quits to the main menu. A second test follows the game's music cue
 * through a pause, a resume and the end of the round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DreamEngine;
using SelnoVia.MiniGames.Wastefall;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class PauseMenuTests
    {
        readonly GameFixture game = GameFixture.Shared;

        [Fact]
        public void StartPausesThePlayVolumesAndVibrationChangeResumeGoesOnQuitLeaves()
        {
            WasteFallGame wf = Wastefall.FromLobby(game, 1);
            Wastefall.ToPlaying(game, wf);
            Player one = Wastefall.Players(game, wf)[0];
            LitterStream stream = game.Get(() => GameFixture.Field<LitterStream>(one, "stream"));
            // Falling is measured as the sum of the active pieces' Y positions, read on the game
            // thread. If the sum is unchanged over a second, nothing moved.
            Func<float> fallen = () => game.Get(() => stream.ActivePieces.Sum(p => p.Position.Y));
            game.Advance(2.0);

            game.Press(PlayerIndex.One, Buttons.Start);
            Assert.NotNull(game.Top<PauseMenu>());
            float before = fallen();
            game.Advance(1.0);
            Assert.Equal(before, fallen());

            // The menu rows run resume, music, sound, vibration and then quit. Each setting is
            // lowered and put straight back, so both volumes end at 1 and rumble ends enabled.
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.DPadLeft);
            Assert.Equal(0.8f, MusicPlayer.Volume, 3);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.DPadLeft);
            Assert.Equal(0.8f, SoundPlayer.Volume, 3);
            game.Press(PlayerIndex.One, Buttons.DPadRight);
            game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.A);
            Assert.True(PadInput.IsRumbleDisabled);
            game.Press(PlayerIndex.One, Buttons.A);
            Assert.False(PadInput.IsRumbleDisabled);
            Assert.Equal(1f, MusicPlayer.Volume, 3);
            Assert.Equal(1f, SoundPlayer.Volume, 3);

            // Three ups return to the first entry, resume. After a second the sum has changed, so
            // play went on.
            for (int i = 0; i < 3; i++)
                game.Press(PlayerIndex.One, Buttons.DPadUp);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(1.0);
            Assert.Null(game.Top<PauseMenu>());
            Assert.NotEqual(before, fallen());

            game.Press(PlayerIndex.One, Buttons.Start);
            // Four downs from resume reach the quit entry, which leaves the game for the main
            // menu.
            for (int i = 0; i < 4; i++)
                game.Press(PlayerIndex.One, Buttons.DPadDown);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(1.0);
            Assert.NotNull(game.Top<MainMenu>());
            Assert.Null(game.Top<WasteFallGame>());
        }

        [Fact]
        public void TheGamePlaysItsTrackPausedWithThePauseMenuThenTheMenuTrack()
        {
            WasteFallGame wf = Wastefall.FromLobby(game, 1);
            Assert.Equal("wastefall", game.Music().Name);
            Assert.True(game.Music().IsPlaying);

            game.Press(PlayerIndex.One, Buttons.Start);
            // Start pauses the game's cue rather than stopping it, and B closes the pause menu and
            // resumes the cue.
            Assert.True(game.Music().IsPaused);
            game.Press(PlayerIndex.One, Buttons.B);
            Assert.False(game.Music().IsPaused);
            Assert.True(game.Music().IsPlaying);

            Wastefall.ToPlaying(game, wf);
            Wastefall.KnockOutComputers(game, wf);
            Wastefall.Continue(game);
            // Once the round is finished and continued, a menu track plays.
            Assert.StartsWith("menu", game.Music().Name);
            Assert.True(game.Music().IsPlaying);
        }
    }
}
