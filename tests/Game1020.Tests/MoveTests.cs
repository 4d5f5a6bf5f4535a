/*
 * Checks the player's movement on an open 45-tile-wide level: speeding up and stopping, a single
 * jump that lands again, and the view following to the right. A wall at column 40 and the view's
 * left side act as limits.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework.Input;
using tmxCode;
using Xunit;

namespace Game1020.Tests
{
    public class MoveTests
    {
        [Fact]
        public void PlayerWalksJumpsLandsAndIsStoppedByWallsAndTheViewsLeftSide()
        {
            // Rows 5 and 6 have a '#' at column 40 and row 7 is all '#', so the floor's top is at
            // y 224 and the wall's left side at x 1280.
            string open = new string('.', 45), wall = new string('.', 40) + "#....";
            Play.Run(Play.Level("move", open, open, open, open, open, wall, "..P" + wall.Substring(3), new string('#', 45)),
                game => Move(game));
        }

        static IEnumerable Move(Game1 game)
        {
            yield return Play.Start(game);
            yield return 40;
            Player player = Play.PlayerOf(game);
            Tmx tmx = Play.Field<Map>(Play.GamePlayOf(game), "map").MapStruct;
            // 223 is the floor's top, 224, less one.
            Assert.Equal(223, player.Bound.Bottom);

            Play.Key(Keys.Right, true);
            yield return (Func<bool>)(() => player.VelX > 0);
            Assert.Equal(1, player.VelX);
            yield return 5;
            Assert.Equal(4, player.VelX);
            Play.Key(Keys.Right, false);
            yield return (Func<bool>)(() => player.VelX == 0);
            float x = player.PosX;
            yield return 3;
            Assert.Equal(x, player.PosX);

            yield return Play.Press(Keys.X);
            Assert.True(player.PosY < 200);
            Play.Key(Keys.X, true);
            yield return (Func<bool>)(() => Keyboard.GetState().IsKeyDown(Keys.X));
            Assert.True(player.VelY > -8, "a second jump in the air");
            Play.Key(Keys.X, false);
            yield return 60;
            Assert.Equal(223, player.Bound.Bottom);

            Play.Key(Keys.Right, true);
            yield return (Func<bool>)(() => player.PosX > 600);
            // Right of x 600, the view keeps the player 400 pixels from its left side.
            Assert.Equal(player.PosX - 400, tmx.scroll.X);
            yield return Stopped(player);
            Play.Key(Keys.Right, false);
            // 1279 is one pixel left of the wall's 1280.
            Assert.Equal(1279, player.Bound.Right);
            Assert.InRange(tmx.scroll.X, 640, 644);
            yield return (Func<bool>)(() => player.VelX == 0);

            Play.Key(Keys.Left, true);
            yield return Stopped(player);
            Assert.InRange(player.Bound.Left - tmx.scroll.X, 0, 3);
        }

        static IEnumerable Stopped(Player player)
        {
            float last = float.NaN;
            yield return (Func<bool>)(() => player.VelX != 0);
            // The left operand reads the old value before the assignment stores the new one, so
            // this holds once PosX is the same on two frames in a row; NaN makes the first check
            // fail.
            yield return (Func<bool>)(() => last == (last = player.PosX));
        }
    }
}
