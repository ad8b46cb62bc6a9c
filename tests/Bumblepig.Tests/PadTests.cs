using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BumbleGame.Tests
{
    // Steps only the pad drives (J = A, L = Y on the stand-in pad).
    public class PadTests : IClassFixture<GameDriver>
    {
        readonly GameDriver driver;
        public PadTests(GameDriver driver) { this.driver = driver; }

        /// <summary>
        /// Y is a toggle, so calls must alternate true and false. Both the game's flag and the
        /// town's day cycle must agree after each press.
        /// </summary>
        void PressYFor(bool night)
        {
            driver.Press(Keys.L);
            Assert.Equal(night, driver.Get<bool>("isNightTime"));
            Assert.Equal(night ? TownBackground.EDayCycle.eNight : TownBackground.EDayCycle.eDay, TownBackground.DayCycle);
        }

        [Fact]
        public void YTogglesDayAndNightInTownAndAPagesThroughTheFirstTutorials()
        {
            driver.GoToTown();
            TownBackground town = driver.Get<TownBackground>("TownMapScreen");
            UnlockNotificationManager notice = town.m_UnlockNotificationManager;

            // flying about the town: the first night brings up a notice, which A closes
            PressYFor(true);
            // A is pressed only once the notice has scaled fully in.
            driver.Until(() => notice.aFirstTimeNightPressed.SpriteScale >= 1.0f, 2, "the first-night notice");
            driver.Press(Keys.J);
            driver.Until(() => !notice.isFirstNightButtonPressedDisplaying, 2, "the notice to close");
            PressYFor(false);

            // in a garden's level menu
            driver.Get<Bumblepig>("menuPig").spritePosition = town.MapLocations[0].CollisionBox.Center.ToVector2();
            // Two frames run between moving the pig and Enter, so the move is seen before the
            // press.
            driver.Frames(2);
            driver.Press(Keys.Enter);
            Assert.Equal(TownBackground.EMenuState.eMapLocation, TownBackground.MenuState);
            PressYFor(true);
            PressYFor(false);
            driver.Press(Keys.Back);

            // the first level opens on tutorial pages 1 and 2, then the page after them; the level waits
            driver.StartLevel(0, 0);
            // These local functions read afresh on every call, so each assert sees the current
            // value rather than a snapshot.
            Game1.SaveGameData save() => driver.Get<Game1.SaveGameData>("saveData");
            bool page() => driver.Get<bool>("TutorialShowingPage");
            bool postHelp() => driver.Get<bool>("TutorialShowingPostHelpPage");
            // The level's clock is a private field. GetField returns null if it is renamed, and
            // the call then throws NullReferenceException.
            float levelTime() => (float)typeof(Level1).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.TestLevel);
            Assert.True(page() && !save().TutorialFirstComplete);

            // The first A marks the first tutorial done but leaves a page showing for the second.
            driver.Press(Keys.J);
            Assert.True(save().TutorialFirstComplete && page());
            driver.Press(Keys.J);
            Assert.True(save().TutorialSecondComplete && !page() && postHelp());
            // The level's clock must not start while the page after the tutorials is showing.
            Assert.Equal(0f, levelTime());
            driver.Press(Keys.J);
            // The third A clears every page without marking the third tutorial complete.
            Assert.False(page() || postHelp() || save().TutorialThirdComplete);
            driver.Until(() => levelTime() > 0f, 2, "the level to run");
        }
    }

    /// <summary>
    /// A separate class, so xUnit gives this test its own GameDriver rather than the one the pad
    /// test leaves in a level.
    /// </summary>
    public class PadReplayTests : IClassFixture<GameDriver>
    {
        readonly GameDriver driver;
        public PadReplayTests(GameDriver driver) { this.driver = driver; }

        [Fact]
        public void YOnTheResultsPlaysTheLevelAgain()
        {
            driver.GoToTown();
            driver.SkipTutorials();
            driver.StartLevel(0, 0);
            // Kept so the replay can be checked to be the same level.
            int level = driver.Get<int>("gameLevel");

            // three blue flowers pollinated, then what the level file's end mark ('?') sets; the level then plays
            // its end and fades to the results
            Game1.flowerTotals.blue = 3;
            Game1.TestLevel.endsequence = true;
            driver.Until(() => driver.State == GameState.Results, 20, "the results");
            Results results = driver.Get<Results>("resultsScreen");
            // Y is pressed only once the results take buttons.
            driver.Until(() => results.readyForButtons, 15, "the results to take buttons");

            driver.Press(Keys.L);
            // The replay counts as started only when the state is Game, no transition runs and the
            // fade has finished.
            driver.Until(() => driver.State == GameState.Game && !driver.Get<bool>("stateTransition")
                && !driver.Get<tagScreenFade>("ScreenFade").Fade, 10, "the level again");
            Assert.Equal(level, driver.Get<int>("gameLevel"));
            Assert.False(Game1.TestLevel.endsequence);
            Assert.Equal(0, Game1.flowerTotals.blue);   // the new play counts only its own flowers
        }
    }
}
