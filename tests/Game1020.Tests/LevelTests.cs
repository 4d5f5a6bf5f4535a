/*
 * Checks that the map in Content builds each object at the place of its layer-1 mark. The script
 * runs at the first update, without pressing Enter, and reads the game's private fields through
 * Play.Field.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using tmxCode;
using Xunit;

namespace Game1020.Tests
{
    public class LevelTests
    {
        [Fact]
        public void NewGameOnMap1BuildsEveryMarkAtItsPlace()
        {
            Play.Run("Content", game => Check(game));
        }

        static IEnumerable Check(Game1 game)
        {
            GamePlay gamePlay = Play.GamePlayOf(game);
            Tmx tmx = Play.Field<Map>(gamePlay, "map").MapStruct;
            // One entry per tile, keyed by its layer-1 gid at the tile's top-left pixel; x is the
            // outer loop, so each key's positions run column by column, top to bottom, and the
            // sequence asserts below need the game's lists in that order.
            ILookup<int, Vector2> marks = (from x in Enumerable.Range(0, tmx.MapWidth)
                                           from y in Enumerable.Range(0, tmx.MapHeight)
                                           select new Vector2(x * 32, y * 32)).ToLookup(p => tmx.GetChip((int)p.X, (int)p.Y, 1));
            List<GameEvent> events = Play.Field<List<GameEvent>>(gamePlay, "listGameEvent");

            Assert.Equal(marks[100].Single(), Play.PlayerOf(game).Pos);
            Assert.Equal(marks[61].Count(), events.Count);
            // ListGun and ListGunFive positions sit 1 pixel left and 4 up from the mark, so a mark
            // at tile (10, 7), pixel (320, 224), gives (319, 220); the Up kinds move only 1 left.
            Assert.Equal(marks[81].Select(m => m + new Vector2(-1, -4)), events.SelectMany(e => e.ListGun).Select(g => g.Pos));
            Assert.Equal(marks[82].Select(m => m + new Vector2(-1, 0)), events.SelectMany(e => e.ListGunUp).Select(g => g.Pos));
            Assert.Equal(marks[83].Select(m => m + new Vector2(-1, -4)), events.SelectMany(e => e.ListGunFive).Select(g => g.Pos));
            Assert.Equal(marks[84].Select(m => m + new Vector2(-1, 0)), events.SelectMany(e => e.ListGunFiveUp).Select(g => g.Pos));
            Assert.Equal(marks[85].Select(m => m.X), events.SelectMany(e => e.ListFallStone).Select(s => s.PosX));
            Assert.Equal(marks[86].Select(m => m.X - 60), events.SelectMany(e => e.ListBallSpin).Select(b => b.MaxLeftPosX));
            Assert.Equal(marks[91].Count(), events.SelectMany(e => e.ListBigGun).Count());
            // Without these, the count and sequence checks would pass on a map that has none of
            // these marks.
            Assert.NotEmpty(marks[91]);
            Assert.Equal(marks[3].Select(m => m.ToPoint()), Play.Field<List<HeartSpin>>(gamePlay, "listHeartSpin").Select(h => h.Bound.Location));
            Assert.NotEmpty(marks[3]);
            Assert.Equal(marks[99].Single(), Play.Field<Vector2>(gamePlay, "winDoorPos"));
            Assert.Equal(marks[97].Single(), Play.Field<Vector2>(gamePlay, "tutorialPos1"));
            Assert.Equal(marks[98].Single(), Play.Field<Vector2>(gamePlay, "tutorialPos2"));
            yield break;
        }
    }
}
