/*
 * Drives a level's pause menu through the class's one shared game. EnterLevel brings that game
 * into the first garden's first level from wherever an earlier test left it: from the title it
 * goes to town and skips the tutorials, and from a running level it pauses and leaves through the
 * menu's last item. The index of that last item depends on Guide.IsTrialMode: 4 in trial and 3 in
 * the paid game. The paid test clears SimulateTrialMode and sets it back in finally, so the other
 * test still sees trial mode.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BumbleGame.Tests
{
    /// <summary>A level's pause menu: resume, the audio options, and its last item back to the town (trial and paid).</summary>
    public class PauseMenuTests : IClassFixture<GameDriver>
    {
        readonly GameDriver driver;
        public PauseMenuTests(GameDriver driver) { this.driver = driver; }

        bool Paused { get { return driver.Get<bool>("paused"); } }
        PauseMenu Menu { get { return driver.Get<PauseMenu>("PauseMenu"); } }

        /// <summary>Into the first garden's first level from wherever the class's game is.</summary>
        void EnterLevel()
        {
            // Skipping the tutorials lets StartLevel reach a running level without its tutorial
            // pages; from the town state the method goes straight to StartLevel.
            if (driver.State == GameState.Menu)
            {
                driver.GoToTown();
                driver.SkipTutorials();
            }
            else if (driver.State == GameState.Game)
            {
                // P is pressed only when the game is not already paused, so the Paused
                // precondition of ChooseReturnToTown holds.
                if (!Paused)
                    driver.Press(Keys.P);
                ChooseReturnToTown(Guide.IsTrialMode ? 4 : 3);
            }
            driver.StartLevel(0, 0);
            Assert.False(Paused);
        }

        void AssertPigFlies()
        {
            Assert.Equal(GameState.Game, driver.State);
            Assert.False(Paused);
            // Holding Down for four frames must raise the pig's Y; a game still paused would leave
            // Y unchanged.
            float y = driver.Get<Bumblepig>("Bumblepig").spritePosition.Y;
            driver.Hold(Keys.Down);
            driver.Frames(4);
            driver.Release(Keys.Down);
            Assert.True(driver.Get<Bumblepig>("Bumblepig").spritePosition.Y > y, "the pig flies");
        }

        /// <summary>Down past the end of the menu stops on its last item; Enter there fades back to the town.</summary>
        void ChooseReturnToTown(int lastItem)
        {
            Assert.True(Paused);
            // This presses Down one more time than the items left; from selection 1 with lastItem
            // 4 that is four presses, so the assert shows the selection stops at the end instead
            // of wrapping.
            for (int i = Menu.m_nMenuSelection; i <= lastItem; i++)
                driver.Press(Keys.Down);
            Assert.Equal(lastItem, Menu.m_nMenuSelection);
            driver.Press(Keys.Enter);
            driver.Until(() => driver.State == GameState.Town && !driver.Get<bool>("stateTransition")
                && !driver.Get<tagScreenFade>("ScreenFade").Fade, 5, "the town");
        }

        [Fact]
        public void InTrialModeResumeAudioAndTheFifthItemBackToTown()
        {
            EnterLevel();
            driver.Press(Keys.P);
            Assert.True(Paused);
            driver.Press(Keys.Enter);                   // resume
            AssertPigFlies();

            driver.Press(Keys.Space);                   // the pad's Start
            // Opening the menu again starts its selection at 0, not where the resume left it.
            Assert.Equal(0, Menu.m_nMenuSelection);
            driver.Press(Keys.Down);
            foreach (Keys cancel in new[] { Keys.K, Keys.Back })   // the pad's B, the keyboard's Back
            {
                driver.Press(Keys.Enter);
                Assert.Equal(PauseMenu.EMenuState.eSoundOptionsMenu, PauseMenu.MenuState);
                driver.Press(cancel);
                Assert.Equal(PauseMenu.EMenuState.eBasePause, PauseMenu.MenuState);
                Assert.True(Paused);
                Assert.Equal(1, Menu.m_nMenuSelection);
            }
            ChooseReturnToTown(4);
        }

        [Fact]
        public void PaidGameGoesBackToTownFromTheFourthItemAndTheNextLevelRuns()
        {
            // While this is false, Guide.IsTrialMode is false and the menu's last item is 3.
            Guide.SimulateTrialMode = false;
            try
            {
                EnterLevel();
                driver.Press(Keys.P);
                ChooseReturnToTown(3);
                EnterLevel();
                AssertPigFlies();
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
