using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BumbleGame.Tests
{
    public class FadeAndLayoutTests : IClassFixture<GameDriver>
    {
        readonly GameDriver driver;
        public FadeAndLayoutTests(GameDriver driver) { this.driver = driver; }

        /// <summary>Notes the game update (60 a second of game time) at which each condition first holds,
        /// however many updates a Tick runs.</summary>
        class Watch : GameComponent
        {
            /// <summary>
            /// Counts this component's Update calls from 1, so 0 in At can only mean "not yet
            /// seen".
            /// </summary>
            int updates;
            readonly System.Func<bool>[] conditions;
            public readonly int[] At;
            public Watch(Game game, params System.Func<bool>[] conditions) : base(game) { this.conditions = conditions; At = new int[conditions.Length]; }
            public override void Update(GameTime gameTime)
            {
                updates++;
                for (int i = 0; i < conditions.Length; i++)
                    if (At[i] == 0 && conditions[i]()) At[i] = updates;
            }
        }

        tagScreenFade Fade { get { return driver.Get<tagScreenFade>("ScreenFade"); } }

        [Fact]
        public void StartingALevelFadesOutForOneSecondThenSwitchesAndFadesInForOneSecondToTheSameMusicVolume()
        {
            driver.GoToTown();
            driver.SkipTutorials();
            driver.Set("musicVolume", 0.7f);   // the player's setting, three steps down
            // At[0] is the fade starting, At[1] leaving the town, and At[2] out of the town with
            // the fade over.
            var watch = new Watch(driver.Game, () => Fade.Fade, () => driver.State != GameState.Town,
                () => driver.State != GameState.Town && !Fade.Fade);
            // As a component, the watch runs on every game update, even when one Tick runs
            // several.
            driver.Game.Components.Add(watch);

            // the town starts a level with a one-second fade out (Enter on the garden, Enter on its first level)
            Rectangle box = driver.Get<TownBackground>("TownMapScreen").MapLocations[0].CollisionBox;
            // The pig is put in the centre of garden 0's box, so the first Enter opens that
            // garden.
            driver.Get<Bumblepig>("menuPig").spritePosition = new Vector2(box.Center.X, box.Center.Y);
            driver.Frames(2);
            driver.Press(Keys.Enter);
            driver.Press(Keys.Enter);
            Assert.Equal(FadeType.FadeOut, Fade.Type);
            Assert.Equal(GameState.Game, Fade.ScreenSelect);
            Assert.Equal(1.0f, Fade.Time);

            driver.Until(() => watch.At[2] > 0, 5, "the level to fade in");
            // The fixture shares one game across this class's tests, so the watch must not stay
            // behind for them.
            driver.Game.Components.Remove(watch);
            Assert.Equal(GameState.Game, driver.State);
            // 60 updates is one second at 60 a second; 59..62 allows a frame or two of slack on
            // either side.
            Assert.InRange(watch.At[1] - watch.At[0], 59, 62);   // still in the town until the second is over
            Assert.InRange(watch.At[2] - watch.At[1], 59, 62);   // then a second of fading in
            Assert.Equal(0.7f, driver.Get<float>("musicVolume"));   // the music comes back to where it was
        }

        /// <summary>
        /// 5 gardens × 3 levels × day and night gives 30 names, plus one more: 31 in all.
        /// </summary>
        static readonly string[] Layouts = Enumerable.Range(1, 5)
            .SelectMany(g => Enumerable.Range(1, 3).SelectMany(l => new[] { $"bumblepig_{g}-{l}.txt", $"bumblepig_{g}-{l}_night.txt" }))
            .Append("bumblepig_level_01d.txt").ToArray();

        /// <summary>Each layout the game names is where it reads it, ends with the boss row ('?'),
        /// and holds only what Level1.updateLayout places (never 'h', the ladybug, which has no texture).</summary>
        [Fact]
        public void EveryLevelLayoutTheGameNamesLoadsAndHoldsOnlyPlaceableThings()
        {
            // Any character not listed here is reported, including 'h'.
            const string handled = "bcdefgijklmnopqrstuvwxyz?";
            var faults = new List<string>();
            foreach (string name in Layouts)
            {
                // The name is relative, so it is looked up in the test run's current directory.
                if (!File.Exists(name)) { faults.Add(name + ": missing"); continue; }
                List<List<char>> rows = driver.Game.levelLayout(name);
                // An empty layout is reported here without indexing a row.
                if (rows.Count == 0 || !rows[rows.Count - 1].Contains('?'))
                    faults.Add(name + ": last row has no '?'");
                // Distinct lists each unhandled character once, however often it appears.
                string odd = new string(rows.SelectMany(r => r).Where(c => handled.IndexOf(c) < 0).Distinct().ToArray());
                if (odd.Length > 0)
                    faults.Add(name + ": unhandled '" + odd + "'");
            }
            // All faults are gathered first, so one run names every bad layout.
            Assert.Empty(faults);
        }
    }
}
