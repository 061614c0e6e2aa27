extern alias game;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("SelnoVia.Tests.StartUpFirst", "SelnoVia.Tests")]

namespace SelnoVia.Tests
{
    /// <summary>
    /// One Engine for the whole test run, owned by a thread of its own: MonoGame's GL context and
    /// SDL window belong to the thread that made them, and xunit runs tests on pool threads.
    /// </summary>
    public sealed class GameFixture
    {
        static readonly Lazy<GameFixture> shared = new Lazy<GameFixture>(() => new GameFixture());

        /// <summary>The one Engine of the test run; the start-up collection runs first.</summary>
        public static GameFixture Shared
        {
            get { return shared.Value; }
        }

        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread owner;
        static readonly MethodInfo update = typeof(Game).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo draw = typeof(Game).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);
        TimeSpan total, drawn;

        public Engine Engine { get; private set; }
        public ScreenManager Screens { get; private set; }

        GameFixture()
        {
            owner = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            owner.IsBackground = true;
            owner.Start();
            Do(() => {
                Engine = new Engine();
                Screens = Engine.Components.OfType<ScreenManager>().Single();
                Engine.RunOneFrame();
            });
        }

        /// <summary>Runs the action on the game's thread and rethrows what it throws.</summary>
        public void Do(Action action)
        {
            if (Thread.CurrentThread == owner)
            {
                action();
                return;
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() => {
                    try { action(); } catch (Exception e) { error = e; } finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Get<T>(Func<T> read)
        {
            T value = default(T);
            Do(() => value = read());
            return value;
        }

        /// <summary>Real frames: MonoGame's own Tick, update and draw.</summary>
        public void Frames(int count)
        {
            Do(() => { for (int i = 0; i < count; i++) Engine.RunOneFrame(); });
        }

        /// <summary>
        /// Game time passed through the Engine's Update in steps of the given size, with the audio
        /// dispatch a real frame runs. A frame is drawn and presented every quarter second of game
        /// time (the loading screen moves on from its Draw); drawing each step is slow under Xvfb.
        /// </summary>
        public void Advance(double seconds, double step = 0.1)
        {
            Do(() => {
                for (double t = 0; t < seconds - 1e-9; t += step)
                {
                    TimeSpan elapsed = TimeSpan.FromSeconds(Math.Min(step, seconds - t));
                    total += elapsed;
                    GameTime time = new GameTime(total, elapsed);
                    update.Invoke(Engine, BindingFlags.DoNotWrapExceptions, null, new object[] { time }, null);
                    if (total - drawn >= TimeSpan.FromSeconds(0.25))
                    {
                        drawn = total;
                        draw.Invoke(Engine, BindingFlags.DoNotWrapExceptions, null, new object[] { time }, null);
                        Engine.GraphicsDevice.Present();
                    }
                    FrameworkDispatcher.Update();
                }
            });
        }

        /// <summary>Holds the buttons on a pad for one update, then releases them for one.</summary>
        public void Press(PlayerIndex pad, params Buttons[] buttons)
        {
            Hold(pad, buttons);
            Advance(0.02, 0.02);
            Release(pad);
            Advance(0.02, 0.02);
        }

        public void Hold(PlayerIndex pad, params Buttons[] buttons)
        {
            game::Microsoft.Xna.Framework.Input.GamePad.SetState(pad, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons));
        }

        public void Release(PlayerIndex pad)
        {
            game::Microsoft.Xna.Framework.Input.GamePad.SetState(pad, new GamePadState());
        }

        public GameScreen[] Stack()
        {
            return Get(() => Screens.GetScreens());
        }

        public T Top<T>() where T : GameScreen
        {
            return Stack().OfType<T>().LastOrDefault();
        }

        /// <summary>A field of a game object or, given a type, a static one, found up the base classes.</summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            FieldInfo field = null;
            for (; field == null && type != null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(owner is Type ? null : owner);
        }

        /// <summary>The music player's current cue.</summary>
        public Cue Music()
        {
            return Get(() => Field<Cue>(typeof(MusicPlayer), "currentCue"));
        }

        /// <summary>Skips the intro with A once, so the title has loaded the shared content.</summary>
        public void PastIntro()
        {
            if (Get(() => GameContent.IsLoaded))
                return;
            Advance(3.0, 0.05);
            Hold(PlayerIndex.One, Buttons.A);
            Advance(0.1);
            Release(PlayerIndex.One);
            Advance(1.0);
        }

        /// <summary>Loads a screen through the loading screen, as the Lobby loads a game.</summary>
        public void Load(GameScreen screen)
        {
            Do(() => LoadingScreen.Load(Screens, true, null, screen));
        }

        /// <summary>Past the intro, replaces every screen with the given one.</summary>
        public void Open(GameScreen screen)
        {
            PastIntro();
            Do(() => {
                foreach (GameScreen old in Screens.GetScreens())
                    Screens.RemoveScreen(old);
                Screens.AddScreen(screen, null);
            });
        }
    }

    /// <summary>Runs the start-up collection before the others, as the game starts only once.</summary>
    public class StartUpFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName.Contains("StartUp") ? 0 : 1);
        }
    }
}
