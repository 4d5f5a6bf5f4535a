/*
 * Drives the menu with real key events: a held Down moves the selection bar one entry and Up moves
 * it back. Enter on the first entry starts a game and swaps the menu music for the background
 * music.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1020.Tests
{
    public class MenuTests
    {
        [Fact]
        public void UpAndDownMoveTheBarOnceAPressAndEnterOnTheFirstEntryStartsAGame()
        {
            Play.Run("Content", game => Menu(game));
        }

        static IEnumerable Menu(Game1 game)
        {
            GameMenu menu = Play.Field<GameMenu>(game, "gameMenu");
            Play.Key(Keys.Down, true);
            yield return (Func<bool>)(() => Keyboard.GetState().IsKeyDown(Keys.Down));
            // Down stays held five more frames, yet the bar moves only once; the two entries are
            // 51 pixels apart, at y 284 and 335.
            yield return 5;
            Assert.Equal(new Vector2(334, 335), Play.Field<Vector2>(menu, "selectPos"));
            Play.Key(Keys.Down, false);
            yield return Play.Press(Keys.Up);
            Assert.Equal(new Vector2(334, 284), Play.Field<Vector2>(menu, "selectPos"));
            Assert.Equal(SoundState.Playing, Game1.menuInstance.State);

            yield return Play.Press(Keys.Enter);
            yield return 2;
            Assert.Equal(GamePlay.GamePlayState.Playing, Play.GamePlayOf(game).GamePlayStates);
            Assert.Equal(SoundState.Stopped, Game1.menuInstance.State);
            Assert.Equal(SoundState.Playing, Game1.backgroundInstance.State);
        }
    }
}
