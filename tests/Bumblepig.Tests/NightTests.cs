using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BumbleGame.Tests
{
    public class NightTests : IClassFixture<GameDriver>
    {
        readonly GameDriver d;
        public NightTests(GameDriver driver) { d = driver; }

        // one Draw of the game as it stands, without an update before it
        void Draw()
        {
            // Draw is protected, so it is called by reflection. A zero GameTime with no update
            // keeps the positions the test set, and without the frame's Present the back buffer
            // still holds this draw.
            typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d.Game, new object[] { new GameTime() });
        }

        static Color[] Spot(Vector2 at)
        {
            // That is 200 × 200 = 40 000 pixels, centred on the point. For (300, 400), the
            // rectangle is (200, 300, 200, 200).
            Color[] pixels = new Color[200 * 200];
            Game1.renderTarget.GetData(0, new Rectangle((int)at.X - 100, (int)at.Y - 100, 200, 200), pixels, 0, pixels.Length);
            // Alpha is dropped so the colours alone are compared.
            return pixels.Select(c => new Color(c.R, c.G, c.B)).ToArray(); // a light is drawn over black: its colours, opaque
        }

        static Color[] Light(int n)
        {
            Color[] pixels = new Color[200 * 200];
            Game1.renderTargetList[n].GetData(pixels);
            // This is the same form as Spot, so the two arrays compare element by element.
            return pixels.Select(c => new Color(c.R, c.G, c.B)).ToArray();
        }

        [Fact]
        public void ANightLevelLightsEachFireflyAndThePigWithItsOwnSpot_ItsResultsShowTheUnlockedPrompt()
        {
            d.GoToTown();
            d.SkipTutorials();
            TownBackground town = d.Get<TownBackground>("TownMapScreen");
            // This unlocks night level 1 of garden 0 only.
            town.MapLocations[0].CycleLevels[(int)TownBackground.EDayCycle.eNight][0].bLevelLocked = false; // as a ribbon on day 1-1 does
            d.Press(Keys.L); // the first night brings up a notice, which A closes
            d.Until(() => town.m_UnlockNotificationManager.aFirstTimeNightPressed.SpriteScale >= 1.0f, 2, "the first-night notice");
            d.Press(Keys.J);
            d.Until(() => !town.m_UnlockNotificationManager.isFirstNightButtonPressedDisplaying, 2, "the notice to close");
            d.StartLevel(0, 0);
            Assert.True(d.Get<bool>("isNightTime"));

            // two fireflies; the first sits at the zero position, as one does before its first update
            List<Bug> fireflies = null;
            d.Until(() => (fireflies = Game1.TestLevel.BugList.Where(b => b.isFireFly).ToList()).Count >= 2, 20, "two fireflies");
            Bumblepig pig = d.Get<Bumblepig>("Bumblepig");
            pig.spritePosition = new Vector2(300, 400);
            // Both points are far enough from each other and from the edges to hold a 200-pixel
            // square.
            fireflies[1].SpritePosition = new Vector2(800, 300);
            // One update runs first, so the zero position below is not moved again before the
            // draw.
            d.Frames(1);
            fireflies[0].fireflyButt.SpritePosition = Vector2.Zero;
            Draw();
            // each lit firefly, then the pig, gets the light of the scene around it
            Assert.Equal(Spot(fireflies[1].fireflyButt.SpritePosition), Light(0));
            Assert.Equal(Spot(pig.spritePosition), Light(fireflies.Count - 1));

            // ended with a white ribbon's coins, the first time: the night results show the unlocked prompt
            pig.SetCoins((int)town.CurrentMapLevel(d.Get<int>("gameLevel")).fWhiteRibbonScore);
            Game1.TestLevel.endsequence = true;
            d.Until(() => d.State == GameState.Results, 20, "the results");
            Results results = d.Get<Results>("resultsScreen");
            d.Until(() => results.readyForButtons, 20, "the results to take buttons");
            // The pixel is sampled only once the prompt is drawn at full size.
            d.Until(() => results.GoodJobPromptNight.SpriteScale >= 1f, 2, "the prompt grown");
            Draw();
            Color[] shown = new Color[1], prompt = new Color[1];
            d.Game.GraphicsDevice.GetBackBufferData(new Rectangle(400, 500, 1, 1), shown, 0, 1);
            results.GoodJobPromptNight.aTexture.GetData(0, new Rectangle(80, 76, 1, 1), prompt, 0, 1);
            Assert.Equal(prompt[0], shown[0]);
        }
    }
}
