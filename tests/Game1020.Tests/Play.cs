using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1020.Tests
{
    /// <summary>
    /// Runs Game1 as Program does, with a component that plays a script after each Game1 update: a
    /// yielded number waits that many frames, a yielded condition waits until it holds (at most
    /// 1500 frames), a yielded script is played in place.
    /// </summary>
    class Play : GameComponent
    {
        static readonly Dictionary<Keys, int> SdlKeys = new Dictionary<Keys, int>
        {
            { Keys.Enter, 13 }, { Keys.X, 'x' }, { Keys.Right, 0x4000004F }, { Keys.Left, 0x40000050 },
            { Keys.Down, 0x40000051 }, { Keys.Up, 0x40000052 }
        };

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(byte[] sdlEvent);

        Stack<IEnumerator> scripts = new Stack<IEnumerator>();
        int wait;
        int waited;
        Func<bool> until;
        Exception failure;

        Play(Game game, IEnumerable script) : base(game)
        {
            scripts.Push(script.GetEnumerator());
        }

        static bool inOwnProcess;

        /// <summary>
        /// Runs the calling test in a process of its own: MonoGame's sound, window and UI thread
        /// hold one Game a process. A theory passes its arguments on.
        /// </summary>
        public static void InOwnProcess(Action body, params string[] testArgs)
        {
            if (inOwnProcess)
            {
                body();
                return;
            }
            MethodBase test = new StackTrace().GetFrames().Select(f => f.GetMethod())
                .First(m => m.IsDefined(typeof(FactAttribute)));
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { typeof(Play).Assembly.Location, test.DeclaringType.FullName, test.Name }.Concat(testArgs))
            {
                start.ArgumentList.Add(arg);
            }
            using (Process process = Process.Start(start))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                Task<string> error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill(true);
                    process.WaitForExit();
                }
                Assert.True(process.ExitCode == 0, output.Result + error.Result);
            }
        }

        static int Main(string[] args)
        {
            inOwnProcess = true;
            try
            {
                Type type = typeof(Play).Assembly.GetType(args[0]);
                type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), args.Skip(2).ToArray());
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        public static void Run(string root, Func<Game1, IEnumerable> script, params string[] testArgs)
        {
            InOwnProcess(() =>
            {
                Play play;
                using (Game1 game = new Game1())
                {
                    game.Content.RootDirectory = root;
                    game.Components.Add(play = new Play(game, script(game)));
                    game.Run();
                }
                if (play.failure != null)
                {
                    throw new Exception("script failed", play.failure);
                }
                Assert.Empty(play.scripts);
            }, testArgs);
        }

        /// <summary>
        /// The game time that the updates have been given, which runs ahead of the frame count
        /// when the game runs slowly.
        /// </summary>
        public static double Seconds { get; private set; }

        public override void Update(GameTime gameTime)
        {
            Seconds += gameTime.ElapsedGameTime.TotalSeconds;
            try
            {
                if (until != null)
                {
                    if (!until())
                    {
                        if (++waited > 1500)
                        {
                            throw new TimeoutException("condition never held");
                        }
                        return;
                    }
                    until = null;
                }
                else if (--wait > 0)
                {
                    return;
                }
                while (scripts.Count > 0)
                {
                    if (!scripts.Peek().MoveNext())
                    {
                        scripts.Pop();
                    }
                    else if (scripts.Peek().Current is int frames)
                    {
                        wait = frames;
                        return;
                    }
                    else if (scripts.Peek().Current is Func<bool> condition)
                    {
                        until = condition;
                        waited = 0;
                        return;
                    }
                    else
                    {
                        scripts.Push(((IEnumerable)scripts.Peek().Current).GetEnumerator());
                    }
                }
                Game.Exit();
            }
            catch (Exception e)
            {
                failure = failure ?? e;
                Game.Exit();
            }
        }

        /// <summary>
        /// Pushes a key event into SDL's queue, which the game reads on its next frame.
        /// </summary>
        public static void Key(Keys key, bool down)
        {
            byte[] sdlEvent = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(sdlEvent, 0);
            sdlEvent[12] = (byte)(down ? 1 : 0);
            BitConverter.GetBytes(SdlKeys[key]).CopyTo(sdlEvent, 20);
            SDL_PushEvent(sdlEvent);
        }

        /// <summary>
        /// Presses the key and waits until the game reads it down; lets it go a frame later and
        /// waits until the game reads it up.
        /// </summary>
        public static IEnumerable Press(Keys key)
        {
            Key(key, true);
            yield return (Func<bool>)(() => Keyboard.GetState().IsKeyDown(key));
            yield return 1;
            Key(key, false);
            yield return (Func<bool>)(() => Keyboard.GetState().IsKeyUp(key));
        }

        /// <summary>
        /// Enter on the menu's first entry, until the new game plays.
        /// </summary>
        public static IEnumerable Start(Game1 game)
        {
            yield return Press(Keys.Enter);
            yield return (Func<bool>)(() => GamePlayOf(game).GamePlayStates == Game1020.GamePlay.GamePlayState.Playing);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static GamePlay GamePlayOf(Game1 game)
        {
            return Field<GamePlay>(game, "gamePlay");
        }

        public static Player PlayerOf(Game1 game)
        {
            return Field<Player>(GamePlayOf(game), "player");
        }

        /// <summary>
        /// True while a one-shot play of the effect is in MonoGame's list of playing instances.
        /// </summary>
        public static bool Sounding(SoundEffect effect)
        {
            Type pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            var playing = (List<SoundEffectInstance>)pool.GetField("_playingInstances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo effectField = typeof(SoundEffectInstance).GetField("_effect", BindingFlags.NonPublic | BindingFlags.Instance);
            return playing.Any(i => effectField.GetValue(i) == effect && i.State == SoundState.Playing);
        }

        /// <summary>
        /// A content root holding the built content and a Map/Map1.tmx made of the rows: '#' and
        /// '=' are gids 1 and 2 in layer 0; a mark is its gid in layer 1.
        /// </summary>
        public static string Level(string name, params string[] rows)
        {
            string root = Path.Combine("Cases", name);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Content"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(AppContext.BaseDirectory, root, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Content"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
            string marks = "#1=2P100[61]62g81u82f83v84s85b86c91h3k98t97d99";
            Func<char, int, string> gid = (c, layer) =>
            {
                int at = marks.IndexOf(c);
                bool ground = c == '#' || c == '=';
                return at < 0 || ground != (layer == 0) ? "0" : new string(marks.Substring(at + 1).TakeWhile(char.IsDigit).ToArray());
            };
            string layers = "";
            for (int layer = 0; layer < 2; layer++)
            {
                layers += string.Format("<layer width=\"{0}\" height=\"{1}\"><data encoding=\"csv\">{2}</data></layer>",
                    rows[0].Length, rows.Length, string.Join(",\n", rows.Select(r => string.Join(",", r.Select(c => gid(c, layer))))));
            }
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, root, "Map", "Map1.tmx"), string.Format(
                "<map width=\"{0}\" height=\"{1}\" tilewidth=\"32\" tileheight=\"32\"><tileset firstgid=\"1\" name=\"Tiles\" tilewidth=\"32\" tileheight=\"32\">" +
                "<image source=\"Tiles.png\" width=\"320\" height=\"320\"/></tileset>{2}</map>", rows[0].Length, rows.Length, layers));
            return root;
        }
    }
}
