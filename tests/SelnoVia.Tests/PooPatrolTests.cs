/*
 * Tests Poo Patrol's players, camera, level-file parsing and pick-ups. The first test runs a whole
 * PooPatrolGame through the loading screen. The others build a Level or Player on the game thread
 * and call Update themselves with GameTimes of a chosen size, so timing is exact and no screen is
 * involved. Pad state is set through the game assembly's GamePad and cleared in finally blocks, so
 * held buttons cannot reach later tests. LoadLevel swaps the level file on disk and restores it
 * afterward.
 */
extern alias game;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DreamEngine;
using SelnoVia.MiniGames.PooPatrol;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class PooPatrolTests
    {
        readonly GameFixture game = GameFixture.Shared;

        static GameTime Step(double seconds)
        {
            // Only the elapsed part is set. Total time stays zero.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void PlayersMoveTheCameraFollowsAndAPiecePicksUp()
        {
            game.PastIntro();
            // Built inside Get, so its constructor runs on the game's thread.
            PooPatrolGame patrol = game.Get(() => new PooPatrolGame(new[] { 1, 2, 0, 0 }));
            game.Load(patrol);
            game.Advance(2.0, 0.25);
            Assert.Same(patrol, game.Stack().Single());
            try
            {
                game.Hold(PlayerIndex.One, Buttons.DPadRight, Buttons.DPadDown);
                game.Advance(1.0);
                game.Release(PlayerIndex.One);
                game.Advance(2.0, 0.5);
                game.Do(() => {
                    List<Player> players = GameFixture.Field<List<Player>>(patrol, "players");
                    Rectangle one = players[0].Box, two = players[1].Box;
                    // Holding right and down together moves player one the same distance on both
                    // axes, while player two, never driven, stays at the origin.
                    Assert.True(one.X > 20 && one.X == one.Y);
                    Assert.Equal(Point.Zero, two.Location);
                    Vector2 focus = GameFixture.Field<Camera>(patrol, "camera").Focus;
                    // With player two at the origin, the camera focus is expected within one pixel
                    // of half of player one's position, the point midway between the two players.
                    Assert.InRange(focus.X, one.X / 2f - 1, one.X / 2f + 1);
                    Assert.InRange(focus.Y, one.Y / 2f - 1, one.Y / 2f + 1);
                });

                // A piece drops under player one 8 to 14 s in and lies 10 s; A takes it.
                game.Advance(11.5, 0.5);
                Player first = game.Get(() => GameFixture.Field<List<Player>>(patrol, "players")[0]);
                PooPiece poo = game.Get(() => GameFixture.Field<PooPiece>(first, "poo"));
                Assert.True(game.Get(() => poo.IsActive));
                game.Press(PlayerIndex.One, Buttons.A);
                Assert.False(game.Get(() => poo.IsActive));
                // A takes the dropped piece: it turns inactive and the player's pick-ups hold one
                // entry.
                Assert.Equal(1, game.Get(() => GameFixture.Field<List<IPickUp>>(first, "pickUps").Count));
            }
            finally
            {
                // Clears every pad state the test set, even when an assertion fails.
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }

        /// <summary>Writes the level file the game reads, loads a Level from it, and puts the file back.</summary>
        Level LoadLevel(params string[] lines)
        {
            // The file sits in the test output directory and is restored in finally, even if
            // loading throws.
            string path = Path.Combine(AppContext.BaseDirectory, "Content/PooPatrol/Levels/pplevel_0.txt");
            string original = File.ReadAllText(path);
            try
            {
                File.WriteAllLines(path, lines);
                // Get waits for the game thread, so LoadContent reads the swapped file before the
                // finally puts the original back.
                return game.Get(() => {
                    Level level = new Level(new Random(1));
                    level.LoadContent(new ContentManager(game.Engine.Services, "Content"));
                    return level;
                });
            }
            finally
            {
                File.WriteAllText(path, original);
            }
        }

        static string[] Rows(params string[] first)
        {
            // Pads the given lines to 20 counted rows of 20 dashes. Lines starting with "/" are
            // not counted, so Rows("// pieces", "1---…", "/", "…---2") counts two rows and adds
            // 18.
            return first.Concat(Enumerable.Repeat(new string('-', 20), 20 - first.Count(l => !l.StartsWith("/")))).ToArray();
        }

        [Fact]
        public void LevelPlacesEachPieceInsideItsCellAndSkipsCommentLines()
        {
            Level level = LoadLevel(Rows("// pieces", "1-------------------", "/", "-------------------2"));

            game.Do(() => {
                // Cells are 50 px. The "1" in row 0, column 0 gives (0, 0). The "/" line is
                // skipped, so the "2" in column 19 is row 1, giving (950, 50).
                Assert.Equal(new[] { new Vector2(0, 0), new Vector2(950, 50) }, GameFixture.Field<List<Vector2>>(level, "gridZones"));
                Vector2 one = GameFixture.Field<List<Vector2>>(level, "gameItems1").Single();
                Vector2 two = GameFixture.Field<List<Vector2>>(level, "gameItems2").Single();
                // Each item is placed somewhere within the first 30 px of its cell on both axes.
                Assert.InRange(one.X, 0, 29);
                Assert.InRange(one.Y, 0, 29);
                Assert.InRange(two.X, 950, 979);
                Assert.InRange(two.Y, 50, 79);
            });
        }

        [Theory]
        [InlineData("'x', isn't a valid level asset identifier", "--x--")]
        [InlineData("Line 2 must be 20 characters long", "// a comment is not counted", "--------------------", "-----")]
        public void LevelRejectsBadCharactersAndLineLengths(string message, params string[] lines)
        {
            Exception error = Assert.ThrowsAny<Exception>(() => LoadLevel(Rows(lines)));
            Assert.Equal(message, error.Message);
        }

        /// <summary>A player of speed 5 in a 1000x1000 world, driven by pad one through its own Update.</summary>
        Player NewPlayer()
        {
            return game.Get(() => {
                // Both random sources are seeded with 1, so the drop time is the same on every
                // run.
                Player player = new Player(1, 5, new Level(new Random(1)), new Random(1), 200);
                player.LoadContent(new ContentManager(game.Engine.Services, "Content"), new Rectangle(0, 0, 1000, 1000));
                return player;
            });
        }

        void Drive(Player player, int updates, double seconds, params Buttons[] held)
        {
            // Holding an empty button list releases the pad.
            game.Hold(PlayerIndex.One, held);
            game.Do(() => {
                for (int i = 0; i < updates; i++)
                    player.Update(Step(seconds));
            });
        }

        /// <summary>Lets time pass a second at a time until the player's piece drops (8 to 14 s).</summary>
        void DropPiece(Player player, PooPiece poo)
        {
            // At most 15 one-second updates, which covers a drop due between 8 and 14 s.
            for (int i = 0; i < 15 && !game.Get(() => poo.IsActive); i++)
                Drive(player, 1, 1.0);
            Assert.True(game.Get(() => poo.IsActive));
        }

        void PressA(Player player)
        {
            // A is down for one update and up for the next, giving one press edge.
            Drive(player, 1, 0.01, Buttons.A);
            Drive(player, 1, 0.01);
        }

        [Fact]
        public void APieceIsPickedUpOnlyWhileItIsDownAndThePlayerTouchesIt()
        {
            Player player = NewPlayer();
            PooPiece poo = game.Get(() => GameFixture.Field<PooPiece>(player, "poo"));
            Func<IPickUp[]> pickUps = () => game.Get(() => GameFixture.Field<List<IPickUp>>(player, "pickUps").ToArray());
            try
            {
                PressA(player);
                // Before any piece has dropped, A picks up nothing.
                Assert.Empty(pickUps());

                DropPiece(player, poo);
                Drive(player, 20, 0.01, Buttons.DPadRight);
                PressA(player);
                // Twenty 0.01 s steps to the right carry the player out of reach, so A leaves the
                // piece down. The same steps back to the left return it into reach.
                Assert.True(game.Get(() => poo.IsActive));
                Assert.Empty(pickUps());

                Drive(player, 20, 0.01, Buttons.DPadLeft);
                PressA(player);
                Assert.False(game.Get(() => poo.IsActive));
                Assert.Same(poo, pickUps().Single());
                // Only a piece left to rot lowers the meter.
                Assert.Equal(50f, game.Get(() => GameFixture.Field<float>(player, "score")));
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }

        [Fact]
        public void AnUntakenPieceRotsAfterTenSecondsAndLowersTheMeter()
        {
            Player player = NewPlayer();
            PooPiece poo = game.Get(() => GameFixture.Field<PooPiece>(player, "poo"));
            try
            {
                DropPiece(player, poo);
                // After the drop the piece lasts nine more seconds and rots on the tenth, which
                // lowers the score from 50 to 40.
                Drive(player, 9, 1.0);
                Assert.True(game.Get(() => poo.IsActive));
                Drive(player, 1, 1.0);
                Assert.False(game.Get(() => poo.IsActive));
                Assert.Equal(40f, game.Get(() => GameFixture.Field<float>(player, "score")));
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }

        [Fact]
        public void PlayersStayInsideTheWorld()
        {
            Player player = NewPlayer();
            try
            {
                Drive(player, 300, 0.01, Buttons.DPadRight, Buttons.DPadUp);
                Drive(player, 1, 0.01);
                // In a 1000 px world a 50 px box stops at 950. Three hundred steps towards the
                // top-right corner pin it at (950, 0), and the reverse pins it at (0, 950). Each
                // empty Drive in between releases the pad.
                Assert.Equal(new Point(950, 0), game.Get(() => player.Box.Location));
                Drive(player, 300, 0.01, Buttons.DPadLeft, Buttons.DPadDown);
                Drive(player, 1, 0.01);
                Assert.Equal(new Point(0, 950), game.Get(() => player.Box.Location));
            }
            finally
            {
                game::Microsoft.Xna.Framework.Input.GamePad.ClearStates();
            }
        }
    }
}
