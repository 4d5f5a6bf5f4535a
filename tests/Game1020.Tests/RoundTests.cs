/*
 * Checks how a round changes and ends. A touched heart adds one heart and is removed. Falling
 * below the map gives game over for five seconds, and reaching the door gives game clear for
 * three; each plays its music before the menu returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1020.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Nine rows: the optional door row is row 6, the player's row is row 7, and row 8 is solid
        /// ground.
        /// </summary>
        static string[] Floor(string playerRow, string doorRow = null)
        {
            string sky = new string('.', playerRow.Length);
            return new[] { sky, sky, sky, sky, sky, sky, doorRow ?? sky, playerRow, new string('#', playerRow.Length) };
        }

        [Fact]
        public void TouchingAHeartAddsOneAndTakesItAway()
        {
            // The heart at the far left is one frame wide and is not touched.
            Play.Run(Play.Level("heart", Floor("h.......P...h...")), game => Heart(game));
        }

        static IEnumerable Heart(Game1 game)
        {
            yield return Play.Start(game);
            Player player = Play.PlayerOf(game);
            Play.Key(Keys.Right, true);
            yield return (Func<bool>)(() => player.HeartNumber != 5);
            Assert.Equal(6, player.HeartNumber);
            // The heart at column 0 must remain, at x 0, while the one at column 12 is taken away.
            Assert.Equal(0, Assert.Single(Play.Field<List<HeartSpin>>(Play.GamePlayOf(game), "listHeartSpin")).Bound.X);
            Assert.True(Play.Sounding(Game1.pickHeartSound));
        }

        [Fact]
        public void FallingBelowTheMapShowsGameOverForFiveSecondsThenTheMenu()
        {
            // There is no ground anywhere, so the player falls out of the 9-row map.
            Play.Run(Play.Level("fall", "..P...", "......", "......", "......", "......", "......", "......", "......", "......"),
                game => Fall(game));
        }

        static IEnumerable Fall(Game1 game)
        {
            yield return Play.Start(game);
            GamePlay gamePlay = Play.GamePlayOf(game);
            yield return (Func<bool>)(() => gamePlay.GamePlayStates == GamePlay.GamePlayState.GameOver);
            double over = Play.Seconds;
            Assert.Equal(0, Play.PlayerOf(game).HeartNumber);
            yield return 2;
            Assert.Equal(SoundState.Playing, Game1.gameoverInstance.State);
            Assert.Equal(SoundState.Stopped, Game1.backgroundInstance.State);
            // The game's state field is read as an object and matched by name, so the test never
            // names its type.
            yield return (Func<bool>)(() => Play.Field<object>(game, "gameStates").ToString() == "GameMenu");
            Assert.InRange(Play.Seconds - over, 4.9, 5.2);
            yield return 2;
            Assert.Equal(SoundState.Playing, Game1.menuInstance.State);

            // A second game started from the menu begins again with five hearts.
            yield return Play.Start(game);
            Assert.Equal(5, Play.PlayerOf(game).HeartNumber);
        }

        [Fact]
        public void ReachingTheDoorShowsGameClearForThreeSecondsThenTheMenu()
        {
            // The door mark is at column 6 of row 6, one row above the row the player walks along.
            Play.Run(Play.Level("door", Floor("..P.......", "......d...")), game => Door(game));
        }

        static IEnumerable Door(Game1 game)
        {
            yield return Play.Start(game);
            GamePlay gamePlay = Play.GamePlayOf(game);
            Play.Key(Keys.Right, true);
            yield return (Func<bool>)(() => gamePlay.GamePlayStates == GamePlay.GamePlayState.GameClear);
            double clear = Play.Seconds;
            yield return 2;
            Assert.Equal(SoundState.Playing, Game1.gameClearInstance.State);
            Assert.Equal(SoundState.Stopped, Game1.backgroundInstance.State);
            yield return (Func<bool>)(() => Play.Field<object>(game, "gameStates").ToString() == "GameMenu");
            // Game clear lasts three seconds of game time, against five for game over.
            Assert.InRange(Play.Seconds - clear, 2.9, 3.2);
        }
    }
}
