/*
 * Draws the label for the garden currently chosen on the town map, plus an action button beside
 * it, with separate art for day and night and for locked and unlocked gardens. LoadGardenMenu
 * builds two-level lists indexed first by garden and then by day cycle, and loads every texture
 * and the two shake timers. Initialize places each garden's label and moves the button next to the
 * current garden. SetActive(true) calls Initialize. While active, DrawGardenMenu advances the
 * timers to wobble every sprite together, then draws the label, and the button for unlocked
 * gardens. SetActive(false) rearms the shake for the next activation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    public class GardenMenu
    {
        /// <summary>
        /// LoadGardenMenu adds one entry per day cycle. SetMenuBackgroundPosition moves every
        /// entry, but DrawGardenMenu only rotates and draws the entry for the current cycle.
        /// </summary>
        List<AnimatedTexture> m_lanmtexCycleGardenButtons; //[0] for day [1] for night
        //first index is garden name, second index is [0]day,[1]night
        List<List<AnimatedTexture>> m_lanmtexGardenNames; //there are elements for both day and night
        /// <summary>
        /// Parallel to m_lanmtexGardenNames, with the same garden and cycle indices. Initialize
        /// gives each locked label the same position as its unlocked twin, so either set can be
        /// drawn in the same spot.
        /// </summary>
        List<List<AnimatedTexture>> m_lanmtexGardenNamesLocked; //there are elements for both day and night
        bool m_bIsActive;     

        AnimatedTexture m_lanmtexLock;

        /// <summary>
        /// ShakeTimer bounds the whole shake. Each run of ShakeTimerSmall drives one wobble.
        /// tangent is the wobble amplitude, lowered by 0.15 after each wobble.
        /// </summary>
        GameTimer ShakeTimer;
        GameTimer ShakeTimerSmall;
        float tangent;

        public GardenMenu()
        {
            m_bIsActive = false;   
        }

        /// <summary>
        /// Must run before Initialize, DrawGardenMenu or SetActive, because those index the lists
        /// and call methods on the timers created here. Each outer list starts empty, and the loop
        /// below gives every garden one texture per day cycle.
        /// </summary>
        public void LoadGardenMenu(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            //Fill up day and night lists of 2
            m_lanmtexCycleGardenButtons = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            //one list of day and night for each of the 5 gardens
            m_lanmtexGardenNames = new  List<List<AnimatedTexture>>((int)EMapLocations.eNumMapLocations);
            for (int i = 0; i < (int)EMapLocations.eNumMapLocations; i++)
            {
                m_lanmtexGardenNames.Add(new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles));
            }

            m_lanmtexGardenNamesLocked = new List<List<AnimatedTexture>>((int)EMapLocations.eNumMapLocations);
            for (int i = 0; i < (int)EMapLocations.eNumMapLocations; i++)
            {
                m_lanmtexGardenNamesLocked.Add(new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles));
            }

            m_lanmtexLock = new AnimatedTexture();
            m_lanmtexLock.Load(graphics.GraphicsDevice, content, "Images/menu/icon_lock", 1, 1, 1, 0, 0, false);

            // Each pass adds one texture to the button list and one to every garden's inner list.
            // After the loop, every inner list holds eNumDayCycles entries, indexed by cycle
            // value.
            for (int i = 0; i < (int)TownBackground.EDayCycle.eNumDayCycles; i++)
            {
                m_lanmtexCycleGardenButtons.Add(new AnimatedTexture());
                foreach (List<AnimatedTexture> gardenName in m_lanmtexGardenNames)
                {
                    gardenName.Add(new AnimatedTexture());
                }

                foreach (List<AnimatedTexture> gardenNameLocked in m_lanmtexGardenNamesLocked)
                {
                    gardenNameLocked.Add(new AnimatedTexture());
                }

                // Only eDay and eNight get an asset. A texture for any other cycle value is added
                // but never loaded.
                if (i == (int)TownBackground.EDayCycle.eDay)
                {
                    m_lanmtexCycleGardenButtons[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_dayAopen", 1, 1, 1, 0, 0, false);
                }
                else if (i == (int)TownBackground.EDayCycle.eNight)
                {
                    m_lanmtexCycleGardenButtons[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_nightAopen", 1, 1, 1, 0, 0, false);

                }

                // Default spot, kept only when Initialize cannot match the current garden's name.
                m_lanmtexCycleGardenButtons[i].SpritePosition = new Vector2(512f, 384f);
            }

            //set the positions of the names in Initialize
            m_lanmtexGardenNames[0][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_kiddie", 1, 1, 1, 0, 0, false);
            // The outer index follows the order in which Initialize and DrawGardenMenu compare
            // sGardenName, so all three places must list the gardens in the same order. The
            // hard-coded [1] entries need eNumDayCycles to be at least 2.
            m_lanmtexGardenNames[0][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_kiddie", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[1][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_zen", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[1][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_zen", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[2][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_science", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[2][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_science", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[3][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_rich", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[3][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_rich", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[4][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_desert", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNames[4][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_desert", 1, 1, 1, 0, 0, false);

            // Locked variants, loaded garden by garden in the same order as the unlocked labels
            // above.
            m_lanmtexGardenNamesLocked[0][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_kiddie", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[0][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_kiddie", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[1][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_zenL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[1][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_zenL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[2][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_scienceL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[2][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_scienceL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[3][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_richL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[3][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_richL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[4][0].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_day_desertL", 1, 1, 1, 0, 0, false);
            m_lanmtexGardenNamesLocked[4][1].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_gname_night_desertL", 1, 1, 1, 0, 0, false);


            // Both timers advance by the same elapsed value in DrawGardenMenu. With durations 300
            // and 100, about three small wobbles fit inside one shake.
            ShakeTimer = new GameTimer();
            ShakeTimer.Duration = 300;
            ShakeTimer.Reset();

            ShakeTimerSmall = new GameTimer();
            ShakeTimerSmall.Duration = 100;
            ShakeTimerSmall.Reset();

            // Starting amplitude. SetActive(false) restores the same value.
            tangent = 0.5f;
        }

        /// <summary>
        /// Places all four variants of each garden label (day, night, locked, unlocked) at one
        /// shared point, then moves the buttons next to the current garden. SetActive(true) calls
        /// this, so placement is recomputed on every activation.
        /// </summary>
        public void Initialize()
        {
            //set the positions of the garden buttons
            m_lanmtexGardenNames[0][0].SpritePosition = new Vector2(199f, 293f);
            m_lanmtexGardenNames[0][1].SpritePosition = new Vector2(199f, 293f);
            m_lanmtexGardenNamesLocked[0][0].SpritePosition = new Vector2(199f, 293f);
            m_lanmtexGardenNamesLocked[0][1].SpritePosition = new Vector2(199f, 293f);
            m_lanmtexGardenNames[1][0].SpritePosition = new Vector2(470f, 94f);
            m_lanmtexGardenNames[1][1].SpritePosition = new Vector2(470f, 94f);
            m_lanmtexGardenNamesLocked[1][0].SpritePosition = new Vector2(470f, 94f);
            m_lanmtexGardenNamesLocked[1][1].SpritePosition = new Vector2(470f, 94f);
            m_lanmtexGardenNames[2][0].SpritePosition = new Vector2(1059f, 213f);
            m_lanmtexGardenNames[2][1].SpritePosition = new Vector2(1059f, 213f);
            m_lanmtexGardenNamesLocked[2][0].SpritePosition = new Vector2(1059f, 213f);
            m_lanmtexGardenNamesLocked[2][1].SpritePosition = new Vector2(1059f, 213f);
            m_lanmtexGardenNames[3][0].SpritePosition = new Vector2(1059f, 585f);
            m_lanmtexGardenNames[3][1].SpritePosition = new Vector2(1059f, 585f);
            m_lanmtexGardenNamesLocked[3][0].SpritePosition = new Vector2(1059f, 585f);
            m_lanmtexGardenNamesLocked[3][1].SpritePosition = new Vector2(1059f, 585f);
            m_lanmtexGardenNames[4][0].SpritePosition = new Vector2(199f, 585f);
            m_lanmtexGardenNames[4][1].SpritePosition = new Vector2(199f, 585f);
            m_lanmtexGardenNamesLocked[4][0].SpritePosition = new Vector2(199f, 585f);
            m_lanmtexGardenNamesLocked[4][1].SpritePosition = new Vector2(199f, 585f);

            // With no current location, or a name not listed below, the buttons keep their
            // previous position.
            if (TownBackground.m_curMapLocation != null)
            {
                Vector2 vPos = new Vector2(512f, 384f);
                
                if (TownBackground.m_curMapLocation.sGardenName.Equals("little lily's backyard"))
                {
                    // Uses the day label's position, which equals the night one, so the cycle does
                    // not matter here. For the first garden at (199, 293), the buttons land at
                    // (313, 354).
                    SetMenuBackgroundPosition(m_lanmtexGardenNames[0][0].SpritePosition);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("mrs. ikebana's koi pond"))
                {
                    SetMenuBackgroundPosition(m_lanmtexGardenNames[1][0].SpritePosition);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("professor stamen's greenhouse"))
                {
                    SetMenuBackgroundPosition(m_lanmtexGardenNames[2][0].SpritePosition);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("lord buttercup's estate"))
                {
                    SetMenuBackgroundPosition(m_lanmtexGardenNames[3][0].SpritePosition);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("senor saguaro's jardin"))
                {
                    SetMenuBackgroundPosition(m_lanmtexGardenNames[4][0].SpritePosition);
                }
            }
          
        }

        /// <summary>
        /// Offsets the buttons by (114, 61) from the given point. Every cycle's button is moved, so
        /// switching between day and night keeps the placement.
        /// </summary>
        public void SetMenuBackgroundPosition(Vector2 vPos)
        {
            for( int i = 0; i < (int)TownBackground.EDayCycle.eNumDayCycles; i++)
            {
                m_lanmtexCycleGardenButtons[i].SpritePosition.X = vPos.X + 114.0f; //ok to be hardcoded
                m_lanmtexCycleGardenButtons[i].SpritePosition.Y = vPos.Y + 61.0f; //ok to be hardcoded

            }
        }

        /// <summary>
        /// Does nothing while inactive, and the timers only advance here, so the shake progresses
        /// only while the menu is active and drawn. When active, TownBackground.m_curMapLocation
        /// must be set, because it is read without a check.
        /// </summary>
        public void DrawGardenMenu(SpriteBatch batch, float elapsed) //day or night
        {
            if (m_bIsActive)
            {
                // Day cycle value used as the inner list index.
                int nCycle = (int)TownBackground.DayCycle;
                ShakeTimer.Update(elapsed);
                ShakeTimerSmall.Update(elapsed);

                if (!ShakeTimer.IsDone)
                {
                    // With both end values 0 and both tangents equal to T, Hermite gives
                    // T·s·(2s−1)·(s−1). The argument s is 0 when Remaining equals Duration and 1
                    // when Remaining is 0. The result is 0 at s = 0, 0.5 and 1, about +0.047 at s
                    // = 0.25 and about −0.047 at s = 0.75 for T = 0.5, so the sprite tips one way
                    // and then the other.
                    m_lanmtexGardenNames[0][nCycle].SpriteRotation =
                        MathHelper.Hermite(0, tangent, 0, tangent, 1 - (ShakeTimerSmall.Remaining / ShakeTimerSmall.Duration));

                    // Every label and the button copy garden 0's angle, so they all shake in
                    // unison.
                    m_lanmtexGardenNames[1][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[2][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[3][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[4][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexCycleGardenButtons[nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;

                    // Locked garden 0 must be assigned first, because locked gardens 1 to 4 copy
                    // from it.
                    m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNamesLocked[1][nCycle].SpriteRotation = m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNamesLocked[2][nCycle].SpriteRotation = m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNamesLocked[3][nCycle].SpriteRotation = m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNamesLocked[4][nCycle].SpriteRotation = m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation;

                    // At the end of each wobble the amplitude shrinks and the next wobble starts:
                    // tangent is 0.5, 0.35 and 0.2 for the first three wobbles.
                    if (ShakeTimerSmall.IsDone)
                    {
                        tangent -= 0.15f;
                        ShakeTimerSmall.Reset();
                    }
                }
                else
                {
                    // Once the shake is over, only the current cycle's sprites are set flat. The
                    // other cycle's sprites keep whatever angle they last had.
                    m_lanmtexGardenNames[0][nCycle].SpriteRotation = 0.0f;
                    m_lanmtexGardenNames[1][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[2][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[3][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexGardenNames[4][nCycle].SpriteRotation = m_lanmtexGardenNames[0][nCycle].SpriteRotation;
                    m_lanmtexCycleGardenButtons[nCycle].SpriteRotation = 0.0f;

                    m_lanmtexGardenNamesLocked[0][nCycle].SpriteRotation = 0.0f;
                    m_lanmtexGardenNamesLocked[1][nCycle].SpriteRotation = 0.0f;
                    m_lanmtexGardenNamesLocked[2][nCycle].SpriteRotation = 0.0f;
                    m_lanmtexGardenNamesLocked[3][nCycle].SpriteRotation = 0.0f;
                    m_lanmtexGardenNamesLocked[4][nCycle].SpriteRotation = 0.0f;
                }

                // The lock flag picks which texture set is used. Exactly one label is chosen by
                // matching the name string, and a name not in the list draws no label.
                if (!TownBackground.m_curMapLocation.bGardenLocked)
                {
                    if (TownBackground.m_curMapLocation.sGardenName.Equals("little lily's backyard"))
                    {
                        m_lanmtexGardenNames[0][nCycle].DrawFrame(batch);

                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("mrs. ikebana's koi pond"))
                    {
                        m_lanmtexGardenNames[1][nCycle].DrawFrame(batch);

                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("professor stamen's greenhouse"))
                    {
                        m_lanmtexGardenNames[2][nCycle].DrawFrame(batch);

                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("lord buttercup's estate"))
                    {
                        m_lanmtexGardenNames[3][nCycle].DrawFrame(batch);

                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("senor saguaro's jardin"))
                    {
                        m_lanmtexGardenNames[4][nCycle].DrawFrame(batch);

                    }

                    // The button appears only for an unlocked garden and only in the eGardenMenu
                    // state. The label itself is drawn in any state.
                    if (TownBackground.MenuState == TownBackground.EMenuState.eGardenMenu)
                        m_lanmtexCycleGardenButtons[nCycle].DrawFrame(batch);

                }
                else  //locked
                {
                    // A locked garden draws its locked label and never the button.
                    if (TownBackground.m_curMapLocation.sGardenName.Equals("little lily's backyard"))
                    {
                        m_lanmtexGardenNamesLocked[0][nCycle].DrawFrame(batch);
                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("mrs. ikebana's koi pond"))
                    {
                        m_lanmtexGardenNamesLocked[1][nCycle].DrawFrame(batch);
                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("professor stamen's greenhouse"))
                    {
                        m_lanmtexGardenNamesLocked[2][nCycle].DrawFrame(batch);
                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("lord buttercup's estate"))
                    {
                        m_lanmtexGardenNamesLocked[3][nCycle].DrawFrame(batch);
                    }
                    else if (TownBackground.m_curMapLocation.sGardenName.Equals("senor saguaro's jardin"))
                    {
                        m_lanmtexGardenNamesLocked[4][nCycle].DrawFrame(batch);

                    }
                }
            }
        }

        public bool GetActive() { return m_bIsActive; }
        /// <summary>
        /// SetActive(true) repositions the sprites through Initialize but leaves the timers alone.
        /// The reset on deactivation is what lets the next activation play a full shake from
        /// amplitude 0.5. LoadGardenMenu must have run first, because deactivation calls methods on
        /// the timers.
        /// </summary>
        public void SetActive(bool bIsActive)
        {
            m_bIsActive = bIsActive;
            if (m_bIsActive)
            {
                int nCycle = (int)TownBackground.DayCycle;
                Initialize();
            }

            if (!bIsActive)
            {
                //resetting the timers when we deactivate
                //the menu will restart them every draw if active
                ShakeTimerSmall.Reset();
                ShakeTimer.Reset();
                tangent = 0.5f;
            }
        }
    }
}
