/*
 * Runs every test on one thread that owns the game window and its GL context. The first test
 * starts Game1 with one frame, as Program does; the helpers then drive its screens with frames of
 * chosen length, held keys and real mouse buttons (pressed with xdotool under Xvfb).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Hackathon.Screens;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Hackathon.Tests
{
    static class TestGame
    {
        public static Game1 Game;
        static BlockingCollection<Action> work = new BlockingCollection<Action>();
        static TimeSpan total = TimeSpan.Zero;

        static TestGame()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs the test body on the game thread and rethrows what it throws.
        /// </summary>
        public static void Run(Action<Game1> body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    if (Game == null)
                    {
                        Game = new Game1();
                        Game.RunOneFrame();
                    }
                    Mouse.SetPosition(640, 360);
                    Button("mouseup 1");
                    Button("mouseup 3");
                    Hold();
                    body(Game);
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs one Update of the current screen lasting the given seconds.
        /// </summary>
        public static void Frame(double seconds = 0.02)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(seconds);
            total += elapsed;
            Game.currentScreen.Update(new GameTime(total, elapsed));
        }

        /// <summary>
        /// Releases every key for the keyboard helper's last state, then holds the given keys, so
        /// the next frame sees them pressed.
        /// </summary>
        public static void Hold(params Keys[] held)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            Game1.keyboardControl.Update();
            keys.AddRange(held);
        }

        /// <summary>
        /// Presses or releases a mouse button ("mousedown 1", "mouseup 3") at window point (x, y)
        /// and waits until the game's mouse state shows it.
        /// </summary>
        public static void Button(string action, int x = 640, int y = 360)
        {
            Process.Start("xdotool", action).WaitForExit();
            for (int i = 0; i < 50; i++)
            {
                Mouse.SetPosition(x, y);
                MouseState state = Mouse.GetState();
                ButtonState button = action.EndsWith("1") ? state.LeftButton : state.RightButton;
                if ((button == ButtonState.Pressed) == action.StartsWith("mousedown"))
                    return;
                Thread.Sleep(20);
            }
        }

        public static InGameScreen Start(string mode)
        {
            Game.ScreenEvent(mode, EventArgs.Empty);
            return (InGameScreen)Game.currentScreen;
        }
    }
}
