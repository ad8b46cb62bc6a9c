/*
 * Walks the game from the title menu to the town and into level (0, 0) with tutorials skipped,
 * then checks that it stays in play for 120 frames.
 */
using Xunit;

namespace BumbleGame.Tests
{
    /// <summary>
    /// xUnit shares one GameDriver across this class's tests, so any later test starts from the
    /// state this one leaves.
    /// </summary>
    public class StartTests : IClassFixture<GameDriver>
    {
        readonly GameDriver driver;
        public StartTests(GameDriver driver) { this.driver = driver; }

        [Fact]
        public void StartOnThePadLeavesTheTitleScreenForTheTown()
        {
            Assert.Equal(GameState.Menu, driver.State);
            driver.GoToTown();
            Assert.Equal(GameState.Town, driver.State);
            driver.SkipTutorials();
            driver.StartLevel(0, 0);
            Assert.Equal(GameState.Game, driver.State);
            Assert.False(driver.Get<bool>("TutorialShowingPage"));
            driver.Frames(120);
            Assert.Equal(GameState.Game, driver.State);
        }
    }
}
