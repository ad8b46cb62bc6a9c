using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{  
    public class MapLocationMenu
    {
        /// <summary>
        /// Initialize moves both entries together through SetMenuBackgroundPosition.
        /// </summary>
        List<AnimatedTexture> m_lanmtexCycleBG; //[0] for day [1] for night

        /// <summary>
        /// Row index compared against EMapLevels values, in which eBOSS is 3. HandleDown never
        /// raises it above eLevel3.
        /// </summary>
        public int m_nMenuSelection; //3 levels

        //icon for if it's locked
        AnimatedTexture m_lanmtexLockedIcon;

        //texture for white, red, blue ribbons
        AnimatedTexture m_lanmtexWhiteRibbon;
        AnimatedTexture m_lanmtexRedRibbon;
        AnimatedTexture m_lanmtexBlueRibbon;

        public MapLocationMenu()
        {       
        }
        /// <summary>
        /// Resets the selection to the first row. Every recognised garden gets the same panel
        /// position (684, 378). With no location, or an unknown name, the panel keeps the (812,
        /// 584) set at load time.
        /// </summary>
        public void Initialize()
        {
            m_nMenuSelection = 0;

            if (TownBackground.m_curMapLocation != null)
            {
                Vector2 vPos = new Vector2(684f, 378f);

                if (TownBackground.m_curMapLocation.sGardenName.Equals("little lily's backyard"))
                {
                    SetMenuBackgroundPosition(vPos); //only based on name and not day or night
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("mrs. ikebana's koi pond"))
                {
                    SetMenuBackgroundPosition(vPos); 
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("professor stamen's greenhouse"))
                {
                    SetMenuBackgroundPosition(vPos);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("lord buttercup's estate"))
                {
                    SetMenuBackgroundPosition(vPos);
                }
                else if (TownBackground.m_curMapLocation.sGardenName.Equals("senor saguaro's jardin"))
                {
                    SetMenuBackgroundPosition(vPos);
                }
            }

        }

        /// <summary>
        /// Loads the lock and ribbon icons at 70% scale and one panel per day cycle.
        /// </summary>
        public void LoadMapLocationMenu(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            m_lanmtexCycleBG = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            m_lanmtexLockedIcon = new AnimatedTexture();
            m_lanmtexWhiteRibbon = new AnimatedTexture();
            m_lanmtexRedRibbon = new AnimatedTexture();
            m_lanmtexBlueRibbon = new AnimatedTexture();
            m_lanmtexLockedIcon.Load(graphics.GraphicsDevice, content, "Images/menu/icon_lock", 1, 1, 1, 0, 0, false);
            m_lanmtexWhiteRibbon.Load(graphics.GraphicsDevice, content, "Images/menu/icon_whiteribbon", 1, 1, 1, 0, 0, false);
            m_lanmtexRedRibbon.Load(graphics.GraphicsDevice, content, "Images/menu/icon_redribbon", 1, 1, 1, 0, 0, false);
            m_lanmtexBlueRibbon.Load(graphics.GraphicsDevice, content, "Images/menu/icon_blueribbon", 1, 1, 1, 0, 0, false);
            m_lanmtexLockedIcon.SpriteScale = 0.7f;
            m_lanmtexWhiteRibbon.SpriteScale = 0.7f;
            m_lanmtexRedRibbon.SpriteScale = 0.7f;
            m_lanmtexBlueRibbon.SpriteScale = 0.7f;

            for (int i = 0; i < (int)TownBackground.EDayCycle.eNumDayCycles; i++)
            {
                m_lanmtexCycleBG.Add(new AnimatedTexture());
                if (i == (int)TownBackground.EDayCycle.eDay)
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_daymenu", 1, 1, 1, 0, 0, false);
                }
                else if( i == (int)TownBackground.EDayCycle.eNight)
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_nightmenu", 1, 1, 1, 0, 0, false);
                }
                m_lanmtexCycleBG[i].SpritePosition = new Vector2(812f, 584f);
            }
        }

        /// <summary>
        /// The panel is always drawn, but the rows only when the font is loaded. Rows start 140
        /// pixels left of and 50 pixels above the panel's position and step down 50 pixels each.
        /// </summary>
        public void DrawMapLocationMenu(SpriteBatch batch)
        {
            int nCycle = (int)TownBackground.DayCycle;
            m_lanmtexCycleBG[nCycle].DrawFrame(batch);

            if (TownBackground.arialBlack != null)
            {
                Color col = (TownBackground.DayCycle == TownBackground.EDayCycle.eDay) ? TownBackground.g_colorUnlockedDay : TownBackground.g_colorUnlockedNight;
                // Panel at (684, 378) gives an origin of (544, 328), so the three rows sit at y =
                // 328, 378 and 428.
                Vector2 vOrigin = new Vector2(
                    m_lanmtexCycleBG[nCycle].SpritePosition.X - 140.0f,
                    m_lanmtexCycleBG[nCycle].SpritePosition.Y - 50.0f);

                float fLevelMoveDown = 50.0f;

                //total number of levels
                for (int nCurLevel = 0; nCurLevel < MapLocation.knNumMapLevels; nCurLevel++)
                {          
                    int realLevelNum = nCurLevel + 1;           
                    String sLevelName = String.Format("level {0}", realLevelNum.ToString());
                    // The selected row's text is drawn 15% larger.
                    float fScale = (m_nMenuSelection == nCurLevel) ? 1.15f : 1.0f;
                    Color colLevel;

                    // Rows 0 to 2 replace the formatted "level N" text. It survives only for an
                    // index not handled here.
                    switch (nCurLevel)
                    {
                        case 0:
                            sLevelName = "level one";
                            break;
                        case 1:
                            sLevelName = "level two";
                            break;
                        case 2:
                            sLevelName = "level three";
                            break;
                        case 3:
                            sLevelName = "boss fight";
                            
                            break;
                    }
                                    
                    //actual coins earned here
                    if (nCurLevel < (int)EMapLevels.eBOSS)
                    {
                        // Progress is read from the current cycle's list, so day and night scores
                        // and locks are kept separately.
                        if (!TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].bLevelLocked)
                        {
                            colLevel = (m_nMenuSelection == nCurLevel) ?
                                (TownBackground.DayCycle == TownBackground.EDayCycle.eDay) ? TownBackground.g_colorHighlightedDay : TownBackground.g_colorHighlightedNight
                                : col;
                            // The stored score is divided by 100 and printed with the culture's
                            // "N" format. For example, 1250 shows as $12.50 where the period is
                            // the decimal mark.
                            float fCoins = TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fHiScoreCoins / 100.0f;
                            String sCoins = String.Format("${0}", fCoins.ToString("N"));
                            // The coin text sits 210 pixels right of the row start: (754, 328) for
                            // the first row in the example above.
                            Vector2 coinVec = new Vector2(vOrigin.X + 210.0f, vOrigin.Y);
                            batch.DrawString(TownBackground.arialBlack, sCoins, coinVec, colLevel, 0, Vector2.Zero,
                                fScale, SpriteEffects.None, 0);

                            //this is to mimic padding
                            Vector2 ribbonVec = new Vector2(vOrigin.X + 200.0f, vOrigin.Y + 26.0f);
                        

                            //draw some ribbons
                            if (TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fHiScoreCoins >=
                                    TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fBlueRibbonScore)
                            {
                                // At most one ribbon is drawn, because the checks run from blue
                                // down. With thresholds of 300, 700 and 1200, a score of 1250
                                // shows blue, 800 shows red, 300 shows white and 250 shows none.
                                m_lanmtexBlueRibbon.SpritePosition = ribbonVec;  //figured this out with dimensions of pixel art                         
                                m_lanmtexBlueRibbon.DrawFrame(batch);
                            }
                            else if (TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fHiScoreCoins >=
                                    TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fRedRibbonScore)
                            {
                                m_lanmtexRedRibbon.SpritePosition = ribbonVec;  //figured this out with dimensions of pixel art                      
                                m_lanmtexRedRibbon.DrawFrame(batch);
                            }
                            else if (TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fHiScoreCoins >=
                                    TownBackground.m_curMapLocation.CycleLevels[nCycle][nCurLevel].fWhiteRibbonScore)
                            {
                                m_lanmtexWhiteRibbon.SpritePosition = ribbonVec;  //figured this out with dimensions of pixel art                           
                                m_lanmtexWhiteRibbon.DrawFrame(batch);
                            }
                        }
                        else //locked
                        {
                            //let's get a little fancy here and ignore that padding formatting.
                            colLevel = TownBackground.g_colorLocked;

                            // Locked rows show only the lock icon, just left of the name, in the
                            // locked colour. They keep the larger scale when selected but never
                            // the highlight colour.
                            m_lanmtexLockedIcon.SpritePosition = new Vector2(vOrigin.X - 2.0f, vOrigin.Y + 21.0f);
                            m_lanmtexLockedIcon.DrawFrame(batch);
                        }
                    }
                    else //BOSS-LEVEL 4
                    {
                        // This row's colours come from the day palette whatever the current cycle.
                        colLevel = (m_nMenuSelection == nCurLevel) ? TownBackground.g_colorHighlightedDay : TownBackground.g_colorUnlockedDay;
                    }

                    //draw the level name
                    batch.DrawString(TownBackground.arialBlack, sLevelName, vOrigin, colLevel, 0, Vector2.Zero,
                        fScale, SpriteEffects.None, 0);

                    // Moves the origin down for the next row.
                    vOrigin.Y += fLevelMoveDown; //padding
                }
            }
        }

        //Input/State Methods
        public void HandleUp()
        {
            // Stops at the first row. Moving up does no lock check, so the selection can land on a
            // locked row, which LaunchLevel then refuses.
            if (m_nMenuSelection > 0)
            {
                m_nMenuSelection--;
            }
        }

        public void HandleDown()
        {
            if (m_nMenuSelection < (int)EMapLevels.eLevel3)
            {
                m_nMenuSelection++;
                FixMenuSelection();
            }
        }

        /// <summary>
        /// Walks upward until it reaches an unlocked row or row 0. Row 0 is kept even when locked.
        /// A selection of eBOSS steps to row 2 without any lock check.
        /// </summary>
        public void FixMenuSelection()
        {
            if (m_nMenuSelection != (int)EMapLevels.eBOSS)
            {
                //save day-cycle with TownBackground
                while (TownBackground.m_curMapLocation.CycleLevels[(int)TownBackground.DayCycle][m_nMenuSelection].bLevelLocked &&
                    m_nMenuSelection > 0)
                {
                    m_nMenuSelection--;
                }
            }
            else // choose boss
            {
                m_nMenuSelection--;
            }
        }

        /// <summary>
        /// Both cycles share one position, so switching day and night keeps the panel in place.
        /// </summary>
        public void SetMenuBackgroundPosition(Vector2 vPos)
        {
            for (int i = 0; i < (int)TownBackground.EDayCycle.eNumDayCycles; i++)
            {
                m_lanmtexCycleBG[i].SpritePosition = vPos;
            }
        }

        /// <summary>
        /// Writes nGameLevel only for an unlocked row or the boss. For a locked row the caller's
        /// value is left untouched, so the caller can tell by comparing it with what it passed in.
        /// </summary>
        public void LaunchLevel(ref int nGameLevel)
        {
            if (m_nMenuSelection != (int)EMapLevels.eBOSS)
            {
                if (!TownBackground.m_curMapLocation.CycleLevels[(int)TownBackground.DayCycle][m_nMenuSelection].bLevelLocked)
                {
                    nGameLevel = m_nMenuSelection;
                }
            }
            else //BOSS
            {
                nGameLevel = (int)EMapLevels.eBOSS;
            }
        }
    }

    public enum EMapLevels
    {
        eLevel1 = 0,
        eLevel2,
        eLevel3,
        eBOSS,
    }
}
