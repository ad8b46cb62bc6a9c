/*
 * Checks saving and loading against a real save file under XDG_DATA_HOME, which GameDriver points
 * at a new temporary folder. The round-trip test sets progress values by hand and saves by leaving
 * the hive's audio screen. It then wipes those values and makes the game take its storage device
 * again, so the values come back from the file. The no-file test points XDG_DATA_HOME at an empty
 * subfolder and calls Load directly. The trial test compares the hive menu in trial and paid modes
 * and checks that buying writes the save at once.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;
using Item = BumbleGame.DressUpMenu.DressUpItem;

namespace BumbleGame.Tests
{
    public class SaveTests : IClassFixture<GameDriver>
    {
        readonly GameDriver d;
        public SaveTests(GameDriver driver) { d = driver; }

        TownBackground Town { get { return d.Get<TownBackground>("TownMapScreen"); } }
        /// <summary>
        /// Read from the environment on each call, so it follows the folder that GameDriver set.
        /// </summary>
        string SaveFile { get { return Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "Bumblepig Saves", "savegame.xml"); } }

        /// <summary>Into the town (leaving the title gets the storage device), then the pig flies into the hive and Enter opens its menu.</summary>
        TownBackground OpenHiveMenu()
        {
            if (d.State != GameState.Town)
                d.GoToTown();
            // Resets the shared static menu state to the base town, whatever menu an earlier test
            // left open.
            TownBackground.MenuState = TownBackground.EMenuState.eBase;
            Rectangle box = Town.m_HiveMenuCollisionBox;
            d.Get<Bumblepig>("menuPig").spritePosition = new Vector2(box.Center.X, box.Center.Y);
            d.Frames(2);
            d.Press(Keys.Enter);
            Assert.Equal(TownBackground.EMenuState.eHiveMenu, TownBackground.MenuState);
            return Town;
        }

        /// <summary>
        /// Five Downs reach index 5 on a six-item menu; on a five-item menu the result is 4 only if
        /// the selection stops at its last item.
        /// </summary>
        int LastHiveItem()
        {
            for (int i = 0; i < 5; i++)
                d.Press(Keys.Down);
            return Town.m_HiveMenu.m_nMenuSelection;
        }

        [Fact]
        public void ProgressSavedFromTheHiveComesBackWhenTheSaveIsLoaded()
        {
            TownBackground town = OpenHiveMenu();
            MapLevel level = town.MapLocations[1].CycleLevels[1][2];
            town.MapLocations[1].bGardenLocked = false;
            // These values differ from a fresh game's, so the asserts after the reload can only
            // pass if the values come from the file.
            level.bLevelLocked = false; level.bLevelCompleted = true; level.fHiScoreCoins = 812; level.ScoreRibbonType = ERibbonType.eRed;
            TownBackground.nTotalMoney = 1234;
            town.nWhiteRibbonCount = 2; town.nRedRibbonCount = 1; town.nBlueRibbonCount = 3;
            town.m_DressUpMenu.m_DressUpItems[7].m_eItemStatus = Item.EItemStatus.ePurchased;
            town.m_DressUpMenu.m_DressUpItems[7].m_bEquipped = true;

            // audio: Left turns the music down, Back leaves the audio screen and saves
            d.Press(Keys.Down);
            // The hive menu's second item opens the audio options.
            d.Press(Keys.Enter);
            Assert.Equal(TownBackground.EMenuState.eSoundOptionsMenu, TownBackground.MenuState);
            d.Press(Keys.Left);
            float music = d.Get<float>("musicVolume");
            // The assert needs only some drop below full volume, not a given step size.
            Assert.True(music < 0.95f);
            d.Press(Keys.Back);
            // The second Back leaves the hive menu; by then the first Back must have written the
            // file.
            d.Press(Keys.Back);
            Assert.True(File.Exists(SaveFile));

            // Each saved value is wiped or reset here, so the reload has something to restore.
            town.MapLocations[1].bGardenLocked = true;
            level.bLevelLocked = true; level.bLevelCompleted = false; level.fHiScoreCoins = 0; level.ScoreRibbonType = ERibbonType.eNone;
            TownBackground.nTotalMoney = 0;
            town.nWhiteRibbonCount = town.nRedRibbonCount = town.nBlueRibbonCount = 0;
            town.m_DressUpMenu.m_DressUpItems[7].m_eItemStatus = Item.EItemStatus.eLocked;
            town.m_DressUpMenu.m_DressUpItems[7].m_bEquipped = false;
            d.Set("musicVolume", 1f);

            // the game loads its save once it has a storage device: take it again as at the start
            d.Set("device", null);
            d.Set("playerStartAttempted", true);
            // Two frames are enough for the device to come back and the save to be applied, as the
            // asserts below require.
            d.Frames(2);

            Assert.NotNull(d.Get<StorageDevice>("device"));
            Assert.False(town.MapLocations[1].bGardenLocked);
            Assert.False(level.bLevelLocked);
            Assert.True(level.bLevelCompleted);
            Assert.Equal(812f, level.fHiScoreCoins);
            Assert.Equal(ERibbonType.eRed, level.ScoreRibbonType);
            Assert.Equal(1234, TownBackground.nTotalMoney);
            Assert.Equal(new[] { 2, 1, 3 }, new[] { town.nWhiteRibbonCount, town.nRedRibbonCount, town.nBlueRibbonCount });
            Assert.Equal(Item.EItemStatus.ePurchased, town.m_DressUpMenu.m_DressUpItems[7].m_eItemStatus);
            Assert.True(town.m_DressUpMenu.m_DressUpItems[7].m_bEquipped);
            // The music comes back to the level read after Left, not the 1 set above.
            Assert.Equal(music, d.Get<float>("musicVolume"));
        }

        [Fact]
        public void LoadingWithNoSaveFileGivesTheDefaultSave()
        {
            if (d.State != GameState.Town)
                d.GoToTown();
            StorageDevice device = d.Get<StorageDevice>("device");
            Assert.NotNull(device);
            string saves = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // This subfolder is never created, so Load finds no save; finally puts the folder back
            // so later saves go to the test folder again.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(saves, "empty"));
            Game1.SaveGameData data;
            try { data = d.Game.Load(device); }
            finally { Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves); }

            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, data.HiScore);
            // The default save holds the town's own MapLocations list, the same object and not a
            // copy.
            Assert.Same(Town.MapLocations, data.MapLocations);
            Assert.Equal(1f, data.musicvolume);
            Assert.Equal(1f, data.sfxvolume);
            Assert.False(data.TutorialFirstComplete || data.TutorialSecondComplete || data.TutorialThirdComplete ||
                         data.TutorialFourthComplete || data.TutorialFifthComplete || data.TutorialSixthComplete);
        }

        [Fact]
        public void TheTrialHiveMenuHasTheBuyItemAndBuyingSavesAtOnce()
        {
            OpenHiveMenu();
            Assert.True(Guide.IsTrialMode);
            Assert.Equal(5, LastHiveItem());   // ... credits, buy full version, return to arcade
            d.Press(Keys.Back);
            // Any save from an earlier test is removed, so the check after leaving trial mode can
            // only pass on a new write.
            if (File.Exists(SaveFile))
                File.Delete(SaveFile);
            d.Frames(2);
            // Two frames still in trial mode write no save.
            Assert.False(File.Exists(SaveFile));
            try
            {
                Guide.SimulateTrialMode = false;
                d.Frames(1);
                // One frame after leaving trial mode the file exists, so the game saves as soon as
                // it sees the purchase.
                Assert.True(File.Exists(SaveFile));
                OpenHiveMenu();
                Assert.Equal(4, LastHiveItem());   // ... credits, return to arcade
                d.Press(Keys.Back);
            }
            finally { Guide.SimulateTrialMode = true; }
        }
    }
}
