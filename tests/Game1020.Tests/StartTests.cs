/*
 * Runs Program.Main itself in its own process and ends it through the menu. Once the menu music
 * plays, a background task presses Down and then Enter, 200 ms per step. Main is private and is
 * reached by reflection; the test passes when it returns.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1020.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramShowsTheMenuAndEndsOnItsSecondEntry()
        {
            Play.InOwnProcess(() =>
            {
                Task.Run(() =>
                {
                    SpinWait.SpinUntil(() => Game1.menuInstance != null && Game1.menuInstance.State == SoundState.Playing);
                    foreach (Keys key in new[] { Keys.Down, Keys.Enter })
                    {
                        Play.Key(key, true);
                        Thread.Sleep(200);
                        Play.Key(key, false);
                        Thread.Sleep(200);
                    }
                });
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            });
        }
    }
}
