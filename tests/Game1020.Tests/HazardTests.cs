/*
 * Checks what hazards do to the player, each test in its own game process. Each hazard mark in a
 * small floored room takes exactly one heart, with the damage state and the hurt sound. Lost
 * hearts come three seconds apart, losing the last heart ends the game, and ground tiles stop
 * bullets. A level's event starts and is removed as the view scrolls past it. Rooms are character
 * rows that Play.Level turns into a map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using tmxCode;
using Xunit;

namespace Game1020.Tests
{
    public class HazardTests
    {
        /// <summary>
        /// Nine rows with a floor, the player at column 2 on it, one event over the map, and the
        /// given marks.
        /// </summary>
        static string[] Room(params (int column, int row, char mark)[] marks)
        {
            char[][] rows = Enumerable.Range(0, 9).Select(r => new string(r == 8 ? '#' : '.', 14).ToCharArray()).ToArray();
            // The fixed marks are written after the caller's, so they win on a shared cell; '['
            // and ']' at columns 0 and 13 of row 0 (gids 61 and 62) mark the room's one event.
            foreach (var (column, row, mark) in marks.Concat(new[] { (0, 0, '['), (13, 0, ']'), (2, 7, 'P') }))
            {
                rows[row][column] = mark;
            }
            return rows.Select(r => new string(r)).ToArray();
        }

        static readonly Dictionary<string, string[]> Hazards = new Dictionary<string, string[]>
        {
            { "gun", Room((8, 7, 'g')) },
            { "gunUp", Room((2, 1, 'u')) },
            { "gunFive", Room((8, 7, 'f')) },
            { "gunFiveUp", Room((8, 7, 'v')) },
            { "fallStone", Room((2, 1, 's')) },
            { "ballSpin", Room((4, 7, 'b')) },
            { "bigGun", Room((4, 1, 'c')) },
            { "tutorial", Room((0, 5, 'k')) },
        };

        /// <summary>
        /// A theory case runs in its own process too: Play.Run passes the hazard name on, so the
        /// child calls this method again with it. InOwnProcess finds the method because xUnit's
        /// TheoryAttribute derives from FactAttribute.
        /// </summary>
        [Theory]
        [InlineData("gun")]
        [InlineData("gunUp")]
        [InlineData("gunFive")]
        [InlineData("gunFiveUp")]
        [InlineData("fallStone")]
        [InlineData("ballSpin")]
        [InlineData("bigGun")]
        public void HazardTakesAHeartWithTheHurtSound(string hazard)
        {
            Play.Run(Play.Level(hazard, Hazards[hazard]), game => Hurt(game), hazard);
        }

        static IEnumerable Hurt(Game1 game)
        {
            yield return Play.Start(game);
            Player player = Play.PlayerOf(game);
            yield return (Func<bool>)(() => player.HeartNumber < 5);
            Assert.Equal(4, player.HeartNumber);
            Assert.Equal(Player.PlayerState.GetDamage, player.PlayerStates);
            Assert.True(Play.Sounding(Game1.hurtSound));
        }

        [Fact]
        public void AHitLeavesThePlayerSafeForThreeSeconds()
        {
            Play.Run(Play.Level("tutorial", Hazards["tutorial"]), game => Safe(game));
        }

        static IEnumerable Safe(Game1 game)
        {
            yield return Play.Start(game);
            Player player = Play.PlayerOf(game);
            // The first lost heart sets the start time; the next must follow about three seconds
            // of game time later, with a tenth of a second of slack for frame steps.
            yield return (Func<bool>)(() => player.HeartNumber == 4);
            double hit = Play.Seconds;
            yield return (Func<bool>)(() => player.HeartNumber < 4);
            Assert.InRange(Play.Seconds - hit, 2.9, 3.2);
            Assert.Equal(3, player.HeartNumber);
        }

        [Fact]
        public void LosingTheLastHeartEndsTheGame()
        {
            Play.Run(Play.Level("tutorial", Hazards["tutorial"]), game => LastHeart(game));
        }

        static IEnumerable LastHeart(Game1 game)
        {
            yield return Play.Start(game);
            Player player = Play.PlayerOf(game);
            player.HeartNumber = 1;
            yield return (Func<bool>)(() => Play.GamePlayOf(game).GamePlayStates == GamePlay.GamePlayState.GameOver);
            Assert.Equal(0, player.HeartNumber);
            yield return 2;
            Assert.Equal(Player.PlayerState.Die, player.PlayerStates);
        }

        [Fact]
        public void WallsOfGidOneStopBullets()
        {
            // Two '#' tiles, gid 1 in layer 0, fill column 5 of rows 6 and 7, between the gun at
            // column 8 and the player at column 2.
            Play.Run(Play.Level("wall", Room((8, 7, 'g'), (5, 7, '#'), (5, 6, '#'))), game => Wall(game));
        }

        static IEnumerable Wall(Game1 game)
        {
            yield return Play.Start(game);
            Gun gun = Play.Field<List<GameEvent>>(Play.GamePlayOf(game), "listGameEvent")[0].ListGun[0];
            yield return (Func<bool>)(() => gun.ListBullet.Count > 0);
            // Once the first bullet exists, 150 more frames must leave no bullet in flight and all
            // five hearts, so bullets end at the wall rather than reaching the player.
            yield return 150;
            Assert.Empty(gun.ListBullet);
            Assert.Equal(5, Play.PlayerOf(game).HeartNumber);
        }

        [Fact]
        public void EventWakesNearTheViewAndGoesFarBehindIt()
        {
            // An 85-tile-wide level: the event's ends are at columns 30 and 31 of row 0, its
            // falling stone at column 30 of row 1, a ground tile at column 30 of row 3, and the
            // player at column 2.
            string[] rows = Enumerable.Range(0, 9).Select(r => r == 8 ? new string('#', 85) : new string('.', 85)).ToArray();
            rows[0] = new string('.', 30) + "[]" + new string('.', 53);
            rows[1] = new string('.', 30) + "s" + new string('.', 54);
            rows[3] = new string('.', 30) + "#" + new string('.', 54);
            rows[7] = "..P" + new string('.', 82);
            Play.Run(Play.Level("event", rows), game => Event(game));
        }

        static IEnumerable Event(Game1 game)
        {
            yield return Play.Start(game);
            Tmx tmx = Play.Field<Map>(Play.GamePlayOf(game), "map").MapStruct;
            List<GameEvent> events = Play.Field<List<GameEvent>>(Play.GamePlayOf(game), "listGameEvent");
            FallStone stone = events[0].ListFallStone[0];
            Play.Key(Keys.Right, true);
            yield return (Func<bool>)(() => stone.Bound.Y != 32);
            // The stone starts at y 32, row 1, so its first move shows the event woke; the
            // 7.5-pixel range allows about two frames at the walking speed of 4 that MoveTests
            // checks.
            Assert.InRange(tmx.scroll.X, 160.5f, 168);
            yield return (Func<bool>)(() => events.Count == 0);
            Assert.InRange(tmx.scroll.X, 1792.5f, 1800);
        }
    }
}
