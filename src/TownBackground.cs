/*
 * Runs the town map hub. It builds the map art and the swaying garden flowers, defines five garden
 * locations with per-cycle ribbon thresholds for each level, and owns the hive, dress-up, options,
 * controls and credits menus. UpdateTownBackground reads where the player sprite stands and moves
 * the shared static MenuState between the base map, a garden's menu and the hive prompt. The
 * Handle methods send button presses to whichever menu MenuState names. EndLevel folds a finished
 * level into scores, ribbons, unlocks and dress-up items, and Save and LoadSaveData copy that
 * progress to and from the save data. LoadTownBackground must run before any other method, because
 * it creates every list and menu they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace BumbleGame
{
    /// <summary>
    /// Holds both the drawable town map and the player's progress across the gardens. Many fields
    /// are static, so MenuState, DayCycle, CurrentMapLocation, the money total and the bonus
    /// counters are shared by every instance and can be reached through the class name.
    /// </summary>
    class TownBackground
    {
        /// <summary>
        /// Full-screen base map, drawn first by DrawTownBackground so everything else lands on top
        /// of it.
        /// </summary>
        public AnimatedTexture townMapBackground;
        public AnimatedTexture garden2Flowers;
        public AnimatedTexture garden3Flowers;
        public AnimatedTexture garden4Flowers;
        public AnimatedTexture garden5Flowers;
        public AnimatedTexture garden3Greenhouse;

        public AnimatedTexture garden1Light;
        public AnimatedTexture garden2Light;
        public AnimatedTexture garden3Light;
        public AnimatedTexture garden4Light;
        public AnimatedTexture garden5Light;

        /// <summary>
        /// Pulsing "New" badge, drawn while any dress-up item is flagged new. newScalingUp records
        /// whether its scale is currently growing or shrinking between 0.7 and 1.0.
        /// </summary>
        public AnimatedTexture newNotify;
        private bool newScalingUp = false;
        /// <summary>
        /// Recomputed on every UpdateTownBackground call from the dress-up items' isNew flags. It
        /// is also passed to the hive menu's draw call.
        /// </summary>
        public bool isAnyNewItems = false;
        /// <summary>
        /// Set to true by EndLevel when a run beats the stored coin high score or completes a level
        /// for the first time. This class only ever sets these two flags and never clears them.
        /// </summary>
        public bool isNewMostCoins = false;
        public bool isNewUnlockLevel = false;

        /// <summary>
        /// One sprite per flower in each garden, built in LoadTownBackground. A flower's index in
        /// its list also indexes its sway step in gardenFlowerRotations.
        /// </summary>
        public List<AnimatedTexture> garden1FlowersList;
        public List<AnimatedTexture> garden2FlowersList;
        public List<AnimatedTexture> garden3FlowersList;
        public List<AnimatedTexture> garden4FlowersList;
        public List<AnimatedTexture> garden5FlowersList;

        /// <summary>
        /// Each list holds two entries indexed by (int)DayCycle, so the day texture must be added
        /// first and the night texture second.
        /// </summary>
        public List<AnimatedTexture> DayNightButtonTex;
        public List<AnimatedTexture> RibbonCounterTex;
        /// <summary>
        /// One entry per garden, in the order the names and collision boxes are assigned. EndLevel,
        /// CurrentMapLevel and CheckDressUpItemRules index it by casting an EMapLocations value to
        /// int.
        /// </summary>
        public List<MapLocation> MapLocations;

        /// <summary>
        /// Running totals of pollinated flowers by colour. EndLevel adds to them and the
        /// flower-count dress-up rules compare against them.
        /// </summary>
        public FlowerTotals nFlowerTotals;
        /// <summary>
        /// Per-garden, per-flower sway step that is added to the sprite rotation on each update.
        /// Its sign flips whenever the rotation passes ±0.3.
        /// </summary>
        public List<List<float>> gardenFlowerRotations;

        /// <summary>
        /// Ribbon tallies shown on the counter. UpdateTotalRibbonCount rebuilds them from every
        /// level's ScoreRibbonType, while LoadSaveData restores them directly.
        /// </summary>
        public int nWhiteRibbonCount;
        public int nRedRibbonCount;
        public int nBlueRibbonCount;

        /// <summary>
        /// Total coins, kept in hundredths of the displayed amount: DrawTownMenus divides by 100,
        /// so a stored 2550 is drawn as 25.50.
        /// </summary>
        public static int nTotalMoney;

        /// <summary>
        /// Static counters read by the bug-hit and rainbow dress-up rules. The rainbow rule passes
        /// once nRainbowProgress reaches EMaxRainbowProgress.Complete, which is 6.
        /// </summary>
        public static int nBugHits;
        public static int nRainbowProgress;
        public static int nNotPollenated;

        /// <summary>
        /// Static flags that each satisfy one dress-up rule type while true. CheckDressUpItemRules
        /// only reads them.
        /// </summary>
        public static bool bProBono;
        public static bool b666;
        public static bool bJuggle;

        /// <summary>
        /// Becomes true the first time the player switches to night, so the first-night notice
        /// plays only once. Save and LoadSaveData carry it with the rest of the progress.
        /// </summary>
        public bool bFirstNightTimeButtonPressed;

        /// <summary>
        /// Display names assigned to MapLocations[0] through [4] in LoadTownBackground.
        /// </summary>
        public const string g_sAmyGardenName = "little lily's backyard";
        public const string g_sGregGardenName = "mrs. ikebana's koi pond";
        public const string g_sBrentGardenName = "professor stamen's greenhouse";
        public const string g_sBobGardenName = "lord buttercup's estate";
        public const string g_sAndreaGardenName = "senor saguaro's jardin";

        /// <summary>
        /// Each widget has its on-screen position paired with a position at the same x but y -400,
        /// above the top edge.
        /// </summary>
        private Vector2 DayNightButtonOffscreenPos;
        private Vector2 RibbonCounterOffscreenPos;

        private Vector2 DayNightButtonPos;
        private Vector2 RibbonCounterPos;

        /// <summary>
        /// Screen positions of the coin total and the three ribbon tallies drawn by DrawTownMenus.
        /// </summary>
        Vector2 vTotalMoneyPos = new Vector2(1070, 85);
        Vector2 vTotalBlueRibbonPos = new Vector2(810, 85);
        Vector2 vTotalRedRibbonPos = new Vector2(900, 85);
        Vector2 vTotalWhiteRibbonPos = new Vector2(990, 85);

        /// <summary>
        /// Two timers, created with durations 1000 and 1200 and reset together by
        /// ResetTransitionTimers.
        /// </summary>
        private GameTimer TransitionTimer1;
        private GameTimer TransitionTimer2;

        public GardenMenu m_GardenMenu;
        public MapLocationMenu m_MapLocationMenu;
        public HiveMenu m_HiveMenu;
        /// <summary>
        /// Area around the hive on the map. Standing inside it opens the hive prompt, and it is
        /// tested before any garden box, so it wins where they overlap.
        /// </summary>
        public Rectangle m_HiveMenuCollisionBox;

        public PreHiveMenu m_PreHiveMenu;

        public static SpriteFont arialBlack;
        public static SpriteFont arialBlackBig;

        public DressUpMenu m_DressUpMenu;
        public SoundOptionsMenu m_SoundOptionsMenu;
        public ControlScreen m_ControlScreen;
        public CreditsScreen m_CreditsScreen;

        /// <summary>
        /// Plays unlock notices. Its display timer and garden-unlock flag also decide whether the
        /// garden menu is drawn.
        /// </summary>
        public UnlockNotificationManager m_UnlockNotificationManager;


        /// <summary>
        /// Current screen of the town hub. Every Handle method and DrawTownMenus branch on it, and
        /// it is static, so every instance shares one value.
        /// </summary>
        public enum EMenuState { eBase, eGardenMenu, eMapLocation, eHiveMenu, eSoundOptionsMenu, eDressUpMenu, eControlScreen, eCreditsScreen, ePreHiveMenu };
        public static EMenuState MenuState = EMenuState.eBase;

        /// <summary>
        /// eNumDayCycles sizes the per-cycle texture lists. DayCycle is cast to int to index those
        /// lists and each location's CycleLevels.
        /// </summary>
        public enum EDayCycle { eDay, eNight, eNumDayCycles };
        /// <summary>
        /// Number of rainbow steps needed before the rainbow dress-up rule passes.
        /// </summary>
        public static class EMaxRainbowProgress { public const int Complete = 6; }
        public static EDayCycle DayCycle = EDayCycle.eDay;

        /// <summary>
        /// Garden whose menu was last opened. EndLevel and CurrentMapLevel cast it to int to index
        /// MapLocations.
        /// </summary>
        public static EMapLocations CurrentMapLocation = EMapLocations.eAmy;

        public int debugMenuVecInt = 0;

        // Colors
        public static Color g_colorUnlockedDay = new Color(51, 102, 51);
        /// <summary>
        /// Day and night each get their own unlocked and highlighted shade. Locked entries use one
        /// grey, and the options highlight uses its own orange.
        /// </summary>
        public static Color g_colorUnlockedNight = new Color(46, 98, 119);
        public static Color g_colorLocked = new Color(80, 80, 80);
        public static Color g_colorHighlightedDay = new Color(254, 222, 88);
        public static Color g_colorHighlightedNight = new Color(236, 198, 82);
        public static Color g_colorHighlightedOptions = new Color(255, 124, 0);

        /// <summary>
        /// Resets the shared static screen and day state, so a new instance starts on the base map
        /// in daytime, and sets up the two timers. Assets, lists and menus are created later, by
        /// LoadTownBackground.
        /// </summary>
        public TownBackground()
        {
            MenuState = EMenuState.eBase;
            DayCycle = EDayCycle.eDay;
            nFlowerTotals = new FlowerTotals();

            // Fonts
            arialBlack = null;

            TransitionTimer1 = new GameTimer();
            TransitionTimer1.Duration = 1000;
            TransitionTimer2 = new GameTimer();
            TransitionTimer2.Duration = 1200;
            ResetTransitionTimers();
        }

        /// <summary>
        /// Resets both transition timers. The constructor calls this once, after setting their
        /// durations.
        /// </summary>
        public void ResetTransitionTimers()
        {
            TransitionTimer1.Reset();
            TransitionTimer2.Reset();
        }

        /// <summary>
        /// Builds every asset, list and menu this class uses and zeroes the money and ribbon
        /// tallies, so it must run once before any update, draw, input or save call. Saved progress
        /// is applied afterwards by LoadSaveData. That method overwrites only lock, completion and
        /// score fields and keeps the names, boxes and thresholds set here.
        /// </summary>
        public void LoadTownBackground(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            nWhiteRibbonCount = 0;
            nRedRibbonCount = 0;
            nBlueRibbonCount = 0;

            nTotalMoney = 0;

            // Fonts
            arialBlack = content.Load<SpriteFont>("ArialBlack");
            arialBlackBig = content.Load<SpriteFont>("ArialBlackBig");

            // create the background
            townMapBackground = new AnimatedTexture();
            townMapBackground.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_base", 1, 1, 1, 0, 0, false);
            // Position is half the viewport size, for example (640, 360) on a 1280x720 viewport.
            townMapBackground.SpritePosition = new Vector2(viewport.Width / 2, viewport.Height / 2);

            // Day - Night button
            DayNightButtonTex = new List<AnimatedTexture>((int)EDayCycle.eNumDayCycles);
            // Day art goes in first and night art second, because DrawTownMenus picks the entry
            // with (int)DayCycle. Both share the same spot, so toggling the cycle swaps the art in
            // place.
            AnimatedTexture aDayNightTex = new AnimatedTexture();
            aDayNightTex = new AnimatedTexture();
            aDayNightTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_daytime", 1, 1, 1, 0, 0, false);
            aDayNightTex.SpritePosition = new Vector2(162, 125);
            DayNightButtonTex.Add(aDayNightTex);
            aDayNightTex = new AnimatedTexture();
            aDayNightTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_nighttime", 1, 1, 1, 0, 0, false); 
            aDayNightTex.SpritePosition = new Vector2(162, 125);
            DayNightButtonTex.Add(aDayNightTex);

            DayNightButtonOffscreenPos = new Vector2(162, -400);
            DayNightButtonPos = new Vector2(162, 125);

            // Ribbon Counter
            RibbonCounterTex = new List<AnimatedTexture>((int)EDayCycle.eNumDayCycles);
            // Same layout as the day-night button: day ribbon art at index 0 and night at index 1,
            // both at (945, 93), with the local variable reused for each new texture.
            aDayNightTex = new AnimatedTexture();
            aDayNightTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_dayribbons", 1, 1, 1, 0, 0, false);
            aDayNightTex.SpritePosition = new Vector2(945, 93);
            RibbonCounterTex.Add(aDayNightTex);
            aDayNightTex = new AnimatedTexture();
            aDayNightTex.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_nightribbons", 1, 1, 1, 0, 0, false);
            aDayNightTex.SpritePosition = new Vector2(945, 93);
            RibbonCounterTex.Add(aDayNightTex);


            RibbonCounterOffscreenPos = new Vector2(945, -400);
            RibbonCounterPos = new Vector2(945, 93);

            int i;
            string fileText;
            AnimatedTexture aTexture;

            // Create all the flowers
            #region garden1 stuff

            garden1FlowersList = new List<AnimatedTexture>(29);
            AnimatedTexture g1FlowerTexture = null;

            // Garden 1 gets 29 flowers. Next(0, 3) returns 0, 1 or 2, so each flower is randomly
            // blue, red or yellow.
            for (i = 0; i < 29; ++i)
            {
                int nRand = Game1.rand.Next(0, 3);
                switch (nRand)
                {
                    case 0: fileText = "Images/results_blue"; break;
                    case 1: fileText = "Images/results_red"; break;
                    case 2: fileText = "Images/results_yellow"; break;
                    case 3: fileText = "Images/results_green"; break;
                    case 4: fileText = "Images/results_orange"; break;
                    case 5: fileText = "Images/results_purple"; break;
                    default: fileText = "Images/results_purple"; break;
                }
                g1FlowerTexture = new AnimatedTexture();
                g1FlowerTexture.Load(graphics.GraphicsDevice, content, fileText, 1, 1, 1, 0, 0, false);
                // Flower art is reused from the results images and drawn at a quarter of its size.
                g1FlowerTexture.SpriteScale = 0.25f;

                // Starting tilt is a random 0 to 0.279 (Next(280) / 1000), made negative half the
                // time, so a draw of 140 gives 0.14 or -0.14. This keeps it inside the ±0.3 band
                // where the sway in UpdateTownBackground turns around.
                nRand = Game1.rand.Next(280);
                g1FlowerTexture.SpriteRotation = (float)nRand / 1000.0f;
                nRand = Game1.rand.Next(100);
                if (nRand < 50)
                    g1FlowerTexture.SpriteRotation = -g1FlowerTexture.SpriteRotation;

                // Each index has a hand-placed map position. An index without a case falls to the
                // default position, (-50, -50).
                switch (i)
                {
                    case 0: g1FlowerTexture.SpritePosition = new Vector2(101, 288); ; break;
                    case 1: g1FlowerTexture.SpritePosition = new Vector2(130, 277); ; break;
                    case 2: g1FlowerTexture.SpritePosition = new Vector2(124, 310); ; break;
                    case 3: g1FlowerTexture.SpritePosition = new Vector2(170, 280); ; break;
                    case 4: g1FlowerTexture.SpritePosition = new Vector2(200, 277); ; break;
                    case 5: g1FlowerTexture.SpritePosition = new Vector2(252, 295); ; break;
                    case 6: g1FlowerTexture.SpritePosition = new Vector2(249, 323); ; break;
                    case 7: g1FlowerTexture.SpritePosition = new Vector2(289, 283); ; break;
                    case 8: g1FlowerTexture.SpritePosition = new Vector2(338, 283); ; break;
                    case 9: g1FlowerTexture.SpritePosition = new Vector2(483, 281); ; break;
                    case 10: g1FlowerTexture.SpritePosition = new Vector2(315, 307); ; break;
                    case 11: g1FlowerTexture.SpritePosition = new Vector2(352, 302); ; break;
                    case 12: g1FlowerTexture.SpritePosition = new Vector2(487, 306); ; break;
                    case 13: g1FlowerTexture.SpritePosition = new Vector2(445, 316); ; break;
                    case 14: g1FlowerTexture.SpritePosition = new Vector2(372, 319); ; break;
                    case 15: g1FlowerTexture.SpritePosition = new Vector2(284, 326); ; break;
                    case 16: g1FlowerTexture.SpritePosition = new Vector2(340, 336); ; break;
                    case 17: g1FlowerTexture.SpritePosition = new Vector2(474, 340); ; break;
                    case 18: g1FlowerTexture.SpritePosition = new Vector2(477, 383); ; break;
                    case 19: g1FlowerTexture.SpritePosition = new Vector2(451, 369); ; break;
                    case 20: g1FlowerTexture.SpritePosition = new Vector2(441, 393); ; break;
                    case 21: g1FlowerTexture.SpritePosition = new Vector2(418, 369); ; break;
                    case 22: g1FlowerTexture.SpritePosition = new Vector2(391, 393); ; break;
                    case 23: g1FlowerTexture.SpritePosition = new Vector2(385, 355); ; break;
                    case 24: g1FlowerTexture.SpritePosition = new Vector2(361, 361); ; break;
                    case 25: g1FlowerTexture.SpritePosition = new Vector2(320, 392); ; break;
                    case 26: g1FlowerTexture.SpritePosition = new Vector2(311, 356); ; break;
                    case 27: g1FlowerTexture.SpritePosition = new Vector2(295, 382); ; break;
                    case 28: g1FlowerTexture.SpritePosition = new Vector2(104, 354); ; break;
                    default: g1FlowerTexture.SpritePosition = new Vector2(-50, -50); break;
                }

                garden1FlowersList.Add(g1FlowerTexture);
            }
            #endregion garden1 stuff

            #region garden2 stuff
            // Garden 2 has 19 flowers, coloured at random the same way as garden 1.
            garden2FlowersList = new List<AnimatedTexture>(19);
            AnimatedTexture g2FlowerTexture = null;

            for (i = 0; i < 19; ++i)
            {
                int nRand = Game1.rand.Next(0, 3);
                switch (nRand)
                {
                    case 0: fileText = "Images/results_blue"; break;
                    case 1: fileText = "Images/results_red"; break;
                    case 2: fileText = "Images/results_yellow"; break;
                    case 3: fileText = "Images/results_green"; break;
                    case 4: fileText = "Images/results_orange"; break;
                    case 5: fileText = "Images/results_purple"; break;
                    default: fileText = "Images/results_purple"; break;
                }
                g2FlowerTexture = new AnimatedTexture();
                g2FlowerTexture.Load(graphics.GraphicsDevice, content, fileText, 1, 1, 1, 0, 0, false);
                g2FlowerTexture.SpriteScale = 0.25f;

                nRand = Game1.rand.Next(280);
                g2FlowerTexture.SpriteRotation = (float)nRand / 1000.0f;
                nRand = Game1.rand.Next(100);
                if (nRand < 50)
                    g2FlowerTexture.SpriteRotation = -g2FlowerTexture.SpriteRotation;

                switch (i)
                {
                    case 0: g2FlowerTexture.SpritePosition = new Vector2(308, 88); ; break;
                    case 1: g2FlowerTexture.SpritePosition = new Vector2(278, 119); ; break;
                    case 2: g2FlowerTexture.SpritePosition = new Vector2(331, 115); ; break;
                    case 3: g2FlowerTexture.SpritePosition = new Vector2(310, 156); ; break;
                    case 4: g2FlowerTexture.SpritePosition = new Vector2(350, 169); ; break;
                    case 5: g2FlowerTexture.SpritePosition = new Vector2(364, 110); ; break;
                    case 6: g2FlowerTexture.SpritePosition = new Vector2(400, 120); ; break;
                    case 7: g2FlowerTexture.SpritePosition = new Vector2(389, 154); ; break;
                    case 8: g2FlowerTexture.SpritePosition = new Vector2(437, 163); ; break;
                    case 9: g2FlowerTexture.SpritePosition = new Vector2(461, 120); ; break;
                    case 10: g2FlowerTexture.SpritePosition = new Vector2(479, 159); ; break;
                    case 11: g2FlowerTexture.SpritePosition = new Vector2(503, 184); ; break;
                    case 12: g2FlowerTexture.SpritePosition = new Vector2(506, 133); ; break;
                    case 13: g2FlowerTexture.SpritePosition = new Vector2(514, 106); ; break;
                    case 14: g2FlowerTexture.SpritePosition = new Vector2(537, 92); ; break;
                    case 15: g2FlowerTexture.SpritePosition = new Vector2(568, 69); ; break;
                    case 16: g2FlowerTexture.SpritePosition = new Vector2(538, 116); ; break;
                    case 17: g2FlowerTexture.SpritePosition = new Vector2(558, 139); ; break;
                    case 18: g2FlowerTexture.SpritePosition = new Vector2(545, 171); ; break;
                    default: g2FlowerTexture.SpritePosition = new Vector2(-50, -50); break;
                }

                garden2FlowersList.Add(g2FlowerTexture);
            }
            #endregion garden2 stuff

            #region garden3 stuff
            // Garden 3's 26 flowers are not coloured at random. Their positions form four slanted
            // columns, indices 0-5, 6-12, 13-19 and 20-25, and each column gets one colour: red,
            // yellow, blue and red again.
            garden3FlowersList = new List<AnimatedTexture>(26);
            AnimatedTexture g3FlowerTexture = null;

            for (i = 0; i < 26; ++i)
            {
                int nRand;
                if (i < 6)
                    nRand = 1;
                else if (i < 13)
                    nRand = 2;
                else if (i < 20)
                    nRand = 0;
                else if (i < 26)
                    nRand = 1;
                else
                    nRand = Game1.rand.Next(0, 3);
                switch (nRand)
                {
                    case 0: fileText = "Images/results_blue"; break;
                    case 1: fileText = "Images/results_red"; break;
                    case 2: fileText = "Images/results_yellow"; break;
                    case 3: fileText = "Images/results_green"; break;
                    case 4: fileText = "Images/results_orange"; break;
                    case 5: fileText = "Images/results_purple"; break;
                    default: fileText = "Images/results_purple"; break;
                }
                g3FlowerTexture = new AnimatedTexture();
                g3FlowerTexture.Load(graphics.GraphicsDevice, content, fileText, 1, 1, 1, 0, 0, false);
                g3FlowerTexture.SpriteScale = 0.25f;

                nRand = Game1.rand.Next(280);
                g3FlowerTexture.SpriteRotation = (float)nRand / 1000.0f;
                nRand = Game1.rand.Next(100);
                if (nRand < 50)
                    g3FlowerTexture.SpriteRotation = -g3FlowerTexture.SpriteRotation;

                switch (i)
                {
                    case 0: g3FlowerTexture.SpritePosition = new Vector2(1074, 246); ; break;
                    case 1: g3FlowerTexture.SpritePosition = new Vector2(1066, 266); ; break;
                    case 2: g3FlowerTexture.SpritePosition = new Vector2(1061, 284); ; break;
                    case 3: g3FlowerTexture.SpritePosition = new Vector2(1051, 310); ; break;
                    case 4: g3FlowerTexture.SpritePosition = new Vector2(1047, 333); ; break;
                    case 5: g3FlowerTexture.SpritePosition = new Vector2(1037, 357); ; break;
                    case 6: g3FlowerTexture.SpritePosition = new Vector2(1110, 249); ; break;
                    case 7: g3FlowerTexture.SpritePosition = new Vector2(1105, 266); ; break;
                    case 8: g3FlowerTexture.SpritePosition = new Vector2(1099, 292); ; break;
                    case 9: g3FlowerTexture.SpritePosition = new Vector2(1092, 314); ; break;
                    case 10: g3FlowerTexture.SpritePosition = new Vector2(1082, 335); ; break;
                    case 11: g3FlowerTexture.SpritePosition = new Vector2(1076, 352); ; break;
                    case 12: g3FlowerTexture.SpritePosition = new Vector2(1070, 373); ; break;
                    case 13: g3FlowerTexture.SpritePosition = new Vector2(1146, 249); ; break;
                    case 14: g3FlowerTexture.SpritePosition = new Vector2(1140, 268); ; break;
                    case 15: g3FlowerTexture.SpritePosition = new Vector2(1135, 285); ; break;
                    case 16: g3FlowerTexture.SpritePosition = new Vector2(1126, 307); ; break;
                    case 17: g3FlowerTexture.SpritePosition = new Vector2(1123, 332); ; break;
                    case 18: g3FlowerTexture.SpritePosition = new Vector2(1116, 347); ; break;
                    case 19: g3FlowerTexture.SpritePosition = new Vector2(1108, 368); ; break;
                    case 20: g3FlowerTexture.SpritePosition = new Vector2(1183, 256); ; break;
                    case 21: g3FlowerTexture.SpritePosition = new Vector2(1175, 276); ; break;
                    case 22: g3FlowerTexture.SpritePosition = new Vector2(1170, 294); ; break;
                    case 23: g3FlowerTexture.SpritePosition = new Vector2(1161, 320); ; break;
                    case 24: g3FlowerTexture.SpritePosition = new Vector2(1157, 343); ; break;
                    case 25: g3FlowerTexture.SpritePosition = new Vector2(1146, 367); ; break;
                    default: g3FlowerTexture.SpritePosition = new Vector2(-50, -50); break;
                }

                garden3FlowersList.Add(g3FlowerTexture);
            }
            #endregion garden3 stuff

            #region garden4 stuff
            // Garden 4 has 31 flowers. Indices 0-3, 4-7 and 8-11 form three tight clusters of
            // four, coloured blue, red and yellow in that order, and the remaining 19 are coloured
            // at random.
            garden4FlowersList = new List<AnimatedTexture>(31);
            AnimatedTexture g4FlowerTexture = null;

            for (i = 0; i < 31; ++i)
            {
                int nRand;
                if (i < 4) nRand = 0;
                else if (i < 8) nRand = 1;
                else if (i < 12) nRand = 2;
                else nRand = Game1.rand.Next(0, 3);
                switch (nRand)
                {
                    case 0: fileText = "Images/results_blue"; break;
                    case 1: fileText = "Images/results_red"; break;
                    case 2: fileText = "Images/results_yellow"; break;
                    case 3: fileText = "Images/results_green"; break;
                    case 4: fileText = "Images/results_orange"; break;
                    case 5: fileText = "Images/results_purple"; break;
                    default: fileText = "Images/results_purple"; break;
                }
                g4FlowerTexture = new AnimatedTexture();
                g4FlowerTexture.Load(graphics.GraphicsDevice, content, fileText, 1, 1, 1, 0, 0, false);
                g4FlowerTexture.SpriteScale = 0.25f;

                nRand = Game1.rand.Next(280);
                g4FlowerTexture.SpriteRotation = (float)nRand / 1000.0f;
                nRand = Game1.rand.Next(100);
                if (nRand < 50)
                    g4FlowerTexture.SpriteRotation = -g4FlowerTexture.SpriteRotation;

                switch (i)
                {
                    case 0: g4FlowerTexture.SpritePosition = new Vector2(769, 604); ; break;
                    case 1: g4FlowerTexture.SpritePosition = new Vector2(791, 591); ; break;
                    case 2: g4FlowerTexture.SpritePosition = new Vector2(771, 575); ; break;
                    case 3: g4FlowerTexture.SpritePosition = new Vector2(783, 554); ; break;
                    case 4: g4FlowerTexture.SpritePosition = new Vector2(911, 520); ; break;
                    case 5: g4FlowerTexture.SpritePosition = new Vector2(933, 511); ; break;
                    case 6: g4FlowerTexture.SpritePosition = new Vector2(913, 492); ; break;
                    case 7: g4FlowerTexture.SpritePosition = new Vector2(925, 467); ; break;
                    case 8: g4FlowerTexture.SpritePosition = new Vector2(1143, 601); ; break;
                    case 9: g4FlowerTexture.SpritePosition = new Vector2(1165, 588); ; break;
                    case 10: g4FlowerTexture.SpritePosition = new Vector2(1145, 573); ; break;
                    case 11: g4FlowerTexture.SpritePosition = new Vector2(1157, 547); ; break;
                    case 12: g4FlowerTexture.SpritePosition = new Vector2(831, 580); ; break;
                    case 13: g4FlowerTexture.SpritePosition = new Vector2(735, 568); ; break;
                    case 14: g4FlowerTexture.SpritePosition = new Vector2(734, 619); ; break;
                    case 15: g4FlowerTexture.SpritePosition = new Vector2(777, 663); ; break;
                    case 16: g4FlowerTexture.SpritePosition = new Vector2(838, 665); ; break;
                    case 17: g4FlowerTexture.SpritePosition = new Vector2(924, 667); ; break;
                    case 18: g4FlowerTexture.SpritePosition = new Vector2(981, 666); ; break;
                    case 19: g4FlowerTexture.SpritePosition = new Vector2(1043, 669); ; break;
                    case 20: g4FlowerTexture.SpritePosition = new Vector2(1118, 668); ; break;
                    case 21: g4FlowerTexture.SpritePosition = new Vector2(1170, 663); ; break;
                    case 22: g4FlowerTexture.SpritePosition = new Vector2(1198, 628); ; break;
                    case 23: g4FlowerTexture.SpritePosition = new Vector2(1202, 569); ; break;
                    case 24: g4FlowerTexture.SpritePosition = new Vector2(1193, 507); ; break;
                    case 25: g4FlowerTexture.SpritePosition = new Vector2(1161, 479); ; break;
                    case 26: g4FlowerTexture.SpritePosition = new Vector2(1016, 477); ; break;
                    case 27: g4FlowerTexture.SpritePosition = new Vector2(968, 481); ; break;
                    case 28: g4FlowerTexture.SpritePosition = new Vector2(883, 488); ; break;
                    case 29: g4FlowerTexture.SpritePosition = new Vector2(884, 540); ; break;
                    case 30: g4FlowerTexture.SpritePosition = new Vector2(919, 564); ; break;
                    default: g4FlowerTexture.SpritePosition = new Vector2(-50, -50); break;
                }

                garden4FlowersList.Add(g4FlowerTexture);
            }
            #endregion garden4 stuff

            #region garden5 stuff
            // Garden 5 has 25 flowers, coloured at random among blue, red and yellow.
            garden5FlowersList = new List<AnimatedTexture>(25);
            AnimatedTexture g5FlowerTexture = null;

            for (i = 0; i < 25; ++i)
            {
                int nRand = Game1.rand.Next(0, 3);
                switch (nRand)
                {
                    case 0: fileText = "Images/results_blue"; break;
                    case 1: fileText = "Images/results_red"; break;
                    case 2: fileText = "Images/results_yellow"; break;
                    case 3: fileText = "Images/results_purple"; break;
                    default: fileText = "Images/results_purple"; break;
                }
                g5FlowerTexture = new AnimatedTexture();
                g5FlowerTexture.Load(graphics.GraphicsDevice, content, fileText, 1, 1, 1, 0, 0, false);
                g5FlowerTexture.SpriteScale = 0.25f;

                nRand = Game1.rand.Next(280);
                g5FlowerTexture.SpriteRotation = (float)nRand / 1000.0f;
                nRand = Game1.rand.Next(100);
                if (nRand < 50)
                    g5FlowerTexture.SpriteRotation = -g5FlowerTexture.SpriteRotation;

                switch (i)
                {
                    case 0: g5FlowerTexture.SpritePosition = new Vector2(590, 587); ; break;
                    case 1: g5FlowerTexture.SpritePosition = new Vector2(543, 625); ; break;
                    case 2: g5FlowerTexture.SpritePosition = new Vector2(484, 651); ; break;
                    case 3: g5FlowerTexture.SpritePosition = new Vector2(481, 617); ; break;
                    case 4: g5FlowerTexture.SpritePosition = new Vector2(466, 534); ; break;
                    case 5: g5FlowerTexture.SpritePosition = new Vector2(448, 550); ; break;
                    case 6: g5FlowerTexture.SpritePosition = new Vector2(426, 599); ; break;
                    case 7: g5FlowerTexture.SpritePosition = new Vector2(447, 623); ; break;
                    case 8: g5FlowerTexture.SpritePosition = new Vector2(430, 649); ; break;
                    case 9: g5FlowerTexture.SpritePosition = new Vector2(386, 574); ; break;
                    case 10: g5FlowerTexture.SpritePosition = new Vector2(359, 565); ; break;
                    case 11: g5FlowerTexture.SpritePosition = new Vector2(376, 609); ; break;
                    case 12: g5FlowerTexture.SpritePosition = new Vector2(357, 589); ; break;
                    case 13: g5FlowerTexture.SpritePosition = new Vector2(310, 540); ; break;
                    case 14: g5FlowerTexture.SpritePosition = new Vector2(284, 640); ; break;
                    case 15: g5FlowerTexture.SpritePosition = new Vector2(270, 610); ; break;
                    case 16: g5FlowerTexture.SpritePosition = new Vector2(255, 581); ; break;
                    case 17: g5FlowerTexture.SpritePosition = new Vector2(229, 535); ; break;
                    case 18: g5FlowerTexture.SpritePosition = new Vector2(226, 584); ; break;
                    case 19: g5FlowerTexture.SpritePosition = new Vector2(225, 641); ; break;
                    case 20: g5FlowerTexture.SpritePosition = new Vector2(194, 651); ; break;
                    case 21: g5FlowerTexture.SpritePosition = new Vector2(177, 565); ; break;
                    case 22: g5FlowerTexture.SpritePosition = new Vector2(168, 546); ; break;
                    default: g5FlowerTexture.SpritePosition = new Vector2(-50, -50); break;
                }

                garden5FlowersList.Add(g5FlowerTexture);
            }
            #endregion garden5 stuff

            // Builds one step list per map location, each as long as that garden's flower list and
            // filled with 0.01. gardenFlowerRotations[g][j] is then the per-update rotation change
            // for flower j of garden g. A location index past 4 would reuse garden 1's count.
            gardenFlowerRotations = new List<List<float>>((int)EMapLocations.eNumMapLocations);
            for (i = 0; i < (int)EMapLocations.eNumMapLocations; ++i)
            {
                int nListSize;
                float fRotationSize = 0.01f;
                switch (i) {
                    case 0: nListSize = garden1FlowersList.Count; break;
                    case 1: nListSize = garden2FlowersList.Count; break;
                    case 2: nListSize = garden3FlowersList.Count; break;
                    case 3: nListSize = garden4FlowersList.Count; break;
                    case 4: nListSize = garden5FlowersList.Count; break;
                    default: nListSize = garden1FlowersList.Count; break;
                }
                List<float> aList = new List<float>(nListSize);
                for (int j = 0; j < nListSize; j++)
                {
                    aList.Add(fRotationSize);
                }
                gardenFlowerRotations.Add(aList);
            }

            // Greenhouse overlay near garden 3's flower columns. DrawTownBackground draws it after
            // garden 4's flowers and before garden 5's.
            garden3Greenhouse = new AnimatedTexture();
            garden3Greenhouse.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_greenhouse", 1, 1, 1, 0, 0, false);
            garden3Greenhouse.SpritePosition = new Vector2(1104, 278);

            // The "New" badge sits inside the hive's collision area. DrawTownBackground drives its
            // scale pulse, not the update method.
            newNotify = new AnimatedTexture();
            newNotify.Load(graphics.GraphicsDevice, content, "Images/NewNotify", 1, 1, 1, 0, 0, false);
            newNotify.SpritePosition = new Vector2(705, 290);

            // Map Locations
            MapLocations = new List<MapLocation>((int)EMapLocations.eNumMapLocations);

            // Garden 1
            MapLocations.Add(new MapLocation());
            // The order of these Adds fixes indices 0 to 4, which must match how
            // UpdateTownBackground maps list indices to EMapLocations. Initialize is called before
            // any CycleLevels entry is written.
            MapLocations[0].Initialize();
            MapLocations[0].sGardenName = g_sAmyGardenName;
            // Rectangle takes x, y, width and height, so this box spans x 110-500 and y 260-400.
            // Standing inside it opens this garden's menu.
            MapLocations[0].CollisionBox = new Rectangle(110, 260, 390, 140); 
            // Only this first garden and its day Easy level are unlocked here. The others keep the
            // lock state that Initialize gives them until EndLevel or LoadSaveData changes it.
            MapLocations[0].bGardenLocked = false;

            // Day Cycle
            // Easy
            MapLocations[0].CycleLevels[0][0].bLevelLocked = false;
            // CycleLevels is indexed by (int)EDayCycle first, then by difficulty from 0 (Easy) to
            // 2 (Hard). Each level has three coin thresholds, white below red below blue. EndLevel
            // awards the highest tier the stored high score reaches, so a high score of 120 here
            // earns red (100) but not blue (150).
            MapLocations[0].CycleLevels[0][0].fWhiteRibbonScore = 15;
            MapLocations[0].CycleLevels[0][0].fRedRibbonScore = 100;
            MapLocations[0].CycleLevels[0][0].fBlueRibbonScore = 150;

            // Medium
            MapLocations[0].CycleLevels[0][1].fWhiteRibbonScore = 350;
            MapLocations[0].CycleLevels[0][1].fRedRibbonScore = 1500;
            MapLocations[0].CycleLevels[0][1].fBlueRibbonScore = 1850;

            // Hard
            MapLocations[0].CycleLevels[0][2].fWhiteRibbonScore = 325;
            MapLocations[0].CycleLevels[0][2].fRedRibbonScore = 1350;
            MapLocations[0].CycleLevels[0][2].fBlueRibbonScore = 1800;

            // Night Cycle
            // Easy
            MapLocations[0].CycleLevels[1][0].fWhiteRibbonScore = 35;
            // Night Easy shares its red and blue thresholds with day Easy, but a white ribbon
            // needs 35 coins rather than 15.
            MapLocations[0].CycleLevels[1][0].fRedRibbonScore = 100;
            MapLocations[0].CycleLevels[1][0].fBlueRibbonScore = 150;

            // Medium
            MapLocations[0].CycleLevels[1][1].fWhiteRibbonScore = 350;
            MapLocations[0].CycleLevels[1][1].fRedRibbonScore = 1500;
            MapLocations[0].CycleLevels[1][1].fBlueRibbonScore = 1850;

            // Hard
            MapLocations[0].CycleLevels[1][2].fWhiteRibbonScore = 325;
            MapLocations[0].CycleLevels[1][2].fRedRibbonScore = 1350;
            MapLocations[0].CycleLevels[1][2].fBlueRibbonScore = 1800;


            // Garden 2
            MapLocations.Add(new MapLocation());
            MapLocations[1].Initialize();
            MapLocations[1].sGardenName = g_sGregGardenName;
            // This box spans x 260-690 and y 60-210 on the map.
            MapLocations[1].CollisionBox = new Rectangle(260, 60, 430, 150);

            // Day Cycle
            // Easy
            MapLocations[1].CycleLevels[0][0].fWhiteRibbonScore = 300;
            // In this garden and the three after it, day and night thresholds are identical. Only
            // the first garden's night Easy differs from its day version.
            MapLocations[1].CycleLevels[0][0].fRedRibbonScore = 1100;
            MapLocations[1].CycleLevels[0][0].fBlueRibbonScore = 1500;

            // Medium
            MapLocations[1].CycleLevels[0][1].fWhiteRibbonScore = 300;
            MapLocations[1].CycleLevels[0][1].fRedRibbonScore = 1000;
            MapLocations[1].CycleLevels[0][1].fBlueRibbonScore = 1500;

            // Hard
            MapLocations[1].CycleLevels[0][2].fWhiteRibbonScore = 450;
            MapLocations[1].CycleLevels[0][2].fRedRibbonScore = 1700;
            MapLocations[1].CycleLevels[0][2].fBlueRibbonScore = 2400;

            // Night Cycle
            // Easy
            MapLocations[1].CycleLevels[1][0].fWhiteRibbonScore = 300;
            MapLocations[1].CycleLevels[1][0].fRedRibbonScore = 1100;
            MapLocations[1].CycleLevels[1][0].fBlueRibbonScore = 1500;

            // Medium
            MapLocations[1].CycleLevels[1][1].fWhiteRibbonScore = 300;
            MapLocations[1].CycleLevels[1][1].fRedRibbonScore = 1000;
            MapLocations[1].CycleLevels[1][1].fBlueRibbonScore = 1500;

            // Hard
            MapLocations[1].CycleLevels[1][2].fWhiteRibbonScore = 450;
            MapLocations[1].CycleLevels[1][2].fRedRibbonScore = 1700;
            MapLocations[1].CycleLevels[1][2].fBlueRibbonScore = 2400;


            // Garden 3
            MapLocations.Add(new MapLocation());
            MapLocations[2].Initialize();
            MapLocations[2].sGardenName = g_sBrentGardenName;
            // This box spans x 850-1185 and y 220-380, covering the greenhouse and garden 3's
            // flower columns.
            MapLocations[2].CollisionBox = new Rectangle(850, 220, 335, 160);

            // Day Cycle
            // Easy
            MapLocations[2].CycleLevels[0][0].fWhiteRibbonScore = 450;
            MapLocations[2].CycleLevels[0][0].fRedRibbonScore = 1400;
            MapLocations[2].CycleLevels[0][0].fBlueRibbonScore = 2200;
            
            // Medium
            MapLocations[2].CycleLevels[0][1].fWhiteRibbonScore = 500;
            MapLocations[2].CycleLevels[0][1].fRedRibbonScore = 2000;
            MapLocations[2].CycleLevels[0][1].fBlueRibbonScore = 2500;
            
            // Hard
            MapLocations[2].CycleLevels[0][2].fWhiteRibbonScore = 450;
            MapLocations[2].CycleLevels[0][2].fRedRibbonScore = 1500;
            MapLocations[2].CycleLevels[0][2].fBlueRibbonScore = 2000;

            // Night Cycle
            // Easy
            MapLocations[2].CycleLevels[1][0].fWhiteRibbonScore = 450;
            MapLocations[2].CycleLevels[1][0].fRedRibbonScore = 1400;
            MapLocations[2].CycleLevels[1][0].fBlueRibbonScore = 2200;
            
            // Medium
            MapLocations[2].CycleLevels[1][1].fWhiteRibbonScore = 500;
            MapLocations[2].CycleLevels[1][1].fRedRibbonScore = 2000;
            MapLocations[2].CycleLevels[1][1].fBlueRibbonScore = 2500;
            
            // Hard
            MapLocations[2].CycleLevels[1][2].fWhiteRibbonScore = 450;
            MapLocations[2].CycleLevels[1][2].fRedRibbonScore = 1500;
            MapLocations[2].CycleLevels[1][2].fBlueRibbonScore = 2000;


            // Garden 4
            MapLocations.Add(new MapLocation());
            MapLocations[3].Initialize();
            MapLocations[3].sGardenName = g_sBobGardenName;
            // This box spans x 775-1175 and y 485-650, around garden 4's flower clusters.
            MapLocations[3].CollisionBox = new Rectangle(775, 485, 400, 165);

            // Day Cycle
            // Easy
            MapLocations[3].CycleLevels[0][0].fWhiteRibbonScore = 400;
            MapLocations[3].CycleLevels[0][0].fRedRibbonScore = 1500;
            MapLocations[3].CycleLevels[0][0].fBlueRibbonScore = 1900;
            
            // Medium
            MapLocations[3].CycleLevels[0][1].fWhiteRibbonScore = 400;
            MapLocations[3].CycleLevels[0][1].fRedRibbonScore = 1200;
            MapLocations[3].CycleLevels[0][1].fBlueRibbonScore = 1900;
            
            // Hard
            MapLocations[3].CycleLevels[0][2].fWhiteRibbonScore = 350;
            MapLocations[3].CycleLevels[0][2].fRedRibbonScore = 1250;
            MapLocations[3].CycleLevels[0][2].fBlueRibbonScore = 2100;

            // Night Cycle
            // Easy
            MapLocations[3].CycleLevels[1][0].fWhiteRibbonScore = 400;
            MapLocations[3].CycleLevels[1][0].fRedRibbonScore = 1500;
            MapLocations[3].CycleLevels[1][0].fBlueRibbonScore = 1900;
            
            // Medium
            MapLocations[3].CycleLevels[1][1].fWhiteRibbonScore = 400;
            MapLocations[3].CycleLevels[1][1].fRedRibbonScore = 1200;
            MapLocations[3].CycleLevels[1][1].fBlueRibbonScore = 1900;
            
            // Hard
            MapLocations[3].CycleLevels[1][2].fWhiteRibbonScore = 350;
            MapLocations[3].CycleLevels[1][2].fRedRibbonScore = 1250;
            MapLocations[3].CycleLevels[1][2].fBlueRibbonScore = 2100;


            // Garden 5
            MapLocations.Add(new MapLocation());
            MapLocations[4].Initialize();
            MapLocations[4].sGardenName = g_sAndreaGardenName;
            // This box spans x 160-590 and y 515-665. This is the last garden, so beating its Hard
            // level starts the final notice instead of unlocking another garden.
            MapLocations[4].CollisionBox = new Rectangle(160, 515, 430, 150);

            // Day Cycle
            // Easy
            MapLocations[4].CycleLevels[0][0].fWhiteRibbonScore = 500;
            MapLocations[4].CycleLevels[0][0].fRedRibbonScore = 1000;
            MapLocations[4].CycleLevels[0][0].fBlueRibbonScore = 1500;
            
            // Medium
            MapLocations[4].CycleLevels[0][1].fWhiteRibbonScore = 500;
            MapLocations[4].CycleLevels[0][1].fRedRibbonScore = 850;
            MapLocations[4].CycleLevels[0][1].fBlueRibbonScore = 1300;
            
            // Hard
            MapLocations[4].CycleLevels[0][2].fWhiteRibbonScore = 200;
            // Here Hard needs less than Easy or Medium: 200, 600 and 1000 coins for white, red and
            // blue.
            MapLocations[4].CycleLevels[0][2].fRedRibbonScore = 600;
            MapLocations[4].CycleLevels[0][2].fBlueRibbonScore = 1000;

            // Night Cycle
            // Easy
            MapLocations[4].CycleLevels[1][0].fWhiteRibbonScore = 500;
            MapLocations[4].CycleLevels[1][0].fRedRibbonScore = 1000;
            MapLocations[4].CycleLevels[1][0].fBlueRibbonScore = 1500;
            
            // Medium
            MapLocations[4].CycleLevels[1][1].fWhiteRibbonScore = 500;
            MapLocations[4].CycleLevels[1][1].fRedRibbonScore = 850;
            MapLocations[4].CycleLevels[1][1].fBlueRibbonScore = 1300;
            
            // Hard
            MapLocations[4].CycleLevels[1][2].fWhiteRibbonScore = 200;
            MapLocations[4].CycleLevels[1][2].fRedRibbonScore = 600;
            MapLocations[4].CycleLevels[1][2].fBlueRibbonScore = 1000;




            // Init the menus
            m_GardenMenu = new GardenMenu();
            // Each menu object is created and loaded with the same graphics, content and viewport.
            // All of them live as long as the town screen, and MenuState chooses which one is
            // drawn and receives input.
            m_GardenMenu.LoadGardenMenu(graphics, content, viewport);
            m_MapLocationMenu = new MapLocationMenu();
            m_MapLocationMenu.LoadMapLocationMenu(graphics, content, viewport);
            m_HiveMenu = new HiveMenu();
            m_HiveMenu.LoadHiveMenu(graphics, content, viewport);
            // The hive box spans x 580-750 and y 275-415.
            m_HiveMenuCollisionBox = new Rectangle(580, 275, 170, 140);
            m_PreHiveMenu = new PreHiveMenu();
            m_PreHiveMenu.LoadPreHiveMenu(graphics, content, viewport);
            m_DressUpMenu = new DressUpMenu();
            m_DressUpMenu.LoadDressUpMenu(graphics, content, viewport);
            m_SoundOptionsMenu = new SoundOptionsMenu();
            m_SoundOptionsMenu.LoadSoundOptionsMenu(graphics, content, viewport);
            m_ControlScreen = new ControlScreen();
            m_ControlScreen.LoadControlScreen(graphics, content, viewport);
            m_CreditsScreen = new CreditsScreen();
            m_CreditsScreen.LoadCreditsScreen(graphics, content, viewport);

            // Unlock Notifications
            m_UnlockNotificationManager = new UnlockNotificationManager();
            // Loaded last. UpdateTownBackground calls into it before anything else on every
            // update, so it must exist before the first update.
            m_UnlockNotificationManager.LoadUnlockNotifications(graphics, content, viewport);
        }

        /// <summary>
        /// Static reference to the garden whose menu is open. It is set when the player enters a
        /// garden box from the base state and cleared to null when the player leaves every box.
        /// HandleSelect reads bGardenLocked through it in the garden-menu state, so it must be
        /// non-null whenever MenuState is eGardenMenu.
        /// </summary>
        public static MapLocation m_curMapLocation = null;

        /// <summary>
        /// Runs once per frame for the town. It advances notifications, refreshes the "New" flag
        /// and sways every flower. Then, only in the base, garden-menu or pre-hive states, it turns
        /// the player's position into a menu state. All other states are left alone here and change
        /// only through the Handle methods.
        /// </summary>
        public void UpdateTownBackground(Bumblepig bumblepig)
        {
            m_UnlockNotificationManager.UpdateUnlockNotificationManager();

            // Count new dress up items for the "New" notifier
            int nNumNewItems = 0;
            // Counts the items still marked new, and any count above zero lights the badge.
            // Clearing the last isNew flag, as HandleCancel does for the selected dress-up item,
            // hides the badge on the next update.
            for (int i = 0; i < m_DressUpMenu.m_DressUpItems.Count; ++i)
            {
                if (m_DressUpMenu.m_DressUpItems[i].isNew)
                {
                    ++nNumNewItems;
                }
            }
            if (nNumNewItems > 0) isAnyNewItems = true;
            else isAnyNewItems = false;

            
            // Animate garden flowers
            int j;
            // Each update adds the flower's step (±0.01) to its rotation and flips the step once
            // the rotation passes ±0.3. For example, 0.295 becomes 0.305, the step turns to -0.01,
            // and the rotation goes 0.295, 0.285 and on down until it passes -0.3. Flowers in
            // locked gardens still sway even though they are not drawn.
            for (j = 0; j < garden1FlowersList.Count; ++j)
            {		
			    garden1FlowersList[j].SpriteRotation += gardenFlowerRotations[0][j];
			    if (garden1FlowersList[j].SpriteRotation > 0.3f)
                    gardenFlowerRotations[0][j] = -gardenFlowerRotations[0][j];
                if (garden1FlowersList[j].SpriteRotation < -0.3f)
				    gardenFlowerRotations[0][j] = -gardenFlowerRotations[0][j];
            }
            // Same sway for garden 2, using gardenFlowerRotations[1]. The outer index is the
            // garden and the inner index is the flower.
            for (j = 0; j < garden2FlowersList.Count; ++j)
            {		
			    garden2FlowersList[j].SpriteRotation += gardenFlowerRotations[1][j];
			    if (garden2FlowersList[j].SpriteRotation > 0.3f)
				            gardenFlowerRotations[1][j] = -gardenFlowerRotations[1][j];
			    if (garden2FlowersList[j].SpriteRotation < -0.3f)
				    gardenFlowerRotations[1][j] = -gardenFlowerRotations[1][j];
            }
            for (j = 0; j < garden3FlowersList.Count; ++j)
            {		
			    garden3FlowersList[j].SpriteRotation += gardenFlowerRotations[2][j];
			    if (garden3FlowersList[j].SpriteRotation > 0.3f)
				            gardenFlowerRotations[2][j] = -gardenFlowerRotations[2][j];
			    if (garden3FlowersList[j].SpriteRotation < -0.3f)
				    gardenFlowerRotations[2][j] = -gardenFlowerRotations[2][j];
            }
            for (j = 0; j < garden4FlowersList.Count; ++j)
            {		
			    garden4FlowersList[j].SpriteRotation += gardenFlowerRotations[3][j];
			    if (garden4FlowersList[j].SpriteRotation > 0.3f)
				            gardenFlowerRotations[3][j] = -gardenFlowerRotations[3][j];
			    if (garden4FlowersList[j].SpriteRotation < -0.3f)
				    gardenFlowerRotations[3][j] = -gardenFlowerRotations[3][j];
            }
            // Garden 5 uses step list 4. Each loop's bound is that garden's own flower count,
            // which matches its step list length because LoadTownBackground built the lists that
            // way.
            for (j = 0; j < garden5FlowersList.Count; ++j)
            {		
			    garden5FlowersList[j].SpriteRotation += gardenFlowerRotations[4][j];
			    if (garden5FlowersList[j].SpriteRotation > 0.3f)
				            gardenFlowerRotations[4][j] = -gardenFlowerRotations[4][j];
			    if (garden5FlowersList[j].SpriteRotation < -0.3f)
				    gardenFlowerRotations[4][j] = -gardenFlowerRotations[4][j];
            }

            // Only proximity-driven states are handled here. eMapLocation is listed but does
            // nothing, so level select stays open wherever the sprite is.
            switch (MenuState)
            {
                case EMenuState.eBase:
                // The base map and the garden menu share this branch, so the player can walk from
                // open space into a box and back out.
                case EMenuState.eGardenMenu: {
                    bool bInAnyCollisionBox = false;
                    // The sprite position is truncated to ints for Rectangle.Contains. The hive
                    // box is tested first, so a spot inside both the hive box and a garden box
                    // opens the hive prompt.
                    if (m_HiveMenuCollisionBox.Contains((int)bumblepig.spritePosition.X, (int)bumblepig.spritePosition.Y))
                    {
                        bInAnyCollisionBox = true;
                        if (MenuState != EMenuState.ePreHiveMenu)
                        {
                            // From the next frame the ePreHiveMenu branch takes over, so the
                            // rumble fires once per entry rather than on every frame spent in the
                            // box.
                            Game1.SetRumble(250, 0.0f, 0.4f);
                            MenuState = EMenuState.ePreHiveMenu;
                        }
                        m_PreHiveMenu.SetActive(true);
                    }
                    else
                    {
                        // Gardens are tested in index order, and the loop stops at the first box
                        // that contains the sprite, so a lower index wins any overlap.
                        for (int i = 0; i < (int)EMapLocations.eNumMapLocations; ++i)
                        {
                            if (MapLocations[i].CollisionBox.Contains((int)bumblepig.spritePosition.X, (int)bumblepig.spritePosition.Y))
                            {
                                bInAnyCollisionBox = true;
                                // The location is chosen, CurrentMapLocation set and the rumble
                                // fired only when arriving from the base state. While the garden
                                // menu is already open, the current location is kept.
                                if (MenuState != EMenuState.eGardenMenu)
                                {
                                    Game1.SetRumble(250, 0.0f, 0.4f);
                                    MenuState = EMenuState.eGardenMenu;
                                    m_curMapLocation = MapLocations[i];
                                    // Maps the list index to an EMapLocations member. EndLevel
                                    // casts CurrentMapLocation back to int to index MapLocations,
                                    // so both lookups reach the same entry only while the enum's
                                    // values follow this 0-4 order.
                                    switch (i)
                                    {
                                        case 0:
                                            CurrentMapLocation = EMapLocations.eAmy;
                                            break;
                                        case 1:
                                            CurrentMapLocation = EMapLocations.eGreg;
                                            break;
                                        case 2:
                                            CurrentMapLocation = EMapLocations.eBrent;
                                            break;
                                        case 3:
                                            CurrentMapLocation = EMapLocations.eBob;
                                            break;
                                        case 4:
                                            CurrentMapLocation = EMapLocations.eAndrea;
                                            break;
                                    }
                                    m_GardenMenu.SetActive(true);
                                }
                                break;
                            }
                        }
                    }
                    // Leaving every box while in the garden menu returns to the base state and
                    // clears m_curMapLocation. Staying in eBase outside all boxes changes nothing.
                    if (!bInAnyCollisionBox)
                    {
                        if (MenuState != EMenuState.eBase)
                        {
                            MenuState = EMenuState.eBase;
                            m_GardenMenu.SetActive(false);
                            m_PreHiveMenu.SetActive(true);
                            m_curMapLocation = null;
                        }
                    }
                    break;
                }
                
                // While the hive prompt is up, only the hive box matters; stepping out returns to
                // the base state and hides the prompt. Garden boxes are not checked here, so
                // walking straight from the hive box into a garden box opens that garden one
                // update later, through the base branch.
                case EMenuState.ePreHiveMenu: {
                    bool bInAnyCollisionBox = false;
                    if (m_HiveMenuCollisionBox.Contains((int)bumblepig.spritePosition.X, (int)bumblepig.spritePosition.Y))
                    {
                        bInAnyCollisionBox = true;
                        if (MenuState != EMenuState.ePreHiveMenu)
                            MenuState = EMenuState.ePreHiveMenu;
                        m_PreHiveMenu.SetActive(true);
                    }
                    if (!bInAnyCollisionBox)
                    {
                        if (MenuState != EMenuState.eBase)
                        {
                            MenuState = EMenuState.eBase;
                        }
                        m_PreHiveMenu.SetActive(false);
                    }
                    break;
                }

                case EMenuState.eMapLocation:
                    break;
            }
        }

        /// <summary>
        /// Draws the map layer from back to front. The order is: base art, garden 1's flowers
        /// (always), each later garden's flowers only when that location is unlocked, the
        /// greenhouse, and finally the pulsing badge. Menus and counters are drawn separately by
        /// DrawTownMenus.
        /// </summary>
        public void DrawTownBackground(SpriteBatch batch)
        {
            // Draw the background
            townMapBackground.DrawFrame(batch);

            // Draw the flowers
            foreach (AnimatedTexture g1FlowerTexture in garden1FlowersList)
            {
                g1FlowerTexture.DrawFrame(batch);
            }
            // Reads MapLocations[1] to [4], so this depends on LoadTownBackground having built all
            // five locations.
            if (!MapLocations[1].bGardenLocked)
            {
                foreach (AnimatedTexture g2FlowerTexture in garden2FlowersList)
                {
                    g2FlowerTexture.DrawFrame(batch);
                }
            }
            if (!MapLocations[2].bGardenLocked)
            {
                foreach (AnimatedTexture g3FlowerTexture in garden3FlowersList)
                {
                    g3FlowerTexture.DrawFrame(batch);
                }
            }
            if (!MapLocations[3].bGardenLocked)
            {
                foreach (AnimatedTexture g4FlowerTexture in garden4FlowersList)
                {
                    g4FlowerTexture.DrawFrame(batch);
                }
            }

            // The greenhouse is drawn whether or not garden 3 is locked.
            garden3Greenhouse.DrawFrame(batch);

            if (!MapLocations[4].bGardenLocked)
            {
                foreach (AnimatedTexture g5FlowerTexture in garden5FlowersList)
                {
                    g5FlowerTexture.DrawFrame(batch);
                }
            }

            // The pulse advances once per draw call, not by elapsed time. The scale moves 0.02 per
            // frame, turns upward once it drops below 0.7 and downward once it passes 1.0, so a
            // full cycle takes about 30 frames.
            if (isAnyNewItems)
            {
                // Scale "New" notification
                if (newScalingUp)
                {
                    newNotify.SpriteScale += 0.02f;
                    if (newNotify.SpriteScale > 1.0f)
                        newScalingUp = false;
                }
                else
                {
                    newNotify.SpriteScale -= 0.02f;
                    if (newNotify.SpriteScale < 0.7f)
                        newScalingUp = true;
                }

                newNotify.DrawFrame(batch);
            }
        }

        /// <summary>
        /// Draws the day-night button, the ribbon counter art, and the coin and ribbon numbers,
        /// then the menu for the current MenuState. Unlock notifications are drawn last, so they
        /// sit on top. elapsed is passed on only to the garden and pre-hive menus.
        /// </summary>
        public void DrawTownMenus(SpriteBatch batch, float elapsed)
        {
            // Daynight button and Ribbons
            DayNightButtonTex[(int)DayCycle].DrawFrame(batch);
            RibbonCounterTex[(int)DayCycle].DrawFrame(batch);

            // Create the text
            float fCoins = nTotalMoney / 100.0f;
            // nTotalMoney is stored in hundredths, so 123456 becomes 1234.56. "N" formats that
            // with two decimals and the current culture's group separator, for example "1,234.56".
            String strMoney = fCoins.ToString("N");
            // Some cultures use a non-breaking space (code 160) as the group separator. Replace
            // swaps every one for an ordinary space, so the loop can stop at the first match and
            // only plain spaces reach the SpriteFont.
            foreach (char c in strMoney)
            {
                if ((int)c == 160)
                {
                    strMoney = strMoney.Replace(c, ' ');
                    break;
                }
            }

            // Draw the text
            batch.DrawString(arialBlack, strMoney, vTotalMoneyPos, Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);

            // Create the text
            String strBlueRibbons = string.Format("{0}", nBlueRibbonCount.ToString());
            // Draw the text
            batch.DrawString(arialBlack, strBlueRibbons, vTotalBlueRibbonPos, Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);

            // Create the text
            String strRedRibbons = string.Format("{0}", nRedRibbonCount.ToString());
            // Draw the text
            batch.DrawString(arialBlack, strRedRibbons, vTotalRedRibbonPos, Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);

            // Create the text
            String strWhiteRibbons = string.Format("{0}", nWhiteRibbonCount.ToString());
            // Draw the text
            batch.DrawString(arialBlack, strWhiteRibbons, vTotalWhiteRibbonPos, Color.Black, 0, Vector2.Zero, 0.9f, SpriteEffects.None, 0);

            // eBase draws no menu here. The garden menu is hidden while an unlock notice is timing
            // or a garden unlock is showing. In the level-select state, both the level list and
            // the garden menu are drawn.
            switch (MenuState)
            {
                case EMenuState.eGardenMenu:
                    if (m_UnlockNotificationManager.nDisplayTimer <= 0 && !m_UnlockNotificationManager.isGardenUnlockDisplaying)
                    {
                        m_GardenMenu.DrawGardenMenu(batch, elapsed);
                    }
                    break;
                case EMenuState.eMapLocation:
                    m_MapLocationMenu.DrawMapLocationMenu(batch);
                    m_GardenMenu.DrawGardenMenu(batch, elapsed);
                    break;
                case EMenuState.ePreHiveMenu:
                    m_PreHiveMenu.DrawPreHiveMenu(batch, elapsed);
                    break;
                case EMenuState.eHiveMenu:
                    m_HiveMenu.DrawHiveMenu(batch, isAnyNewItems);
                    break;
                case EMenuState.eDressUpMenu:
                    m_DressUpMenu.DrawDressUpMenu(batch);
                    break;
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.DrawSoundOptionsMenu(batch);
                    break;
                case EMenuState.eControlScreen:
                    m_ControlScreen.DrawControlScreen(batch);
                    break;
                case EMenuState.eCreditsScreen:
                    m_CreditsScreen.DrawCreditsScreen(batch);
                    break;
            }

            bool bIsNight = DayCycle == EDayCycle.eNight;
            m_UnlockNotificationManager.DrawUnlockNotifications(batch, bIsNight);
        }

        /// <summary>
        /// Acts on the confirm button for the current MenuState. nGameLevel is passed by reference
        /// so the level menu can write the launched level into it. The base state and the states
        /// not listed ignore the press.
        /// </summary>
        public void HandleSelect(ref int nGameLevel)
        {
            switch (MenuState)
            {
                case EMenuState.eBase:
                    break;

                case EMenuState.eGardenMenu:
                    // A locked garden keeps the player on the garden menu. An unlocked one opens
                    // level select and reinitialises that menu. This relies on m_curMapLocation,
                    // which UpdateTownBackground sets on entering the box.
                    if (!m_curMapLocation.bGardenLocked)
                    {
                        MenuState = EMenuState.eMapLocation;
                        m_MapLocationMenu.Initialize();
                    }
                    break;

                case EMenuState.eMapLocation:
                    // Level select hands the choice to its menu, which receives the caller's level
                    // variable by reference.
                    m_MapLocationMenu.LaunchLevel(ref nGameLevel);
                    break;

                case EMenuState.ePreHiveMenu:
                    // Confirming the prompt opens the hive menu and zeroes the prompt's shake
                    // timer.
                    MenuState = EMenuState.eHiveMenu;
                    m_PreHiveMenu.ShakeTimer.Remaining = 0;
                    break;

                case EMenuState.eHiveMenu:
                    // The hive menu's own select may change MenuState. When it lands on dress-up,
                    // the selection is reset so dress-up always opens on its first item.
                    m_HiveMenu.HandleSelect();
                    if (MenuState == EMenuState.eDressUpMenu)
                    {
                        m_DressUpMenu.m_nMenuSelection = 0;
                    }
                    break;
                
                case EMenuState.eDressUpMenu:
                    m_DressUpMenu.HandleSelect();
                    break;
                
                case EMenuState.eControlScreen:
                    m_ControlScreen.HandleSelect();
                    // After the control screen handles select, a page count of 6 or more closes it
                    // back to the hive menu and rewinds it to page 0 for the next visit.
                    if (m_ControlScreen.nPage >= 6)
                    {
                        MenuState = EMenuState.eHiveMenu;
                        m_ControlScreen.nPage = 0;
                    }
                    break;


            }
        }

        /// <summary>
        /// Backs out one level. Level select and the hive menu return to the base map, and the
        /// hive's sub-screens return to the hive menu. The garden menu and pre-hive prompt are not
        /// listed and ignore cancel; walking out of their box closes them instead.
        /// </summary>
        public void HandleCancel()
        {
            switch (MenuState)
            {
                case EMenuState.eMapLocation:
                    MenuState = EMenuState.eBase;
                    break;

                case EMenuState.eHiveMenu:
                    MenuState = EMenuState.eBase;

                    // The hive selection resets so the next visit starts at the top entry.
                    m_HiveMenu.m_nMenuSelection = 0;
                    break;

                // Options and credits both go back to the hive menu, and options also resets its
                // selection.
                case EMenuState.eSoundOptionsMenu:
                    MenuState = EMenuState.eHiveMenu;
                    m_SoundOptionsMenu.m_nMenuSelection = 0;
                    break;

                case EMenuState.eDressUpMenu:
                    MenuState = EMenuState.eHiveMenu;
                    // Leaving dress-up clears the new mark on whichever item is selected and sets
                    // lastNewSelection to -1. The badge in DrawTownBackground goes out once no
                    // item remains new.
                    if (m_DressUpMenu.m_DressUpItems[m_DressUpMenu.m_nMenuSelection].isNew)
                    {
                        m_DressUpMenu.m_DressUpItems[m_DressUpMenu.m_nMenuSelection].isNew = false;
                        m_DressUpMenu.lastNewSelection = -1;
                    }
                    break;
                
                // Cancelling the control screen also rewinds it to page 0.
                case EMenuState.eControlScreen:
                    MenuState = EMenuState.eHiveMenu;
                    m_ControlScreen.nPage = 0;
                    break;

                case EMenuState.eCreditsScreen:
                    MenuState = EMenuState.eHiveMenu;
                    break;
            }
        }

        /// <summary>
        /// Flips DayCycle. Switching to night also lets the level menu correct its selection if it
        /// is open. The first switch to night ever triggers a one-time notice, recorded in
        /// bFirstNightTimeButtonPressed. Switching back to day does neither.
        /// </summary>
        public void HandleDayNightToggle()
        {
            if (DayCycle == EDayCycle.eNight)
            {
                DayCycle = EDayCycle.eDay;
            }
            else
            {
                DayCycle = EDayCycle.eNight;
                if (MenuState == EMenuState.eMapLocation)
                {
                    m_MapLocationMenu.FixMenuSelection();
                }
                if (!bFirstNightTimeButtonPressed)
                {
                    m_UnlockNotificationManager.isFirstNightButtonPressedDisplaying = true;
                    m_UnlockNotificationManager.isFirstNightPressedGrowing = true;
                    bFirstNightTimeButtonPressed = true;
                }
            }
        }

        /// <summary>
        /// Left and right matter only in the options and dress-up screens. Every other state
        /// ignores them, and HandleRight follows the same routing.
        /// </summary>
        public void HandleLeft()
        {
            switch (MenuState)
            {
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleLeft();
                    break;
                case EMenuState.eDressUpMenu:
                    m_DressUpMenu.HandleLeft();
                    break;
            }
        }

        public void HandleRight()
        {
            switch (MenuState)
            {
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleRight();
                    break;
                case EMenuState.eDressUpMenu:
                    m_DressUpMenu.HandleRight();
                    break;
            }
        }

        /// <summary>
        /// Up and down move the selection in level select, the hive menu and the options screen.
        /// Every other state ignores them, and HandleDown routes the same way.
        /// </summary>
        public void HandleUp()
        {
            switch (MenuState)
            {
                case EMenuState.eMapLocation:
                    m_MapLocationMenu.HandleUp();
                    break;
                case EMenuState.eHiveMenu:
                    m_HiveMenu.HandleUp();
                    break;
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleUp();
                    break;
            }
        }

        public void HandleDown()
        {
            switch (MenuState)
            {
                case EMenuState.eMapLocation:
                    m_MapLocationMenu.HandleDown();
                    break;
                case EMenuState.eHiveMenu:
                    m_HiveMenu.HandleDown();
                    break;
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleDown();
                    break;
            }
        }

        /// <summary>
        /// Writes progress into the caller's save structure: the map locations, money, ribbon
        /// tallies, bug hits, first-night flag, flower totals and three parallel per-item dress-up
        /// lists. The dress-up lists are created fresh on each call and hold exactly eNumItems
        /// entries in item order, which is the layout LoadSaveData reads back.
        /// </summary>
        public void Save(ref Game1.SaveGameData saveData)
        {
            saveData.MapLocations = new List<MapLocation>();
            for (int i = 0; i < MapLocations.Count; ++i)
            {
                MapLocation md = new MapLocation();
                md = MapLocations[i];
                saveData.MapLocations.Add(md);
            }

            saveData.nTotalMoney = nTotalMoney;

            saveData.nWhiteRibbons = nWhiteRibbonCount;
            saveData.nRedRibbons = nRedRibbonCount;
            saveData.nBlueRibbons = nBlueRibbonCount;

            saveData.bugHits = nBugHits;

            saveData.NightTimeButtonPressed = bFirstNightTimeButtonPressed;

            saveData.nFlowerTotals = nFlowerTotals;

            saveData.eDressUpItemsStatus = new List<DressUpMenu.DressUpItem.EItemStatus>();
            saveData.bDressUpItemsEquipped = new List<bool>();
            saveData.bDressUpItemsNew = new List<bool>();
            for (int i = 0; i < (int)DressUpMenu.EDressUpItems.eNumItems; ++i)
            {
                saveData.eDressUpItemsStatus.Add(m_DressUpMenu.m_DressUpItems[i].m_eItemStatus);
                saveData.bDressUpItemsEquipped.Add(m_DressUpMenu.m_DressUpItems[i].m_bEquipped);
                saveData.bDressUpItemsNew.Add(m_DressUpMenu.m_DressUpItems[i].isNew);

            }
        }

        /// <summary>
        /// Restores progress over the defaults built by LoadTownBackground, so that method must
        /// have run first. For each location, only the garden and boss locks and each level's lock,
        /// completion, high score and ribbon are taken; names, boxes and thresholds stay as set in
        /// code. The saved list may be shorter than MapLocations but not longer.
        /// </summary>
        public void LoadSaveData(Game1.SaveGameData saveData)
        {
            for (int i = 0; i < saveData.MapLocations.Count; ++i)
            {
                MapLocations[i].bGardenLocked = saveData.MapLocations[i].bGardenLocked;
                MapLocations[i].bBossLocked = saveData.MapLocations[i].bBossLocked;

                // Cycle and difficulty counts come from the enums, so every saved location must
                // hold that many cycles and levels.
                for (int j = 0; j < (int)MapLocation.EMapCycleType.eNumberOfMapCycleTypes; ++j)
                {
                    for (int k = 0; k < (int)GameLevels.ELevels.eNumberOfLevels; ++k)
                    {
                        MapLocations[i].CycleLevels[j][k].bLevelLocked = saveData.MapLocations[i].CycleLevels[j][k].bLevelLocked;
                        MapLocations[i].CycleLevels[j][k].bLevelCompleted = saveData.MapLocations[i].CycleLevels[j][k].bLevelCompleted;
                        MapLocations[i].CycleLevels[j][k].fHiScoreCoins = saveData.MapLocations[i].CycleLevels[j][k].fHiScoreCoins;
                        MapLocations[i].CycleLevels[j][k].ScoreRibbonType = saveData.MapLocations[i].CycleLevels[j][k].ScoreRibbonType;
                    }
                }
            }

            // Tallies are restored as saved rather than recounted with UpdateTotalRibbonCount.
            nTotalMoney = saveData.nTotalMoney;

            nWhiteRibbonCount = saveData.nWhiteRibbons;
            nRedRibbonCount = saveData.nRedRibbons;
            nBlueRibbonCount = saveData.nBlueRibbons;

            nBugHits = saveData.bugHits;

            bFirstNightTimeButtonPressed = saveData.NightTimeButtonPressed;

            nFlowerTotals = saveData.nFlowerTotals;

            // Each dress-up list is optional. Save data that lacks one leaves those item fields at
            // their current values. A list that is present must have at least eNumItems entries.
            if (saveData.eDressUpItemsStatus != null)
            {
                for (int i = 0; i < (int)DressUpMenu.EDressUpItems.eNumItems; ++i)
                {
                    m_DressUpMenu.m_DressUpItems[i].m_eItemStatus = saveData.eDressUpItemsStatus[i];
                }
            }
            if (saveData.bDressUpItemsEquipped != null)
            {
                for (int i = 0; i < (int)DressUpMenu.EDressUpItems.eNumItems; ++i)
                {
                    m_DressUpMenu.m_DressUpItems[i].m_bEquipped = saveData.bDressUpItemsEquipped[i];
                }
            }
            if (saveData.bDressUpItemsNew != null)
            {
                for (int i = 0; i < (int)DressUpMenu.EDressUpItems.eNumItems; ++i)
                {
                    m_DressUpMenu.m_DressUpItems[i].isNew = saveData.bDressUpItemsNew[i];
                }
            }

            // Re-runs the unlock rules against the restored counts. Items whose conditions are met
            // but not yet marked unlocked become unlocked now, which also flags them new and
            // returns MenuState to eBase.
            CheckDressUpItemRules();
        }

        /// <summary>
        /// Applies a finished run. Flower totals always grow. For a regular level (nLevel below
        /// eNumberOfLevels) it also adds the run's coins, raises the stored high score, sets the
        /// ribbon, recounts ribbons, completes and unlocks levels or gardens, and rechecks dress-up
        /// items. The level is found through the static CurrentMapLocation and DayCycle, so they
        /// must still describe the level just played.
        /// </summary>
        public void EndLevel(int nLevel, float fBestCoins, FlowerTotals flowerTotals)
        {
            nFlowerTotals.red += flowerTotals.red;
            nFlowerTotals.orange += flowerTotals.orange;
            nFlowerTotals.yellow += flowerTotals.yellow;
            nFlowerTotals.green += flowerTotals.green;
            nFlowerTotals.blue += flowerTotals.blue;
            nFlowerTotals.purple += flowerTotals.purple;
            
            // A larger nLevel still adds flowers but leaves money, scores, unlocks and dress-up
            // items unchanged.
            if (nLevel < (int)GameLevels.ELevels.eNumberOfLevels)
            {
                // Update Total Money
                nTotalMoney += (int)fBestCoins;

                // Every run's coins go into the total, but only a better run replaces the high
                // score and raises isNewMostCoins.
                if (fBestCoins > MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fHiScoreCoins)
                {
					MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fHiScoreCoins = fBestCoins;
                    isNewMostCoins = true;
                }

                // Calculate Ribbon
                if (MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fHiScoreCoins >= MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fBlueRibbonScore)
                {
                    // The ribbon follows the stored high score, not this run, and is checked from
                    // blue down. With thresholds 15/100/150, a high score of 150 or more is blue,
                    // 100 to 149 is red, and 15 to 99 is white. Below white nothing is assigned,
                    // so any earlier ribbon stays. Since the high score never drops, a ribbon is
                    // never lowered here.
                    MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].ScoreRibbonType = ERibbonType.eBlue;
                }
                else if (MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fHiScoreCoins >= MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fRedRibbonScore)
                {
                    MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].ScoreRibbonType = ERibbonType.eRed;
                }
                else if (MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fHiScoreCoins >= MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].fWhiteRibbonScore)
                {
                    MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].ScoreRibbonType = ERibbonType.eWhite;
                }
				
				// Recounts all three tallies from every level, so the counter and the ribbon-count
				// dress-up rules see this result.
				UpdateTotalRibbonCount();

                // Check if a ribbon has been earned
                if (MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].ScoreRibbonType != ERibbonType.eNone)
                {
                    // Completion is recorded only once the level holds some ribbon, meaning its
                    // high score has reached at least the white threshold. isNewUnlockLevel marks
                    // the first time that happens.
                    if (!MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].bLevelCompleted)
                    {
                        // New Unlocked Level
                        isNewUnlockLevel = true;
                    }

                    // Set the level as complete
                    MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel].bLevelCompleted = true;

                    // Unlock the next level if on day cycle
                    if (DayCycle == EDayCycle.eDay)
                    {
                        // Only day wins unlock levels here: the next difficulty when below Hard,
                        // and the night version of the same difficulty.
                        if (nLevel < (int)GameLevels.ELevels.eHard)
                        {
                            MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel + 1].bLevelLocked = false;
                        }
                        // Always unlock the night level after the day level
                        MapLocations[(int)CurrentMapLocation].CycleLevels[(int)EDayCycle.eNight][nLevel].bLevelLocked = false;
                    }

                    // If we beat the Hard day level in a garden, unlock the next garden
                    if (!MapLocations[(int)CurrentMapLocation].CycleLevels[(int)EDayCycle.eDay][(int)GameLevels.ELevels.eHard].bLevelLocked &&
                        nLevel == (int)GameLevels.ELevels.eHard &&
                        CurrentMapLocation != EMapLocations.eAndrea &&
                        MapLocations[(int)CurrentMapLocation + 1].bGardenLocked)
                    {
                        // The next garden unlocks when four conditions hold: a Hard level was won,
                        // the day Hard level is unlocked, a next garden exists, and that garden is
                        // still locked. The cycle is not checked, so a night Hard win also
                        // qualifies. This opens the current garden's boss, the next garden and its
                        // day Easy level, and gives the notifier the current garden's index.
                        MapLocations[(int)CurrentMapLocation].bBossLocked = false;
                        MapLocations[(int)CurrentMapLocation + 1].bGardenLocked = false;
                        MapLocations[(int)CurrentMapLocation + 1].CycleLevels[(int)EDayCycle.eDay][(int)GameLevels.ELevels.eEasy].bLevelLocked = false;
                        m_UnlockNotificationManager.isGardenUnlocked = true;
                        m_UnlockNotificationManager.nGardenToUnlock = (int)CurrentMapLocation;
                        MenuState = EMenuState.eBase;
                    }
                        // Hard level of the last garden beaten
                    else if (!MapLocations[(int)CurrentMapLocation].CycleLevels[(int)EDayCycle.eDay][(int)GameLevels.ELevels.eHard].bLevelLocked &&
                        nLevel == (int)GameLevels.ELevels.eHard &&
                        CurrentMapLocation == EMapLocations.eAndrea)
                    {
                        // In the last garden, the same Hard win has no next garden to open, so the
                        // final notice is started instead. Both branches return MenuState to the
                        // base map.
                        m_UnlockNotificationManager.isBeat5_3Displaying = true;
                        m_UnlockNotificationManager.isBeat5_3Growing = true;
                        MenuState = EMenuState.eBase;
                    }
                }
                // Runs after every regular level, whether or not a ribbon was earned, because the
                // new flower totals alone may satisfy a rule.
                CheckDressUpItemRules();
            }
        }

        /// <summary>
        /// Zeroes the three tallies, then walks every location, cycle and difficulty, adding each
        /// level's ribbon to its tally. A level without a ribbon adds nothing, so two blue levels
        /// and one red level give blue 2, red 1 and white 0.
        /// </summary>
        public void UpdateTotalRibbonCount()
        {
            nWhiteRibbonCount = 0;
            nRedRibbonCount = 0;
            nBlueRibbonCount = 0;

            for (int i = 0; i < (int)EMapLocations.eNumMapLocations; ++i)
            {
                for (int j = 0; j < (int)MapLocation.EMapCycleType.eNumberOfMapCycleTypes; ++j)
                {
                    for (int k = 0; k < (int)GameLevels.ELevels.eNumberOfLevels; ++k)
                    {
                        if (MapLocations[i].CycleLevels[j][k].ScoreRibbonType == ERibbonType.eBlue)
                        {
                            ++nBlueRibbonCount;
                        }
                        else if (MapLocations[i].CycleLevels[j][k].ScoreRibbonType == ERibbonType.eRed)
                        {
                            ++nRedRibbonCount;
                        }
                        else if (MapLocations[i].CycleLevels[j][k].ScoreRibbonType == ERibbonType.eWhite)
                        {
                            ++nWhiteRibbonCount;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Unlocks any locked dress-up item whose rules all pass. Rules combine with AND: the first
        /// failing rule ends the check for that item, and counting rules write a progress string
        /// such as "( 3 of 5 )" when they fail. An item whose rule list is null or empty unlocks
        /// straight away. Each unlock marks the item new, raises the notifier flag and sends
        /// MenuState back to eBase.
        /// </summary>
        public void CheckDressUpItemRules()
        {
            for (int m = 0; m < (int)DressUpMenu.EDressUpItems.eNumItems; ++m)
            {
                DressUpMenu.DressUpItem aDressUpItem = m_DressUpMenu.m_DressUpItems[m];
                // Items that are already unlocked are skipped, so this method never undoes an
                // unlock.
                if (aDressUpItem.m_eItemStatus == DressUpMenu.DressUpItem.EItemStatus.eLocked)
                {
                    bool bUnlockItem = true;

                    if (aDressUpItem.m_Rules != null)
                    {
                        for (int j = 0; j < aDressUpItem.m_Rules.Count; ++j)
                        {
                            DressUpMenu.DressUpItemRuleBase rule = aDressUpItem.m_Rules[j];
                            switch (rule.GetRuleType())
                            {
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eLevelComplete:
                                    // Passes only if the level named by the rule's location, cycle
                                    // and difficulty has been completed.
                                    DressUpMenu.DressUpRuleLevelComplete ruleLevelComplete = (DressUpMenu.DressUpRuleLevelComplete)rule;
                                    if (!MapLocations[(int)ruleLevelComplete.eMapLocation].CycleLevels[ruleLevelComplete.nDayCycle][ruleLevelComplete.nMapLevel].bLevelCompleted)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eRibbonsUnlocked:
                                    DressUpMenu.DressUpRuleRibbonsUnlocked ruleRibbonsUnlocked = (DressUpMenu.DressUpRuleRibbonsUnlocked)rule;
                                    int nProgress = 0;
                                    // Ribbon counts are cumulative by tier. A white rule counts
                                    // every ribbon, a red rule counts red and blue, and a blue
                                    // rule counts only blue. With 3 white, 2 red and 1 blue, a red
                                    // rule needing 5 fails and shows "( 3 of 5 )".
                                    switch (ruleRibbonsUnlocked.eRibbonType)
                                    {
                                        case ERibbonType.eWhite:
                                            if ((nWhiteRibbonCount + nRedRibbonCount + nBlueRibbonCount) < ruleRibbonsUnlocked.nNumToUnlock)
                                            {
                                                nProgress = (nWhiteRibbonCount + nRedRibbonCount + nBlueRibbonCount);
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nProgress + " of " + ruleRibbonsUnlocked.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case ERibbonType.eRed:
                                            if ((nRedRibbonCount + nBlueRibbonCount) < ruleRibbonsUnlocked.nNumToUnlock)
                                            {
                                                nProgress = (nRedRibbonCount + nBlueRibbonCount);
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nProgress + " of " + ruleRibbonsUnlocked.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case ERibbonType.eBlue:
                                            if (nBlueRibbonCount < ruleRibbonsUnlocked.nNumToUnlock)
                                            {
                                                nProgress = (nBlueRibbonCount);
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nProgress + " of " + ruleRibbonsUnlocked.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eFlowersPollenated:
                                    DressUpMenu.DressUpRuleFlowersPollenated ruleFlowersPollenated = (DressUpMenu.DressUpRuleFlowersPollenated)rule;
                                    // Compares the running total for the rule's colour with its
                                    // target and writes progress when short. A colour outside
                                    // these six cases leaves the rule passing.
                                    switch (ruleFlowersPollenated.eColor)
                                    {
                                        case EFlowerColor.eBlue:
                                            if (nFlowerTotals.blue < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.blue + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case EFlowerColor.eGreen:
                                            if (nFlowerTotals.green < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.green + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case EFlowerColor.eOrange:
                                            if (nFlowerTotals.orange < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.orange + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case EFlowerColor.ePurple:
                                            if (nFlowerTotals.purple < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.purple + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case EFlowerColor.eRed:
                                            if (nFlowerTotals.red < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.red + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                        case EFlowerColor.eYellow:
                                            if (nFlowerTotals.yellow < ruleFlowersPollenated.nNumToUnlock)
                                            {
                                                m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nFlowerTotals.yellow + " of " + ruleFlowersPollenated.nNumToUnlock + " )";
                                                bUnlockItem = false;
                                            }
                                            break;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eBugHits:
                                    DressUpMenu.DressUpRuleBugHits ruleBugHits = (DressUpMenu.DressUpRuleBugHits)rule;
                                    // Same count-and-progress pattern, using the static bug-hit
                                    // counter.
                                    if (nBugHits < ruleBugHits.nNumToUnlock)
                                    {
                                        m_DressUpMenu.m_DressUpItems[m].m_sProgress = "\n( " + nBugHits + " of " + ruleBugHits.nNumToUnlock + " )";
                                        bUnlockItem = false;

                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eAnyNightLevel:
                                    DressUpMenu.DressUpRuleAnyNightTimeLevel ruleAnyNightLevel = (DressUpMenu.DressUpRuleAnyNightTimeLevel)rule;
                                    // Passes if at least one night level, of any difficulty, in
                                    // any of the five gardens has been completed. It fails only
                                    // when all fifteen are incomplete.
                                    if (!MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted &&
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eAllNightLevels:
                                    DressUpMenu.DressUpRuleAllNightTimeLevels ruleNightTimeLevels = (DressUpMenu.DressUpRuleAllNightTimeLevels)rule;
                                    // The reverse condition: every one of the fifteen night levels
                                    // must be completed, and a single incomplete one fails the
                                    // rule.
                                    if (!MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eAmy].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eGreg].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBrent].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eBob].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eEasy].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eMedium].bLevelCompleted ||
                                        !MapLocations[(int)EMapLocations.eAndrea].CycleLevels[(int)EDayCycle.eNight][(int)GameLevels.ELevels.eHard].bLevelCompleted)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.ePollenateRainbow:
                                    DressUpMenu.DressUpRulePollenateRainbow ruleRainbow = (DressUpMenu.DressUpRulePollenateRainbow)rule;
                                    // Passes once the static rainbow progress reaches Complete
                                    // (6). No progress text is written for this rule.
                                    if (nRainbowProgress < EMaxRainbowProgress.Complete)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eProBono:
                                    DressUpMenu.DressUpRuleProBono ruleProBono = (DressUpMenu.DressUpRuleProBono)rule;
                                    // The three flag rules each pass only while their static flag
                                    // is true, and none of them writes progress text.
                                    if (!bProBono)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.e666:
                                    DressUpMenu.DressUpRule666 rule666 = (DressUpMenu.DressUpRule666)rule;
                                    if (!b666)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                                case DressUpMenu.DressUpItemRuleBase.ERuleTypes.eJuggle:
                                    DressUpMenu.DressUpRuleJuggle ruleJuggle = (DressUpMenu.DressUpRuleJuggle)rule;
                                    if (!bJuggle)
                                    {
                                        bUnlockItem = false;
                                    }
                                    break;
                            }
                            // The check stops at the first failure, so this item's later rules are
                            // not evaluated and their progress strings are not refreshed.
                            if (!bUnlockItem)
                            {
                                break;
                            }
                        }

                        // bUnlockItem is still true here only when no rule failed.
                        if (bUnlockItem)
                        {
                            aDressUpItem.m_eItemStatus = DressUpMenu.DressUpItem.EItemStatus.eUnlocked;
                            aDressUpItem.isNew = true;
                            m_UnlockNotificationManager.isDressUpItemUnlocked = true;
                            MenuState = EMenuState.eBase;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the level entry for the current location and day cycle at difficulty nLevel.
        /// nLevel must be a valid difficulty index, and LoadTownBackground must have run first.
        /// </summary>
        public MapLevel CurrentMapLevel(int nLevel)
        {
            return MapLocations[(int)CurrentMapLocation].CycleLevels[(int)DayCycle][nLevel];
        }
    }
}
