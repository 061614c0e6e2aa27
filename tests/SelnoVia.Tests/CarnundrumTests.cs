/*
 * Drives the Carnundrum mini game through the shared GameFixture: tests open screens, step game
 * time with Advance, press pad buttons with Press, run code with Do and read values with Get,
 * pulling private fields such as the player list and the final winners by name with Field. Start
 * builds a CarnundrumGame through Get, opens it and plays it up to the questions. Answer then
 * moves each navigator of the player's current category to a chosen choice and submits with A. The
 * tests check scores, winners, round counts and which screen ends up on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DreamEngine;
using SelnoVia.MiniGames.Carnundrum;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace SelnoVia.Tests
{
    public class CarnundrumTests
    {
        /// <summary>
        /// All tests of this class drive the one game instance held by GameFixture.Shared.
        /// </summary>
        readonly GameFixture game = GameFixture.Shared;

        static List<Player> Players(CarnundrumGame g)
        {
            // Reads the private field named "players", so renaming that field breaks every test
            // that uses this helper.
            return GameFixture.Field<List<Player>>(g, "players");
        }

        static List<int> Winners(MiniGame g)
        {
            return GameFixture.Field<List<int>>(g, "finalWinnersList");
        }

        MiniGameScreen.States State(CarnundrumGame g)
        {
            return game.Get(() => g.State);
        }

        /// <summary>
        /// Plays the intro pages, photos and countdown until the questions start, in coarse steps:
        /// software GL renders each drawn frame, so the tests draw as few as they can.
        /// </summary>
        void ToQuestions(CarnundrumGame g)
        {
            // Stops as soon as the round reaches Playing, after at most 400 Advance calls; the
            // Assert below fails if Playing was never reached.
            for (int i = 0; i < 400 && State(g) != MiniGameScreen.States.Playing; i++)
                game.Advance(0.5, 0.5);
            Assert.Equal(MiniGameScreen.States.Playing, State(g));
        }

        CarnundrumGame Start(int[] seats, RoundData data)
        {
            CarnundrumGame g = game.Get(() => new CarnundrumGame(seats, data));
            game.Open(g);
            ToQuestions(g);
            return g;
        }

        /// <summary>
        /// Answers the player's current category through pad One: pick(navigator, its right answer)
        /// gives the choice to move to; then waits for the marks and the next category.
        /// </summary>
        void Answer(CarnundrumGame g, Player p, Func<int, int, int> pick)
        {
            Category c = game.Get(() => p.ActiveCategory);
            int count = game.Get(() => c.Navigators.Count);
            for (int i = 0; i < count; i++)
            {
                // pick gets the navigator's position and its right answer; the choice it returns
                // is where that navigator is moved.
                int target = game.Get(() => pick(i, c.GetAnswers[i]));
                // Each DPadUp steps the navigator's index. After 8 presses the loop gives up, and
                // the navigator is submitted on whatever index it holds.
                for (int k = 0; k < 8 && game.Get(() => c.Navigators[i].Index) != target; k++)
                    game.Press(PlayerIndex.One, Buttons.DPadUp);
                // DPadRight moves to the next navigator; there is none after the last one.
                if (i < count - 1)
                    game.Press(PlayerIndex.One, Buttons.DPadRight);
            }
            game.Press(PlayerIndex.One, Buttons.A);
            // Waits, in up to 50 steps of 0.1, until the player's category changes or the round
            // leaves Playing.
            for (int i = 0; i < 50 && game.Get(() => p.ActiveCategory == c && g.State == MiniGameScreen.States.Playing); i++)
                game.Advance(0.1);
        }

        [Fact]
        public void LobbyIntroQuestionsWinnerThenMenu()
        {
            game.Open(new Lobby(2, 4));
            // Player one joins with A and starts with Start; after 4 seconds the top screen should
            // be a CarnundrumGame still in its intro.
            game.Press(PlayerIndex.One, Buttons.A);
            game.Press(PlayerIndex.One, Buttons.Start);
            game.Advance(4.0);
            CarnundrumGame g = game.Top<CarnundrumGame>();
            Assert.NotNull(g);
            Assert.Equal(MiniGameScreen.States.Intro, State(g));
            Assert.Equal("carnundrum_intro", game.Music().Name);
            ToQuestions(g);
            Assert.Equal("carnundrum", game.Music().Name);

            Player me = game.Get(() => Players(g)[0]);
            Assert.False(game.Get(() => me.IsAi));
            Assert.True(game.Get(() => Players(g).Skip(1).All(p => p.IsAi)));
            // Answers up to four categories, each one right, stopping early if the round leaves
            // Playing.
            for (int i = 0; i < 4 && State(g) == MiniGameScreen.States.Playing; i++)
                Answer(g, me, (nav, right) => right);

            Assert.Equal(MiniGameScreen.States.ChooseWinner, State(g));
            // Every answer right gives 100: 10 for the building, 4 × 10 for the litter, 3 × 10 for
            // the car and 20 for the plate.
            Assert.Equal(100, game.Get(() => me.Score));
            Assert.Equal(new[] { 1 }, game.Get(() => Winners(g).ToArray()));

            game.Advance(6.0);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(3.0);
            Assert.NotNull(game.Top<MainMenu>());
            Assert.Null(game.Top<CarnundrumGame>());
        }

        [Fact]
        public void CategoriesCountTheSeenAnswersTenAPointPlateTwenty()
        {
            CarnundrumGame g = Start(new[] { 1, 2, 3, 4 }, null);
            Player me = game.Get(() => Players(g)[0]);

            Category building = game.Get(() => me.ActiveCategory);
            Assert.IsType<BuildingCateogry>(building);
            Assert.Equal(new[] { Answers.Building }, game.Get(() => building.GetAnswers.ToArray()));
            Answer(g, me, (nav, right) => right);
            Assert.Equal(10, game.Get(() => me.Score));

            Category litter = game.Get(() => me.ActiveCategory);
            Assert.IsType<LitterCateogry>(litter);
            Assert.Equal(new[] { Answers.Glass, Answers.Metal, Answers.Paper, Answers.Plastic },
                game.Get(() => litter.GetAnswers.ToArray()));
            // (right + 1) % 3 never equals right, so every litter answer is wrong: the score stays
            // at 10, yet every navigator is still marked.
            Answer(g, me, (nav, right) => (right + 1) % 3);
            Assert.Equal(10, game.Get(() => me.Score));
            Assert.True(game.Get(() => litter.Navigators.All(n => n.WasMarked)));

            Category car = game.Get(() => me.ActiveCategory);
            Assert.IsType<CarCateogry>(car);
            Assert.Equal(new[] { Answers.Back, Answers.Decal, Answers.Front }, game.Get(() => car.GetAnswers.ToArray()));
            // Only the first car answer is right, since (right + 1) % 5 differs from right: 10 +
            // 10 = 20.
            Answer(g, me, (nav, right) => nav == 0 ? right : (right + 1) % 5);
            Assert.Equal(20, game.Get(() => me.Score));

            Category plate = game.Get(() => me.ActiveCategory);
            Assert.IsType<PlateCateogry>(plate);
            List<int> plates = game.Get(() => new List<int>(GameFixture.Field<List<int>>(plate, "plateNumbers")));
            int shown = game.Get(() => Answers.NumberPlateDigits);
            // Seven different plate numbers are offered, and the right answer's index points at
            // the number shown; a right plate adds 20, taking the score from 20 to 40.
            Assert.Equal(7, plates.Distinct().Count());
            Assert.Equal(shown, plates[game.Get(() => plate.GetAnswers[0])]);
            Answer(g, me, (nav, right) => right);
            Assert.Equal(40, game.Get(() => me.Score));

            // Finished, but the other players are still answering: the round goes on.
            Assert.Null(game.Get(() => me.ActiveCategory));
            Assert.Equal(MiniGameScreen.States.Playing, State(g));
        }

        [Fact]
        public void ClockEndsEachRoundTopScoresDrawLastRoundShowsOverallWinners()
        {
            int[] seats = { 1, 2, 3, 4 };
            RoundData data = new RoundData(2, seats);
            CarnundrumGame g = Start(seats, data);
            game.Do(() => {
                // Players 1 and 2 tie at 30 and player 3 has 20, so the round's winners are
                // players 1 and 2.
                Players(g)[0].OnScorePoint(30, null);
                Players(g)[1].OnScorePoint(30, null);
                Players(g)[2].OnScorePoint(20, null);
            });
            // Brings the clock to 44 seconds, where the round is still on; the next 1.5 seconds
            // must end it.
            game.Advance(44.0 - game.Get(() => g.Clock.Seconds), 0.5);
            Assert.Equal(MiniGameScreen.States.Playing, State(g));
            game.Advance(1.5);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, State(g));
            Assert.Equal(new[] { 1, 2 }, game.Get(() => Winners(g).ToArray()));
            // RoundData was made with 2 rounds; one has been counted so far.
            Assert.Equal(1, data.RoundCount);

            game.Advance(6.0);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(3.0);
            CarnundrumGame next = game.Top<CarnundrumGame>();
            Assert.NotNull(next);
            Assert.NotSame(g, next);
            ToQuestions(next);
            // Nobody scores in the last round: no round winner, the overall winners are shown.
            game.Advance(46.0, 0.5);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, State(next));
            Assert.Equal(2, data.RoundCount);
            // The last round has no scorer, so the winners shown are the overall ones from the
            // first round.
            Assert.Equal(new[] { 1, 2 }, game.Get(() => Winners(next).ToArray()));

            game.Advance(6.0);
            game.Press(PlayerIndex.One, Buttons.A);
            game.Advance(3.0);
            Assert.NotNull(game.Top<MainMenu>());
        }

        [Fact]
        public void ComputerPlayersTakeTheBoardsNoHumanHolds()
        {
            CarnundrumGame g = game.Get(() => new CarnundrumGame(new[] { 2, 0, 0, 0 }, null));
            game.Open(g);
            // With seats {2, 0, 0, 0}, the human player numbered 2 comes first and computer
            // players take numbers 1, 3 and 4.
            Assert.Equal(new[] { 2, 1, 3, 4 }, game.Get(() => Players(g).Select(p => p.PlayerNumber).ToArray()));
        }

        [Fact]
        public void NavigatorsStartOnAnyChoiceButTheBannedOne()
        {
            Random rand = new Random(7);
            // Sixty navigators built with 3 and 1 as their first and third arguments, from seed 7,
            // start only on 0 or 2, never on 1.
            int[] starts = Enumerable.Range(0, 60).Select(i => new Navigator(3, Vector2.Zero, 1, rand, null).Index).ToArray();
            Assert.Equal(new[] { 0, 2 }, starts.Distinct().OrderBy(i => i));
        }

        [Fact]
        public void ComputerPlayersSubmitAnswersButCannotWinAlone()
        {
            CarnundrumGame g = Start(new[] { 1, 0, 0, 0 }, null);
            for (int i = 0; i < 50 && State(g) == MiniGameScreen.States.Playing; i++)
                game.Advance(1.0, 0.25);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, State(g));
            List<Player> players = game.Get(() => Players(g));
            // When the round ends, each computer player has either no category left or one that is
            // not showing its question.
            Assert.True(game.Get(() => players.Skip(1).All(p => p.ActiveCategory == null || !p.ActiveCategory.IsShowQuestion)));
            int top = game.Get(() => players.Max(p => p.Score));
            Assert.True(top > 0);
            // The winners are exactly the players tied at the top score.
            Assert.Equal(game.Get(() => players.Where(p => p.Score == top).Select(p => p.PlayerNumber).ToArray()),
                game.Get(() => Winners(g).ToArray()));

            g = Start(new[] { 1, 0, 0, 0 }, null);
            game.Do(() => {
                Players(g)[0].OnScorePoint(10, null);
                // In a fresh game a computer player leads with 100 against the human's 10; the
                // test expects the round to end at once with no winners.
                Players(g)[1].OnScorePoint(100, null);
            });
            game.Advance(0.1);
            Assert.Equal(MiniGameScreen.States.ChooseWinner, State(g));
            Assert.Empty(game.Get(() => Winners(g)));
        }
    }
}
