/*
 * Holds per-garden progress. A MapLocation carries a hit rectangle, a name and lock flags, plus a
 * day/night grid of MapLevel records. Each MapLevel stores its lock and completion state, best
 * coin score and ribbon thresholds. The constructor leaves CycleLevels null, so Initialize must
 * run before the grid is read.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    public class MapLocation
    {
        public const int knNumMapLevels = 3;
        public enum EMapCycleType { eDay, eNight, eNumberOfMapCycleTypes };

        public Rectangle CollisionBox;
        public String sGardenName;
        public bool bGardenLocked;
        public bool bBossLocked;

        public List<List<MapLevel>> CycleLevels; //0-day, 1-night, a list of levels at each

        public MapLocation()
        {
            bGardenLocked = true;
            bBossLocked = false;
        }
        /// <summary>
        /// Builds a fresh grid of two cycles by three levels. Every level starts locked with a
        /// score of 0. Calling this again discards all progress and relocks the garden.
        /// </summary>
        public void Initialize()
        {
            bGardenLocked = true;
            bBossLocked = false; //not needed, backup

            //create new list of levels
            CycleLevels = new List<List<MapLevel>>((int)EMapCycleType.eNumberOfMapCycleTypes); //0-day, 1-night
            for(int i = 0; i < (int)EMapCycleType.eNumberOfMapCycleTypes; i++)
            {
                CycleLevels.Add(new List<MapLevel>(MapLocation.knNumMapLevels));
                for (int j = 0; j < MapLocation.knNumMapLevels; j++)
                {
                    CycleLevels[i].Add(new MapLevel());
                }
            }
        }
    }

    public class GameLevels
    {
        public enum ELevels { eEasy, eMedium, eHard, eNumberOfLevels };
    }

    public class MapLevel
    {
        public bool bLevelLocked;
        public bool bLevelCompleted;
        public float fHiScoreCoins; //high score coins
        public float fRedRibbonScore;
        public float fWhiteRibbonScore;
        public float fBlueRibbonScore;
        public ERibbonType ScoreRibbonType;

        /// <summary>
        /// Thresholds rise from white (300) to red (700) to blue (1200). The location menu tests
        /// the highest first, so a score earns only the best ribbon it reaches.
        /// </summary>
        public MapLevel()
        {
            bLevelLocked = true;
            bLevelCompleted = false;
            fHiScoreCoins = 0.0f;
            fWhiteRibbonScore = 300.0f;
            fRedRibbonScore = 700.0f;
            fBlueRibbonScore = 1200.0f;
            ScoreRibbonType = ERibbonType.eNone;
        }
    }
}
