using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BumbleGame.Tests
{
    /// <summary>
    /// Runs a real Game1 (with the stand-in pad, as Program.Main does) one frame at a time, the way
    /// MonoGame's SDL run loop does: take the window's events, then Tick. Keys are held by putting them
    /// into the keyboard state the SDL platform keeps; the stand-in pad reads the same keys.
    /// Saves go to a folder of the test run's own.
    /// </summary>
    public class GameDriver : IDisposable
    {
        /// <summary>
        /// Instance, static, public and non-public, so that private members of MonoGame and Game1
        /// can be reached.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public readonly Game1 Game;
        readonly object platform;
        readonly MethodInfo pumpEvents;
        readonly List<Keys> keys;

        public GameDriver()
        {
            // "N" gives 32 hex digits without hyphens, so each driver gets its own empty folder.
            string saves = Path.Combine(Path.GetTempPath(), "bumblepig-tests-" + Guid.NewGuid().ToString("N"));
            // This is set before the game is built, so it is already in place when the game
            // starts.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves);

            Game = new Game1();
            StandInPad.Attach(Game);
            // These names are MonoGame internals. If one is not found, GetField or GetMethod
            // returns null, and the next line throws NullReferenceException.
            platform = typeof(Game).GetField("Platform", All).GetValue(Game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", All);
            keys = (List<Keys>)platform.GetType().GetField("_keys", All).GetValue(platform);
            // The first frame initialises the game and loads its content before the platform is
            // marked active.
            Game.RunOneFrame();
            // the window has the focus, as it does when a player runs the game
            platform.GetType().GetProperty("IsActive", All).SetValue(platform, true);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Events are taken before each Tick, as in the SDL loop, so a key event reaches
                // the game in the same frame.
                pumpEvents.Invoke(platform, null);
                Game.Tick();
            }
        }

        /// <summary>Holds the key for two frames and lets it go for two.</summary>
        public void Press(Keys key)
        {
            // The key is seen down on at least one frame and up on a later one, so a press
            // compared against the previous state registers once.
            Hold(key);
            Frames(2);
            Release(key);
            Frames(2);
        }

        // as the platform does for a key event: the keyboard state, then the window's key event
        public void Hold(Keys key) { keys.Add(key); KeyEvent("OnKeyDown", key); }
        /// <summary>
        /// List.Remove drops only one entry, so a key held twice stays down after a single Release.
        /// </summary>
        public void Release(Keys key) { keys.Remove(key); KeyEvent("OnKeyUp", key); }

        void KeyEvent(string name, Keys key)
        {
            typeof(GameWindow).GetMethod(name, All).Invoke(Game.Window, new object[] { new InputKeyEventArgs(key) });
        }

        public T Get<T>(string field)
        {
            // An unknown field gives null and a NullReferenceException; a wrong T throws
            // InvalidCastException. A value-type field comes back as a copy.
            return (T)typeof(Game1).GetField(field, All).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            typeof(Game1).GetField(field, All).SetValue(Game, value);
        }

        public GameState State { get { return Get<GameState>("gameState"); } }

        /// <summary>Runs frames until the condition holds, failing after the given number of seconds of game time.</summary>
        public void Until(Func<bool> condition, float seconds, string what)
        {
            // This assumes one frame is 1/60 s of game time, e.g. 5 seconds allows 300 frames. A
            // condition that already holds costs no frame.
            for (int i = 0; i < seconds * 60; i++)
            {
                if (condition())
                    return;
                Frames(1);
            }
            Assert.Fail("timed out waiting for " + what);
        }

        /// <summary>Past the splash screen and the title screen (Start on the pad), into the town.</summary>
        public void GoToTown()
        {
            Until(() => !Get<bool>("KindlingSplashActive") || State != GameState.Menu, 6, "the splash screen");
            // 130 frames is about 2.2 seconds of game time at 60 a second.
            Frames(130);
            Press(Keys.Space);
            Until(() => State == GameState.Town && !Get<bool>("stateTransition") && !Get<tagScreenFade>("ScreenFade").Fade, 10, "the town");
        }

        /// <summary>
        /// From the town: the pig flies into the garden's box, Enter opens its levels, Down moves to the level,
        /// Enter starts it; returns once the level runs (its tutorial pages may be showing).
        /// </summary>
        public void StartLevel(int garden, int level)
        {
            TownBackground town = Get<TownBackground>("TownMapScreen");
            Rectangle box = town.MapLocations[garden].CollisionBox;
            Get<Bumblepig>("menuPig").spritePosition = new Vector2(box.Center.X, box.Center.Y);
            Frames(2);
            Press(Keys.Enter);
            // Level 0 needs no Down.
            for (int i = 0; i < level; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            Until(() => State == GameState.Game && !Get<bool>("stateTransition") && !Get<tagScreenFade>("ScreenFade").Fade, 10, "the level");
        }

        /// <summary>Marks the six tutorial pages as read in the game's save data, so a level starts without them.</summary>
        public void SkipTutorials()
        {
            object save = Get<object>("saveData");
            foreach (string page in new[] { "First", "Second", "Third", "Fourth", "Fifth", "Sixth" })
                typeof(Game1.SaveGameData).GetField("Tutorial" + page + "Complete").SetValue(save, true);
            // Writing the object back keeps this working if saveData is a value type, because the
            // fields were set on a boxed copy.
            Set("saveData", save);
        }

        /// <summary>
        /// This is the Linux file name of SDL2, so the tests load it only where that library
        /// exists.
        /// </summary>
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        // The game is left open: once a game is disposed, MonoGame's OpenAL sound does not start again in
        // the same process, and the next test class's game would fail to load its sounds. Its stand-in pad
        // goes, so that the next game's pad is the first one again.
        public void Dispose()
        {
            SDL_JoystickDetachVirtual(0);
        }
    }
}
