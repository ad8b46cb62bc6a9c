/*
 * Runs one scrolling level of the game. Load builds the HUD sprites, four particle emitters and
 * the confidence-meter tuning, and it must run before Update, Draw or DrawHUD because it allocates
 * every list they touch. Each Update moves the pig, bugs and pollen balls. Unless the background
 * is frozen, it then feeds the next row of a character map into flowers, pollen balls and bugs
 * taken from pools on Game1, updates the flowers and finally runs updateConfidence. Female flowers
 * report pollination back through ref arguments, which updateConfidence turns into meter gain,
 * drain, score, sounds and scroll speed. A '?' cell starts the end sequence, which ends in a fade
 * to the results screen, while Draw and DrawHUD render the world layers and the HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MercuryParticleEngine;
using MercuryParticleEngine.Emitters;

namespace BumbleGame
{
    /// <summary>
    /// Holds all per-level state. Load can run more than once on the same instance: it
    /// reinitialises the fields, and firstLoad tells the first call apart from later ones.
    /// </summary>
    public class Level1
    {

        #region Level Variables

        /// <summary>
        /// Allocated in Load but not loaded with a texture or drawn here.
        /// </summary>
        public AnimatedTexture Coin;

        /// <summary>
        /// HUD status pig. It is shown on a single frame because Load pins firstFrame and lastFrame
        /// to 0.
        /// </summary>
        public AnimatedTexture SidePig;
        public AnimatedTexture SidePigWings;
        public AnimatedTexture SidePigCounter;

        /// <summary>
        /// Meter frame whose shown frame is set every update to nConfidenceMode (0 to 3).
        /// </summary>
        public AnimatedTexture ConfidenceFlower;
        /// <summary>
        /// Meter bar whose drawn width (recWidth) is set to fTotalConfidenceMeter. Its texture
        /// width is the full-scale meter value that every tuning number in Load is derived from.
        /// </summary>
        public AnimatedTexture ConfidenceFlowerFill;
        public AnimatedTexture ConfidenceFlowerCup;
        public AnimatedTexture ConfidenceFlowerPetals;
        /// <summary>
        /// Glow behind the meter cup. updateConfidence grows it briefly each time a streak ends.
        /// </summary>
        public AnimatedTexture FlowermeterStreakFX;
        /// <summary>
        /// Set to 255 whenever a streak ends by pollination.
        /// </summary>
        float fFlowermeterStreakFXAlpha;

        /// <summary>
        /// Most recently taken glow from the Game1 pool, kept between calls to updateLayout.
        /// </summary>
        public AnimatedTexture PollenBallGlow;
        /// <summary>
        /// Wing effect drawn around the pig. It follows the pig's position and rotation every
        /// update and pulses in scale at full confidence.
        /// </summary>
        public AnimatedTexture AvatarFX;

        /// <summary>
        /// Scales the delay between map rows in updateLayout. updateConfidence sets it to 1 /
        /// fScrollMultiplierBackground. At a full meter the scroll is 2.5, so a row loads every
        /// 0.55 * 0.4 = 0.22 instead of 0.55.
        /// </summary>
        float fLevelLoadTimeMultiplier;

        /// <summary>
        /// Ranges from 1 (empty meter) to 2.5 (full meter). It multiplies every world movement:
        /// flowers, pollen balls, bugs and the background.
        /// </summary>
        public float fScrollMultiplierBackground;
        /// <summary>
        /// Ranges from 1 to 1.75, half the background's extra speed. It is public and only written
        /// here.
        /// </summary>
        public float fScrollMultiplierBumblepig;

        /// <summary>
        /// Streak count captured while no streak effect is playing. It picks the target scale (1.1
        /// to 1.5) of the meter glow when a streak ends.
        /// </summary>
        int nStreakFXCount;
        /// <summary>
        /// True while the meter glow grows toward its target after a streak ends.
        /// </summary>
        bool isStreakEnding;

        /// <summary>
        /// True while AvatarFX grows after the confidence mode rose.
        /// </summary>
        bool isConfidenceModeChanging;

        /// <summary>
        /// One flag shared by every pollen glow, so all waiting glows grow and shrink in step.
        /// </summary>
        bool isPollenGlowGrowing;

        /// <summary>
        /// The six flower fields only hold the flower most recently taken from the Game1 pools in
        /// updateLayout.
        /// </summary>
        Flower BlueFlower01;
        Flower RedFlower01;
        Flower YellowFlower01;
        Flower BlueMale01;
        Flower RedMale01;
        Flower YellowMale01;

        /// <summary>
        /// Background whose scroll is driven by elapsed * 100 * fScrollMultiplierBackground.
        /// </summary>
        ScrollingBackground myBackground;

        /// <summary>
        /// Visible male flowers, each of which holds one pollen ball. Entries are dropped once the
        /// flower is no longer visible.
        /// </summary>
        List<Flower> MaleFlowerList;
        /// <summary>
        /// Female flowers that receive pollen. Entries are never removed here, so the end-sequence
        /// check inspects every female flower spawned in the level.
        /// </summary>
        List<Flower> FemaleFlowerList;

        /// <summary>
        /// Bugs currently in play. Dead bugs are removed each update, except fireflies whose pickup
        /// is still active.
        /// </summary>
        public List<Bug> BugList;
        public List<Bug> BossBugs1;

        /// <summary>
        /// FlashMeter pulses the meter tint for FlashMeterTimer. FlashMeterSteps counts down from
        /// FlashMeterStepsPerm and flips FlashMeterDelta between +1 and -1 each time it passes
        /// zero.
        /// </summary>
        bool FlashMeter;
        float FlashMeterTimer;
        Color FlashMeterColor;
        Color FlashMeterColorGreen;
        int FlashMeterDelta;
        int FlashMeterSteps;
        int FlashMeterStepsPerm;

        List<AnimatedTexture> BGElementList;
        /// <summary>
        /// Parallel to PollenList: glow i belongs to pollen ball i. updateLayout always appends one
        /// of each together, and Update indexes PollenList with the glow index.
        /// </summary>
        List<AnimatedTexture> PollenBallGlowList;

        /// <summary>
        /// Counter sprites for streaks of 2, 3, 4 and 5, in that order. DrawHUD picks one by
        /// nStreakCount, and uses isFiveStreak for the last.
        /// </summary>
        List<AnimatedTexture> StreakComboCounters;

        /// <summary>
        /// Next pollen ball in PollenList to place on a male flower. Each male flower takes exactly
        /// one ball, and updateLayout adds a ball with each male flower, so this index follows the
        /// same order. Load resets it to 0.
        /// </summary>
        int pollenIndex = 0;
        
        /// <summary>
        /// Row of the level map to spawn next. Once it reaches the map's row count, nothing more is
        /// spawned.
        /// </summary>
        int levelRowIndex;
        int levelColumnIndex;

        /// <summary>
        /// Row and column cursor for updateBossfliesLayout, which works the same way as the level
        /// map cursor.
        /// </summary>
        int bossfliesColumnIndex;
        int bossfliesRowIndex;

        /// <summary>
        /// Colour of the pollen ball last seen on the left foot (state 1) and the right foot (state
        /// 2). Female flowers use them to decide pollination. They are not cleared when a ball
        /// leaves the foot.
        /// </summary>
        int leftFootColor;
        int rightFootColor;

        /// <summary>
        /// Streak count at the previous pollination. A rise tells an extended streak from one that
        /// ended.
        /// </summary>
        int nOldStreakCount;

        /// <summary>
        /// Level number compared with EMapLevels values when deciding whether the end sequence may
        /// proceed.
        /// </summary>
        int currentLevel;

        /// <summary>
        /// Elapsed time accumulated since the last map row was spawned.
        /// </summary>
        float time;
        float bossfliesTime;
        
        /// <summary>
        /// Every pollen ball handed out this level. It only grows until the next Load.
        /// </summary>
        public List<PollenBall> PollenList;

        /// <summary>
        /// Most recently taken pool pollen ball, kept between calls to updateLayout.
        /// </summary>
        PollenBall pollenBall;

        #endregion

        #region Confidence Meter Variables
        
        /// <summary>
        /// Factor of 1.5 applied to the boost at each streak step. It also scales the score for a
        /// finished streak.
        /// </summary>
        float fStreakMultiplier;
        /// <summary>
        /// Boost of the latest pollination in the streak. It grows geometrically: base, then 1.5x,
        /// then 2.25x, and so on.
        /// </summary>
        float fCurrentBoost;
        /// <summary>
        /// Copy of the meter value taken after each updateConfidence call.
        /// </summary>
        float fOldMeterPosition;
        /// <summary>
        /// The meter gain unit, 0.3% of the fill texture width. For a 400-pixel-wide fill this is
        /// 1.2.
        /// </summary>
        float fBaseBoost;
        /// <summary>
        /// Time since the last pollination. Once it exceeds fStreakTimerLimit (2000), the streak is
        /// cashed in and reset.
        /// </summary>
        float fStreakTimer;
        float fStreakTimerLimit;
        /// <summary>
        /// Per-call drain, which rises with confidence mode: base, then 1.5x, 2x and 2.5x. For a
        /// 400-pixel fill these are 0.02, 0.03, 0.04 and 0.05 per call.
        /// </summary>
        float fBaseDrain;
        float fDrain1;
        float fDrain2;
        float fDrain3;
        /// <summary>
        /// One-off meter loss when the pig is hurt: 10%, 15%, 20% or 25% of the fill width, by
        /// mode. For a 400-pixel fill these are 40, 60, 80 and 100.
        /// </summary>
        float fDrainHurt0;
        float fDrainHurt1;
        float fDrainHurt2;
        float fDrainHurt3;

        //variable to hold out sum of boosts between streak endings
        public float fTotalBoost;
        //variable to actually track total meter position
        public float fTotalConfidenceMeter;

        /// <summary>
        /// Factor of 2 applied to the whole streak total when a streak reaches five.
        /// </summary>
        public float fFiveStreakMultiplier;

        /// <summary>
        /// Current streak length. Female flowers can change it through ref. updateConfidence resets
        /// it to 0 on timeout or on reaching 5.
        /// </summary>
        public int nStreakCount;
        /// <summary>
        /// Confidence mode from 0 to 3, one per quarter of the meter. It selects the drain, hurt
        /// drain, meter frame and the pig's drawing.
        /// </summary>
        public int nConfidenceMode;
        public int nOldConfidenceMode;

        /// <summary>
        /// Colour index 0 to 5 set by female flowers. It selects the tint of the petals and the
        /// combo counters. Any other value leaves the previous tint.
        /// </summary>
        public int nLastPollenCloudColor;
        /// <summary>
        /// Set by a female flower through ref when it is pollinated. It is consumed and cleared by
        /// updateConfidence in the same update.
        /// </summary>
        public bool justPollenated;
        /// <summary>
        /// Gates the end sequence. Update only flies the pig out once this is true.
        /// </summary>
        public bool isBossDefeated;

        /// <summary>
        /// Starts true. It is set false at a five-streak, so DrawHUD plays the giggle once when the
        /// counter's transition finishes.
        /// </summary>
        bool bPlayedFiveVoice = true;

        #endregion
        
        /// <summary>
        /// Set by a '?' map cell and cleared by updateEndSequence once the pig has left the screen.
        /// The frame in which it turns false starts the fade to the results screen.
        /// </summary>
        public bool endsequence;
        /// <summary>
        /// Keeps the "5" counter and the full petal frame showing after nStreakCount has been reset
        /// to 0. It is cleared when a new streak begins or the streak timer runs out.
        /// </summary>
        public bool isFiveStreak;
        bool finalMoments;
        /// <summary>
        /// Once set by updateEndSequence, it stops all spawning, flower, confidence and background
        /// updates. It also stops drawing everything in the world except the background and the
        /// pig.
        /// </summary>
        bool freezeBackround;

        /// <summary>
        /// Runs for 1000 while the pig glides to the screen centre. Remaining equal to Duration
        /// marks that the glide has not started yet.
        /// </summary>
        GameTimer EndSequencePigPositionTimer;
        /// <summary>
        /// Pig position captured at the start of the glide, used as the Hermite start point.
        /// </summary>
        Vector2 EndSequencePigPos;

        /// <summary>
        /// Half-cycle of 200 for the AvatarFX pulse at full confidence.
        /// </summary>
        GameTimer AvatarFXTimerFullPower;

        bool IsAvatarFXGrowing;

        /// <summary>
        /// The first Load uses the emitters the caller passes in. Later loads replace them with new
        /// ones.
        /// </summary>
        bool firstLoad = true;

        /// <summary>
        /// Keeps the combo counter on screen for 1000 after it is reset. The transition timer (500)
        /// drives its scale and fade-in.
        /// </summary>
        GameTimer ComboCounterTimer;
        GameTimer ComboCounterTransitionTimer;

        /// <summary>
        /// At night, fly cells spawn fireflies instead of flies.
        /// </summary>
        public bool isNight;

        /// <summary>
        /// Particle positions of the left and right emitters, captured once per update and handed
        /// to every female flower.
        /// </summary>
        public List<Vector2> LeftParticlePositions;
        public List<Vector2> RightParticlePositions;

        /// <summary>
        /// Number of end-sequence calls to wait before freezing the world. It counts calls, not
        /// time.
        /// </summary>
        public int nFinalDelayTimer = 100;

        /// <summary>
        /// True when no female flower is visible or still depositing. It is recomputed each update.
        /// </summary>
        public bool bFlowersReadyForEndSequence;

        #region Initialization

        /// <summary>
        /// Prepares the level for play: allocates lists and timers, configures and registers the
        /// emitters, loads HUD textures, and sets the meter tuning from the fill texture width. The
        /// emitters are ref parameters so the caller's references follow the replacements made on
        /// reloads. level and isNightTime select the level rules and bug types used later.
        /// </summary>
        public void Load(Viewport viewport, ContentManager content, GraphicsDeviceManager graphics, Bumblepig loadPig, ref Emitter emitterLeft, ref Emitter emitterRight, ref Emitter emitterLeftConstant, ref Emitter emitterRightConstant, ParticleSystem pSystem, ref tagScreenFade ScreenFade, string backgroundTexture, int level, bool isNightTime)
        {

            EndSequencePigPositionTimer = new GameTimer();
            EndSequencePigPositionTimer.Duration = 1000;

            AvatarFXTimerFullPower = new GameTimer();
            AvatarFXTimerFullPower.Duration = 200;
            IsAvatarFXGrowing = true;

            pollenIndex = 0;
            
            SidePig = new AnimatedTexture();
            SidePigWings = new AnimatedTexture();
            SidePigCounter = new AnimatedTexture();
            
            AvatarFX = new AnimatedTexture();

            ConfidenceFlower = new AnimatedTexture();
            ConfidenceFlowerFill = new AnimatedTexture();
            ConfidenceFlowerCup = new AnimatedTexture();
            ConfidenceFlowerPetals = new AnimatedTexture();
            FlowermeterStreakFX = new AnimatedTexture();
            // Four counters, matching the four images loaded below.
            StreakComboCounters = new List<AnimatedTexture>(4);

            for (int counterIndex = 0; counterIndex < 4; counterIndex++)
            {
                StreakComboCounters.Add(new AnimatedTexture());
            }

            ComboCounterTimer = new GameTimer();
            ComboCounterTimer.Duration = 1000;
            ComboCounterTransitionTimer = new GameTimer();
            ComboCounterTransitionTimer.Duration = 500;

            MaleFlowerList = new List<Flower>();
            FemaleFlowerList = new List<Flower>();
            PollenList = new List<PollenBall>();
            PollenBallGlowList = new List<AnimatedTexture>();
            BugList = new List<Bug>();
            BGElementList = new List<AnimatedTexture>();

            isPollenGlowGrowing = false;

            isNight = isNightTime;

            

            Coin = new AnimatedTexture();
            myBackground = new ScrollingBackground();

            #region Particle Systems

            // Later loads create fresh emitters (capacity 1000 and 500) and write them back
            // through ref. All four are then configured and added to pSystem below.
            if (!firstLoad)
            {
                //create new emitters actually. The fact these work like this sucks
                emitterLeft     = new Emitter(1000);
                emitterRight    = new Emitter(1000);
                emitterLeftConstant     = new Emitter(500);
                emitterRightConstant    = new Emitter(500);
            }


            // All four emitters share the sprite strip, frame and gravity modifier (angle PI/2,
            // strength 170) and start with a discharge quantity of 0. The left and right pair uses
            // speed 20 with range 20 and lifespan 1500; the constant pair uses 5, 10 and 1000.
            emitterLeft.DischargeQuantity = 0;
            emitterLeft.ParticleSpeed = 20;
            emitterLeft.ParticleSpeedRange = 20;
            emitterLeft.ParticleLifespan = 1500;
            emitterLeft.ImageStrip = "Default";
            emitterLeft.Frame = 4;
            emitterLeft.ApplyModifier(new MercuryParticleEngine.Modifiers.GravityModifier((float)(Math.PI / 2), 170));          
            pSystem.AddEmitter(emitterLeft);

            emitterRight.DischargeQuantity = 0;
            emitterRight.ParticleSpeed = 20;
            emitterRight.ParticleSpeedRange = 20;
            emitterRight.ParticleLifespan = 1500;
            emitterRight.ImageStrip = "Default";
            emitterRight.Frame = 4;
            emitterRight.ApplyModifier(new MercuryParticleEngine.Modifiers.GravityModifier((float)(Math.PI / 2), 170));
            pSystem.AddEmitter(emitterRight);

            emitterLeftConstant.DischargeQuantity = 0;
            emitterLeftConstant.ParticleSpeed = 5;
            emitterLeftConstant.ParticleSpeedRange = 10;
            emitterLeftConstant.ParticleLifespan = 1000;
            emitterLeftConstant.ImageStrip = "Default";
            emitterLeftConstant.Frame = 4;
            emitterLeftConstant.ApplyModifier(new MercuryParticleEngine.Modifiers.GravityModifier((float)(Math.PI / 2), 170));            
            pSystem.AddEmitter(emitterLeftConstant);

            emitterRightConstant.DischargeQuantity = 0;
            emitterRightConstant.ParticleSpeed = 5;
            emitterRightConstant.ParticleSpeedRange = 10;
            emitterRightConstant.ParticleLifespan = 1000;
            emitterRightConstant.ImageStrip = "Default";
            emitterRightConstant.Frame = 4;
            emitterRightConstant.ApplyModifier(new MercuryParticleEngine.Modifiers.GravityModifier((float)(Math.PI / 2), 170));            
            pSystem.AddEmitter(emitterRightConstant);

            #endregion

            #region Load

            // The pig starts at the centre of the viewport.
            loadPig.LoadPig(viewport, content, graphics, new Vector2(viewport.Width / 2, viewport.Height / 2));
            
            SidePig.Load(graphics.GraphicsDevice, content, "Images/bp_status_yellow", 1, 2, 60, 0, 1, false);
            SidePigWings.Load(graphics.GraphicsDevice, content, "Images/bp_status_wings_strip", 8, 1, 60, 0, 5, true);
            SidePigCounter.Load(graphics.GraphicsDevice, content, "Images/bp_status_moneycounter", 1, 1, 1, 0, 0, false);

            ConfidenceFlower.Load(graphics.GraphicsDevice, content, "Images/flowerpower_meter", 1, 4, 1, 0, 0, false);
            ConfidenceFlowerFill.Load(graphics.GraphicsDevice, content, "Images/flowermeter_mercury", 1, 1, 1, 0, 0, false);
            // The meter starts empty. updateConfidence later sets recWidth to the meter value
            // every update.
            ConfidenceFlowerFill.recWidth = 0;
            ConfidenceFlowerCup.Load(graphics.GraphicsDevice, content, "Images/flowermeter_flowercup2", 1, 1, 1, 0, 0, false);
            ConfidenceFlowerPetals.Load(graphics.GraphicsDevice, content, "Images/flowermeter_petals", 5, 1, 60, 0, 0, false);
            FlowermeterStreakFX.Load(graphics.GraphicsDevice, content, "Images/flowermeter_streakFX", 1, 1, 30, 0, 0, false);

            StreakComboCounters[0].Load(graphics.GraphicsDevice, content, "Images/counter2", 1, 1, 1, 0, 0, false);
            StreakComboCounters[1].Load(graphics.GraphicsDevice, content, "Images/counter3", 1, 1, 1, 0, 0, false);
            StreakComboCounters[2].Load(graphics.GraphicsDevice, content, "Images/counter4", 1, 1, 1, 0, 0, false);
            StreakComboCounters[3].Load(graphics.GraphicsDevice, content, "Images/counter5", 1, 1, 1, 0, 0, false);

            // Initial counter position. Update later moves the counters to 75 above the pig every
            // frame.
            foreach (AnimatedTexture counter in StreakComboCounters)
            {
                counter.SpritePosition = loadPig.spritePosition;
                counter.SpritePosition.X -= 30;
            }
            
            //Load the first one to have the avatar fx around the pig
            AvatarFX.Load(graphics.GraphicsDevice, content, "Images/bp_avatar_FX", 1, 1, 1, 0, 0, false);
            // Small starting scale. It grows when the confidence mode rises.
            AvatarFX.SpriteScale = 0.1f;

            // The background texture path comes from the caller, so each level can use its own
            // art.
            Texture2D background = content.Load<Texture2D>(backgroundTexture);

            #endregion

            #region Spawn Points

            // Foot emitters sit 40 px to either side of the pig body and 40 px below it.
            emitterLeft.Position = new Vector2(loadPig.BumbleBody.SpritePosition.X - 40, loadPig.BumbleBody.SpritePosition.Y + 40);
            emitterRight.Position = new Vector2(loadPig.BumbleBody.SpritePosition.X + 40, loadPig.BumbleBody.SpritePosition.Y + 40);
            
            // Fixed HUD layout in screen pixels. updateEndSequence later slides these sprites off
            // screen.
            SidePig.SpritePosition = new Vector2(275, 605);
            SidePig.firstFrame = 0;
            SidePig.lastFrame = 0;
            SidePigWings.SpritePosition = new Vector2(210, 560);
            SidePigWings.SpriteScale = 1.25f;
            SidePigCounter.SpritePosition = new Vector2(205, 595);
            ConfidenceFlower.SpritePosition = new Vector2(620, 625);
            ConfidenceFlowerFill.SpritePosition = new Vector2(660, 622);
            ConfidenceFlowerCup.SpritePosition = new Vector2(1057, 567);
            ConfidenceFlowerCup.SpriteScale = 1.1f;
            ConfidenceFlowerPetals.SpritePosition = new Vector2(1070, 605);
            FlowermeterStreakFX.SpritePosition = new Vector2(1060, 565);

            #endregion

            myBackground.Load(graphics.GraphicsDevice, background);

            currentLevel = level;
            
            levelRowIndex = 0;
            levelColumnIndex = 0;

            leftFootColor = 0;
            rightFootColor = 0;

            time = 0f;

            fStreakMultiplier = 1.5f;
            fFiveStreakMultiplier = 2f;

            // Deriving the tuning from the fill texture width keeps the meter's timing the same
            // for any art width. For a 400-pixel fill: boost 1.2, drain 0.02.
            fBaseBoost = ConfidenceFlowerFill.aTexture.Width * 0.003f;

            fStreakTimerLimit = 2000;

            fBaseDrain = ConfidenceFlowerFill.aTexture.Width * 0.00005f;
            fDrain1 = fBaseDrain * 1.5f;
            fDrain2 = fBaseDrain * 2f;
            fDrain3 = fBaseDrain * 2.5f;

            // A hurt costs 10% to 25% of a full meter.
            fDrainHurt0 = ConfidenceFlowerFill.aTexture.Width * 0.1f;
            fDrainHurt1 = ConfidenceFlowerFill.aTexture.Width * 0.15f;
            fDrainHurt2 = ConfidenceFlowerFill.aTexture.Width * 0.2f;
            fDrainHurt3 = ConfidenceFlowerFill.aTexture.Width * 0.25f;

            
            fTotalConfidenceMeter = 0f;

            fScrollMultiplierBackground = 1f;
            fLevelLoadTimeMultiplier = 1f;

            

            // A streak starts with the base boost already counted in fTotalBoost. A single
            // pollination that times out therefore still adds base + 1.5 * base.
            fCurrentBoost = fBaseBoost;
            fTotalBoost = fCurrentBoost;
            

            fStreakTimer = 0;

            nStreakCount = 0;
            nConfidenceMode = 0;
            nOldConfidenceMode = 0;
            nOldStreakCount = 0;

            nLastPollenCloudColor = 0;

            justPollenated = false;
            isFiveStreak = false;

            nStreakFXCount = 0;

            isStreakEnding = false;
            isConfidenceModeChanging = false;

            FlashMeter = false;
            FlashMeterTimer = 0;
            // Resting green tint of the meter. The flash code pulls its channels away from these
            // values and back.
            FlashMeterColorGreen = new Color(10, 191, 10, 255);
            FlashMeterColor = FlashMeterColorGreen;
            FlashMeterStepsPerm = 11;
            FlashMeterSteps = FlashMeterStepsPerm;
            FlashMeterDelta = 1;

            endsequence = false;
            isBossDefeated = false;
            finalMoments = false;
            freezeBackround = false;

            bFlowersReadyForEndSequence = false;

            // Later loads will create new emitters instead of reusing the caller's.
            if (firstLoad)
                firstLoad = false;

            // Resets the town-wide count of flowers left unpollinated for this level.
            TownBackground.nNotPollenated = 0;

            
                
        }

        #endregion

        #region Update

        /// <summary>
        /// Per-frame update. The end-sequence gate runs first, then the pig, bugs and pollen balls,
        /// then (unless frozen) map spawning, flowers, updateConfidence and the meter sprites. The
        /// combo timers and counter positions run even when frozen. The order matters: pollen balls
        /// react to bumblepig.isHurt before updateConfidence clears it, and female flowers set the
        /// streak ref values that updateConfidence reads in the same frame.
        /// </summary>
        public void Update(float elapsed, Bumblepig bumblepig, Emitter uEmitterLeft, Emitter uEmitterRight, Emitter uEmitterLeftConstant, Emitter uEmitterRightConstant, SoundBank sfxBank, List<List<char>> levelMap, List<List<char>> bossfliesMap, GraphicsDeviceManager graphics, ContentManager content, Viewport viewport, ref GameState gamestate, ref FlowerTotals totalFlowers, ref tagScreenFade ScreenFade, LevelTextures levTex, ref float musicVolume)
        {
            if (endsequence)
            {                
                // On the first end-sequence frame the boss rule is checked. During day, on level 3
                // with the boss location locked or on the boss level, isBossDefeated stays false
                // here. Otherwise it becomes true, and later frames take the else branch.
                if (!isBossDefeated)
                {
                    //If I am not at night and I am at level 2 or 3 sticking to the logic of 1 backyard pollenated before entering the boss location   
                    if (TownBackground.DayCycle != TownBackground.EDayCycle.eNight && (currentLevel == (int)EMapLevels.eLevel3 || currentLevel == (int)EMapLevels.eBOSS) && (TownBackground.m_curMapLocation.bBossLocked || currentLevel == (int)EMapLevels.eBOSS))
                    {
                        isBossDefeated = false;
                    }//If I am in the backyard where I have to pollenate all
                    else
                    {
                        isBossDefeated = true;
                    }
                }
                else
                {
                    // The flag is computed later in Update, so this reads the previous frame's
                    // value. The pig waits until every female flower is done.
                    if (bFlowersReadyForEndSequence)
                    {
                        AvatarFX.SpriteScale = 0f;

                        // Remaining equals Duration only before the timer's first update, so the
                        // start position is captured once.
                        if (EndSequencePigPositionTimer.Remaining == EndSequencePigPositionTimer.Duration)
                            EndSequencePigPos = bumblepig.spritePosition;

                        updateEndSequence(bumblepig, viewport, elapsed);
                    }
                }

                // Reached only in the frame where updateEndSequence has just cleared endsequence.
                // Rainbow progress restarts unless it is complete, and a half-second fade to the
                // results screen begins.
                if (!endsequence) 
                {
                    //unlock end sequence if coming from day
                    if (!(TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete))
                    { TownBackground.nRainbowProgress = 0; }
                    //advance to results after scene
                    ScreenFade.Begin(GameState.Results, FadeType.FadeOut, .5f,musicVolume); 
                }
            }

            #region Declaring local variables for avoiding tons of looping

            // The pig update receives the confidence mode. Emitter particle positions are read
            // once here and shared by all female flowers below.
            bumblepig.UpdateBumblepig(elapsed, nConfidenceMode,SidePig);
            LeftParticlePositions = uEmitterLeft.GetParticlePositions();
            RightParticlePositions = uEmitterRight.GetParticlePositions();
            SidePig.UpdateFrame(elapsed);
            SidePigWings.UpdateFrame(elapsed);
            AvatarFX.SpritePosition = bumblepig.spritePosition;
            AvatarFX.SpriteRotation = bumblepig.spriteRotation;
            AvatarFX.UpdateFrame(elapsed);
            #endregion 

            #region Update Bugs

            // Each bug moves, may hurt the pig and may raise the meter through the
            // fTotalConfidenceMeter ref when the pig's hit box collects its power-up.
            for (int i = 0; i < BugList.Count; i++)
            {
                BugList[i].UpdateBug(elapsed, bumblepig, FemaleFlowerList, fScrollMultiplierBackground);
                BugList[i].CheckDamage(bumblepig, sfxBank, BugList);
                BugList[i].CheckPowerUp(ref fTotalConfidenceMeter, bumblepig.BumbleBody.HitBox2);
            }

            // Walking backwards keeps removals from skipping the next bug. Dead fireflies stay
            // until their pickup is no longer active.
            for (int i = BugList.Count - 1; i >= 0; i--)
            {
                if (BugList[i].isFireFly)
                {
                    if (BugList[i].dead && !BugList[i].isPickUpActive)
                        BugList.Remove(BugList[i]);
                }
                else
                {
                    if (BugList[i].dead)
                    {
                        BugList.Remove(BugList[i]);
                    }
                }
            }

            #endregion

            #region PollenBall Handling
            // Balls move by elapsed * 100 * scroll. A ball in state 1 is recorded as the left-foot
            // colour and one in state 2 as the right-foot colour. If the pig is hurt, the ball is
            // moved to state 3 with transitionLeft set and isOnFoot cleared.
            for (int i = 0; i < PollenList.Count; i++)
            {
                PollenList[i].Update(elapsed * 100 * fScrollMultiplierBackground, elapsed, uEmitterLeft, uEmitterRight, uEmitterLeftConstant, uEmitterRightConstant, bumblepig, PollenList);

                if (PollenList[i].pollenState == 1)
                {
                    leftFootColor = PollenList[i].color;
                    if (bumblepig.isHurt)
                    {
                        PollenList[i].pollenState = 3;
                        PollenList[i].transitionLeft = true;
                        PollenList[i].isOnFoot = false;
                    }
                    
                }

                if (PollenList[i].pollenState == 2)
                {
                    rightFootColor = PollenList[i].color;
                    if (bumblepig.isHurt)
                    {
                        PollenList[i].pollenState = 3;
                        PollenList[i].transitionLeft = true;
                        PollenList[i].isOnFoot = false;
                    }
                }

                // One-shot flag: the loss sound plays once, then the flag is cleared.
                if (PollenList[i].justRanOut == true)
                {
                    sfxBank.PlayCue("PollenBallLoss");
                    PollenList[i].justRanOut = false;
                }
            }

            // The glow copies its ball's frame and position. While the ball is waiting (state 0 or
            // 3) and in play, the glow scale swings between about 0.3 and 0.7 in steps of 0.01.
            for (int i = 0; i < PollenBallGlowList.Count; i++)
            {
                PollenBallGlowList[i].FrameRight = PollenList[i].FrameRight;
                PollenBallGlowList[i].currentFrame = PollenList[i].currentFrame;
                PollenBallGlowList[i].UpdateFrame(elapsed);
                PollenBallGlowList[i].SpritePosition = PollenList[i].SpritePosition;

                if ((PollenList[i].pollenState == 0 || PollenList[i].pollenState == 3) && PollenList[i].isInPlay == true) 
                {
                    if (PollenBallGlowList[i].SpriteScale > .7)
                        isPollenGlowGrowing = false;
                    else if (PollenBallGlowList[i].SpriteScale < .3)
                        isPollenGlowGrowing = true;

                    if (isPollenGlowGrowing)
                        PollenBallGlowList[i].SpriteScale += 0.01f;
                    else
                        PollenBallGlowList[i].SpriteScale -= 0.01f;
                }
            }
            #endregion

            #region World Movement

            // Everything in this block stops once the end sequence freezes the background.
            if (!freezeBackround)
            {


                // May append flowers, pollen balls, glows and bugs from the next map row.
                updateLayout(levelMap, elapsed, graphics, content, viewport, levTex,isNight);


                // Male flowers move with the scroll. A visible male flower that still has pollen
                // and no ball takes the next ball at pollenIndex: the ball is placed on the flower
                // head, given the flower's colour, marked in play and paused, and its glow is
                // reset to scale 0.5. Marking the flower occupied keeps it from taking a second
                // ball.
                for (int i = 0; i < MaleFlowerList.Count; i++)
                {

                    MaleFlowerList[i].UpdateFlower(elapsed * 100 * fScrollMultiplierBackground, elapsed);

                    // Male Flowers act as platforms
                    if (MaleFlowerList[i].pollenGone == false && MaleFlowerList[i].occupied == false && MaleFlowerList[i].isVisible == true)
                    {
                        PollenList[pollenIndex].SpritePosition.X = MaleFlowerList[i].flower.SpritePosition.X;
                        PollenList[pollenIndex].SpritePosition.Y = MaleFlowerList[i].flower.SpritePosition.Y;
                        PollenList[pollenIndex].fRotationOfFlower = MaleFlowerList[i].flower.SpriteRotation;
                        PollenList[pollenIndex].vPositionOfFlower = MaleFlowerList[i].flower.SpritePosition;
                        PollenList[pollenIndex].color = MaleFlowerList[i].color;
                        PollenList[pollenIndex].isInPlay = true;
                        PollenList[pollenIndex].Pause();
                        PollenBallGlowList[pollenIndex].UpdateFrame(elapsed);
                        PollenBallGlowList[pollenIndex].SpritePosition = PollenList[pollenIndex].SpritePosition;
                        PollenBallGlowList[pollenIndex].SpriteScale = 0.5f;
                        pollenIndex++;
                        MaleFlowerList[i].occupied = true;
                        
                    }
                }

                // Backwards removal of male flowers that are no longer visible. PollenList is not
                // trimmed, so pollenIndex stays valid.
                for (int i = MaleFlowerList.Count - 1; i >= 0; i--)
                {
                    if (MaleFlowerList[i].isVisible == false)
                    {
                        MaleFlowerList.Remove(MaleFlowerList[i]);
                    }
                } 

                // A female flower counts while it is visible, and again if it is pollinated and
                // its deposit has not finished. Zero active flowers means the end sequence may fly
                // the pig out.
                int activeFlowers = 0;
                for (int i = 0; i < FemaleFlowerList.Count; i++)
                {

                    // Each female flower gets the foot colours, the particle positions and the
                    // pig. Through ref it may change the streak count, the justPollenated flag,
                    // the last cloud colour and the flower totals, all consumed by
                    // updateConfidence below.
                    FemaleFlowerList[i].UpdateFlower(elapsed * 100 * fScrollMultiplierBackground, elapsed, LeftParticlePositions, RightParticlePositions, sfxBank, bumblepig, rightFootColor, leftFootColor,
                                                    ref nStreakCount, ref justPollenated, nConfidenceMode, ref nLastPollenCloudColor, ref totalFlowers, BugList);
                    
                    
                    if (FemaleFlowerList[i].isVisible)
                    {
                        activeFlowers++;
                    }
                    if (FemaleFlowerList[i].pollenated && !FemaleFlowerList[i].isDepositFinished)
                    {
                        activeFlowers++;
                    }
                }
                if (activeFlowers > 0)
                {
                    bFlowersReadyForEndSequence = false;
                }
                else
                {
                    bFlowersReadyForEndSequence = true;
                }

                // Grows until a pollination resets it or it passes fStreakTimerLimit in
                // updateConfidence.
                fStreakTimer += elapsed;

                updateConfidence(bumblepig, sfxBank, elapsed);
                
                ConfidenceFlowerFill.UpdateFrame(elapsed);
                ConfidenceFlowerCup.UpdateFrame(elapsed);
                FlowermeterStreakFX.UpdateFrame(elapsed);
                // Pinning both frame bounds to the mode shows one still frame per confidence mode.
                ConfidenceFlower.firstFrame = nConfidenceMode;
                ConfidenceFlower.lastFrame = nConfidenceMode;
                ConfidenceFlower.UpdateFrame(elapsed);

                // One petal frame per streak step: a streak of 3 shows frame 2. At a streak of 0
                // the petals are not drawn, unless isFiveStreak, which switches them to frame 4.
                ConfidenceFlowerPetals.firstFrame = nStreakCount - 1;
                ConfidenceFlowerPetals.lastFrame = nStreakCount - 1;

                if (isFiveStreak && nStreakCount == 0)
                {
                    ConfidenceFlowerPetals.firstFrame = 4;
                    ConfidenceFlowerPetals.lastFrame = 4;
                }

                // A new streak ends the five-streak display.
                if (nStreakCount > 0)
                    isFiveStreak = false;


                // Colour index to tint for the petals and all combo counters: 0 blue, 1 red, 2
                // yellow, 3 purple, 4 green, 5 orange.
                switch (nLastPollenCloudColor)
                {
                    case 0:
                        ConfidenceFlowerPetals.tint = Color.Blue;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Blue; }
                        break;
                    case 1:
                        ConfidenceFlowerPetals.tint = Color.Red;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Red; }
                        break;
                    case 2:
                        ConfidenceFlowerPetals.tint = Color.Yellow;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Yellow; }
                        break;
                    case 3:
                        ConfidenceFlowerPetals.tint = Color.Purple;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Purple; }
                        break;
                    case 4:
                        ConfidenceFlowerPetals.tint = Color.Green;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Green; }
                        break;
                    case 5:
                        ConfidenceFlowerPetals.tint = Color.Orange;
                        foreach (AnimatedTexture counter in StreakComboCounters)
                        { counter.tint = Color.Orange; }
                        break;
                }
                ConfidenceFlowerPetals.UpdateFrame(elapsed);


                // The same scaled distance that moves the flowers moves the background. It is then
                // published on Game1 for other code.
                myBackground.Update(elapsed * 100 * fScrollMultiplierBackground);

                Game1.scrollMultiplier = fScrollMultiplierBackground;
            }

            ComboCounterTimer.Update(elapsed);
            ComboCounterTransitionTimer.Update(elapsed);
            

            // The counters hover 75 px above the pig.
            foreach (AnimatedTexture counter in StreakComboCounters)
            {
                counter.SpritePosition = bumblepig.spritePosition;
                counter.SpritePosition.Y -= 75;
            }

            #endregion
        }


        #endregion

        #region Draw

        /// <summary>
        /// Draws the world back to front. The order is background and pig shadow, the pig with its
        /// foot pollen balls when it is on the lower layer, then male and female stems, then flower
        /// heads, coins and bugs, the pig when on the top layer, and finally the pollen balls in
        /// play with their glows.
        /// </summary>
        public void Draw(SpriteBatch LevelOneBatch, Bumblepig drawPig)
        {
            myBackground.Draw(LevelOneBatch);
            drawPig.DrawPigShadow(LevelOneBatch);

            if (!drawPig.onTopLayer)
            {
                drawPig.DrawPig(LevelOneBatch, nConfidenceMode);
                for (int i = 0; i < PollenList.Count; i++)
                {
                    if (PollenList[i].pollenState == 1 || PollenList[i].pollenState == 2)
                    {
                        PollenList[i].DrawFrame(LevelOneBatch);
                    }
                } 
            }

            //MALE BEFORE FEMALE BECAUSE THIS IS PLATFORM TO STAND ON            
            if (!freezeBackround)
            {
                for (int i = 0; i < MaleFlowerList.Count; i++)
                {
                    // All stems are drawn before any flower head, so no stem covers a head.
                    MaleFlowerList[i].DrawStem(LevelOneBatch);
                }

                for (int i = 0; i < FemaleFlowerList.Count; i++)
                {
                    FemaleFlowerList[i].DrawStem(LevelOneBatch);
                }

                for (int i = 0; i < MaleFlowerList.Count; i++)
                {
                    MaleFlowerList[i].DrawFlower(LevelOneBatch);
                }

                for (int i = 0; i < FemaleFlowerList.Count; i++)
                {
                    FemaleFlowerList[i].DrawFlower(LevelOneBatch);
                }

                for (int i = 0; i < FemaleFlowerList.Count; i++)
                {
                    FemaleFlowerList[i].DrawCoins(LevelOneBatch);
                }

                // Bugs are drawn last to first, so earlier-spawned bugs end up on top.
                for (int i = BugList.Count - 1; i >= 0; i--)
                {
                    BugList[i].Draw(LevelOneBatch);
                }
            } 
            
            
            if (drawPig.onTopLayer)
            {
                drawPig.DrawPig(LevelOneBatch, nConfidenceMode);
            }

            if (!freezeBackround)
            {
                // A glow is drawn only for a waiting ball (state 0 or 3) that is in play, and
                // under its ball.
                for (int i = 0; i < PollenList.Count; i++)
                {
                    if ((PollenList[i].pollenState == 0 || PollenList[i].pollenState == 3) && PollenList[i].isInPlay == true)
                    {
                        PollenBallGlowList[i].DrawFrame(LevelOneBatch);
                    }
                    if (PollenList[i].isInPlay == true)
                    {
                        PollenList[i].DrawFrame(LevelOneBatch);
                    }
                } 
            }
        }

        #endregion

        #region HUD

        /// <summary>
        /// Draws the HUD. The combo counter shows while ComboCounterTimer runs, scaling and fading
        /// in as the transition timer runs down. The meter is drawn glow, fill, frame, petals, then
        /// cup, followed by the side status pig.
        /// </summary>
        public void DrawHUD(SpriteBatch LevelOneHUDBatch)
        {
            if (!ComboCounterTimer.IsDone)
            {
                // Both values grow from 0 toward 1 (alpha toward 255) as the transition timer's
                // remaining time falls toward zero.
                float scale = 1 - ComboCounterTransitionTimer.Remaining / ComboCounterTransitionTimer.Duration;
                float alpha = (1 - ComboCounterTransitionTimer.Remaining / ComboCounterTransitionTimer.Duration) * 255;

                foreach (AnimatedTexture counter in StreakComboCounters)
                {
                    counter.SpriteScale = scale;
                    counter.tint.A = (byte)alpha;
                };

                // After a five-streak, the giggle waits until the counter has fully appeared and
                // then plays once.
                if (!bPlayedFiveVoice && ComboCounterTransitionTimer.IsDone)
                {
                    Game1.sfxBank.PlayCue("Giggle1");
                    bPlayedFiveVoice = true;
                }

                // Counters 2 to 4 map to indices 0 to 2. A streak of 5 is never seen here because
                // updateConfidence resets it to 0, so the "5" sprite relies on isFiveStreak.
                switch (nStreakCount)
                {
                    case 2:
                        StreakComboCounters[0].DrawFrameIgnoreSaturationShader(LevelOneHUDBatch);
                        break;
                    case 3:
                        StreakComboCounters[1].DrawFrameIgnoreSaturationShader(LevelOneHUDBatch);
                        break;
                    case 4:
                        StreakComboCounters[2].DrawFrameIgnoreSaturationShader(LevelOneHUDBatch);
                        break;
                }

                if (isFiveStreak && nStreakCount == 0)
                {
                    StreakComboCounters[3].DrawFrameIgnoreSaturationShader(LevelOneHUDBatch); 
                }


            }

            FlowermeterStreakFX.DrawFrameIgnoreSaturationShader(LevelOneHUDBatch);
            // The fill takes the flashing tint and is drawn at recWidth, which is the meter value,
            // so its visible length shows confidence.
            ConfidenceFlowerFill.tint = FlashMeterColor;
            ConfidenceFlowerFill.DrawFrame(LevelOneHUDBatch, ConfidenceFlowerFill.recWidth, ConfidenceFlowerFill.recHeight);
            ConfidenceFlower.DrawFrame(LevelOneHUDBatch);
            // Petals show only during a streak or right after a five-streak.
            if (nStreakCount != 0 || isFiveStreak)
                ConfidenceFlowerPetals.DrawFrame(LevelOneHUDBatch);
            ConfidenceFlowerCup.DrawFrame(LevelOneHUDBatch);
            SidePig.DrawFrame(LevelOneHUDBatch);
            SidePigWings.DrawFrame(LevelOneHUDBatch);
            SidePigCounter.DrawFrame(LevelOneHUDBatch);
        }

        #endregion

        #region Map Handling

        /// <summary>
        /// Spawns one row of the level map each time enough time has built up: 0.55 times
        /// fLevelLoadTimeMultiplier, so a faster scroll brings rows sooner. Each character becomes
        /// a pooled flower, pollen ball or bug placed above the top of the screen. Letters with no
        /// case, and the blank letters, spawn nothing.
        /// </summary>
        public void updateLayout(List<List<char>> levelmap, float elapsed, GraphicsDeviceManager graphics, ContentManager content, Viewport viewport, LevelTextures  levTex, bool isNight)
        {

            time += elapsed;

            Vector2 bugSpawnPoint = Vector2.Zero;
            int spawnX;

            if (levelRowIndex < levelmap.Count)
            {
                // time is reset to 0 after a row, so any overshoot past the threshold is dropped.
                if (time > (0.55f * fLevelLoadTimeMultiplier))
                {
                    levelColumnIndex = 0;
                    for (; levelColumnIndex < levelmap[levelRowIndex].Count; levelColumnIndex++)
                    {

                        // Columns are 60 px apart starting at 60: column 0 spawns at x 60, column
                        // 9 at x 600.
                        spawnX = ((levelColumnIndex + 1) * 60);

                        char type = levelmap[levelRowIndex][levelColumnIndex];

                        // Each pool index is checked before every cell and then pre-incremented
                        // when used. The slots handed out therefore run from 1 to Count-1 and wrap
                        // back to 1.
                        if (Game1.BugListIndex >= Game1.BugList.Count - 1)
                        {
                            Game1.BugListIndex = 0;
                        }

                        if (Game1.FlowerListBlueIndex >= Game1.FlowerListBlue.Count - 1)
                        {
                            Game1.FlowerListBlueIndex = 0;
                        }

                        if (Game1.FlowerListRedIndex >= Game1.FlowerListRed.Count - 1)
                        {
                            Game1.FlowerListRedIndex = 0;
                        }

                        if (Game1.FlowerListYellowIndex >= Game1.FlowerListYellow.Count - 1)
                        {
                            Game1.FlowerListYellowIndex = 0;
                        }

                        if (Game1.PollenBallListIndex >= Game1.PollenBallList.Count - 1)
                        {
                            Game1.PollenBallListIndex = 0;
                        }

                        if (Game1.PollenBallGlowListIndex >= Game1.PollenBallGlowList.Count - 1)
                        {
                            Game1.PollenBallGlowListIndex = 0;
                        }

                        switch (type)
                        {

                            #region Color Flowers and Pollenballs (Chalk)
                            // 'c', 's' and 'z' spawn a male flower of blue, red or yellow. Each
                            // also adds one pollen ball and one glow, which keeps PollenList,
                            // PollenBallGlowList and the male-flower order in step for
                            // pollenIndex.
                            case ('c'):
                                
                                Game1.FlowerListBlueIndex++;
                                BlueMale01 = Game1.FlowerListBlue[Game1.FlowerListBlueIndex];
                                BlueMale01.stem.aTexture = levTex.texStem;
                                BlueMale01.stem.ResetTextureProperties();
                                BlueMale01.stem.SpritePosition.X = spawnX;
                                BlueMale01.ResetBlue(false);
                                BlueMale01.flower.aTexture = levTex.texblueFlowerMale;

                                MaleFlowerList.Add(BlueMale01);

                                Game1.PollenBallListIndex++;
                                pollenBall = Game1.PollenBallList[Game1.PollenBallListIndex];
                                pollenBall.ResetPollenBall();

                                PollenList.Add(pollenBall);

                                Game1.PollenBallGlowListIndex++;
                                PollenBallGlow = Game1.PollenBallGlowList[Game1.PollenBallGlowListIndex];
                                PollenBallGlow.ResetTextureProperties();

                                PollenBallGlowList.Add(PollenBallGlow);

                                break;

                            // 'b', 'r' and 'y' spawn a female flower. It gets a texture for each
                            // colour that can pollinate it: blue with blue, purple or green; red
                            // with red, purple or orange; yellow with green, yellow or orange.
                            case ('b'):

                                Game1.FlowerListBlueIndex++;
                                BlueFlower01 = Game1.FlowerListBlue[Game1.FlowerListBlueIndex];
                                BlueFlower01.stem.aTexture = levTex.texStem;
                                BlueFlower01.stem.ResetTextureProperties();
                                BlueFlower01.stem.SpritePosition.X = spawnX;
                                BlueFlower01.ResetBlue(true);
                                BlueFlower01.flower.aTexture = levTex.texblueFlowerFemale;
                                BlueFlower01.pollenatedFlowerBlue.aTexture = levTex.texblueFlowerPollenatedBlue;
                                BlueFlower01.pollenatedFlowerPurple.aTexture = levTex.texblueFlowerPollenatedPurple;
                                BlueFlower01.pollenatedFlowerGreen.aTexture = levTex.texblueFlowerPollenatedGreen;

                                FemaleFlowerList.Add(BlueFlower01);

                                break;

                            case ('s'):

                                Game1.FlowerListRedIndex++;
                                RedMale01 = Game1.FlowerListRed[Game1.FlowerListRedIndex];
                                RedMale01.stem.aTexture = levTex.texStem;
                                RedMale01.stem.ResetTextureProperties();
                                RedMale01.stem.SpritePosition.X = spawnX;
                                RedMale01.ResetRed(false);
                                RedMale01.flower.aTexture = levTex.texredFlowerMale;

                                MaleFlowerList.Add(RedMale01);

                                Game1.PollenBallListIndex++;
                                pollenBall = Game1.PollenBallList[Game1.PollenBallListIndex];
                                pollenBall.ResetPollenBall();

                                PollenList.Add(pollenBall);

                                Game1.PollenBallGlowListIndex++;
                                PollenBallGlow = Game1.PollenBallGlowList[Game1.PollenBallGlowListIndex];
                                PollenBallGlow.ResetTextureProperties();

                                PollenBallGlowList.Add(PollenBallGlow);


                                break;

                            case ('r'):

                                Game1.FlowerListRedIndex++;
                                RedFlower01 = Game1.FlowerListRed[Game1.FlowerListRedIndex];
                                RedFlower01.stem.aTexture = levTex.texStem;
                                RedFlower01.stem.ResetTextureProperties();
                                RedFlower01.stem.SpritePosition.X = spawnX;
                                RedFlower01.ResetRed(true);
                                RedFlower01.flower.aTexture = levTex.texredFlowerFemale;
                                RedFlower01.pollenatedFlowerRed.aTexture = levTex.texredFlowerPollenatedRed;
                                RedFlower01.pollenatedFlowerPurple.aTexture = levTex.texredFlowerPollenatedPurple;
                                RedFlower01.pollenatedFlowerOrange.aTexture = levTex.texredFlowerPollenatedOrange;

                                FemaleFlowerList.Add(RedFlower01);

                                break;

                            case ('z'):

                                Game1.FlowerListYellowIndex++;
                                YellowMale01 = Game1.FlowerListYellow[Game1.FlowerListYellowIndex];
                                YellowMale01.stem.aTexture = levTex.texStem;
                                YellowMale01.stem.ResetTextureProperties();
                                YellowMale01.stem.SpritePosition.X = spawnX;
                                YellowMale01.ResetYellow(false);
                                YellowMale01.flower.aTexture = levTex.texyellowFlowerMale;

                                MaleFlowerList.Add(YellowMale01);

                                Game1.PollenBallListIndex++;
                                pollenBall = Game1.PollenBallList[Game1.PollenBallListIndex];
                                pollenBall.ResetPollenBall();

                                PollenList.Add(pollenBall);

                                Game1.PollenBallGlowListIndex++;
                                PollenBallGlow = Game1.PollenBallGlowList[Game1.PollenBallGlowListIndex];
                                PollenBallGlow.ResetTextureProperties();

                                PollenBallGlowList.Add(PollenBallGlow);


                                break;

                            case ('y'):

                                Game1.FlowerListYellowIndex++;
                                YellowFlower01 = Game1.FlowerListYellow[Game1.FlowerListYellowIndex];
                                YellowFlower01.stem.aTexture = levTex.texStem;
                                YellowFlower01.stem.ResetTextureProperties();
                                YellowFlower01.stem.SpritePosition.X = spawnX;
                                YellowFlower01.ResetYellow(true);
                                YellowFlower01.flower.aTexture = levTex.texyellowFlowerFemale;
                                YellowFlower01.pollenatedFlowerGreen.aTexture = levTex.texyellowFlowerPollenatedGreen;
                                YellowFlower01.pollenatedFlowerYellow.aTexture = levTex.texyellowFlowerPollenatedYellow;
                                YellowFlower01.pollenatedFlowerOrange.aTexture = levTex.texyellowFlowerPollenatedOrange;

                                FemaleFlowerList.Add(YellowFlower01);

                                break;
                            #endregion

                            #region Blank Flowers
                            case ('k'):

                                break;

                            case ('l'):

                                break;

                            case ('m'):

                                break;

                            case ('n'):

                                break;

                            case ('o'):

                                break;

                            case ('p'):

                                break;

                            case ('q'):

                                break;

                            case ('t'):

                                break;

                            case ('u'):

                                break;

                            case ('v'):

                                break;

                            case ('w'):

                                break;

                            case ('x'):

                                break;
                            #endregion

                            #region Bugs

                            // 'f' and 'j' spawn a fly by day and a firefly at night. The speed
                            // passed in is scaled from this frame's elapsed value.
                            case ('f'):
                                if (!isNight)
                                {
                                    Game1.BugListIndex++;
                                    Bug Fly1 = Game1.BugList[Game1.BugListIndex];
                                    Fly1.ResetBug("fly", elapsed*200, levTex.texBugFly, 8, 1, 12, 0, 2, true);
                                    bugSpawnPoint.X = spawnX;
                                    // A bug starts half its texture height above the top edge, so
                                    // it enters from off screen.
                                    bugSpawnPoint.Y = -(Fly1.aTexture.Height / 2);
                                    Fly1.SpritePosition = bugSpawnPoint;

                                    BugList.Add(Fly1);

                                }
                                else
                                {
                                    Game1.BugListIndex++;
                                    Bug Fly1 = Game1.BugList[Game1.BugListIndex];
                                    Fly1.ResetBug("firefly", elapsed * 200, levTex.texBugFirefly, 4, 1, 8, 0, 0, true);
                                    bugSpawnPoint.X = spawnX;
                                    bugSpawnPoint.Y = -(Fly1.aTexture.Height / 2);
                                    Fly1.SpritePosition = bugSpawnPoint;

                                    BugList.Add(Fly1);
                                }
                                break;

                            case ('d'):
                                Game1.BugListIndex++;
                                Bug dragonfly = Game1.BugList[Game1.BugListIndex];
                                dragonfly.ResetBug("dragonfly", elapsed * 275, levTex.texBugDragonfly, 4, 1, 12, 0, 2, true);
                                bugSpawnPoint.X = spawnX;
                                bugSpawnPoint.Y = -(dragonfly.aTexture.Height / 2);
                                dragonfly.SpritePosition = bugSpawnPoint;

                                BugList.Add(dragonfly);

                                break;

                            case ('g'):
                                Game1.BugListIndex++;
                                Bug grasshopper = Game1.BugList[Game1.BugListIndex];
                                grasshopper.ResetBug("grasshopper", elapsed * 100, levTex.texBugGrasshopper, 1, 1, 1, 0, 0, false);
                                bugSpawnPoint.X = spawnX;
                                bugSpawnPoint.Y = -(grasshopper.aTexture.Height / 2);
                                grasshopper.SpritePosition = bugSpawnPoint;

                                BugList.Add(grasshopper);
                                
                                break;

                            case ('e'):
                                Game1.BugListIndex++;
                                Bug moth = Game1.BugList[Game1.BugListIndex];
                                moth.ResetBug("butterfly", elapsed * 100, levTex.texBugMoth, 1, 1, 1, 0, 0, false);
                                bugSpawnPoint.X = spawnX;
                                bugSpawnPoint.Y = -(moth.aTexture.Height / 2);
                                moth.SpritePosition = bugSpawnPoint;
                                // A moth spawned left of x 640 flies left to right. Otherwise it
                                // flies right to left.
                                if (moth.SpritePosition.X < 640)
                                    moth.isLefttoRight = true;
                                else
                                    moth.isLefttoRight = false;

                                BugList.Add(moth);

                                break;

                            case ('h'):
                                Game1.BugListIndex++;
                                Bug ladybug = Game1.BugList[Game1.BugListIndex];
                                ladybug.ResetBug("pacer", elapsed * 100, levTex.texBugLadybug, 1, 1, 1, 0, 0, false);
                                bugSpawnPoint.X = spawnX;
                                bugSpawnPoint.Y = -(ladybug.aTexture.Height / 2);
                                ladybug.SpritePosition = bugSpawnPoint;

                                BugList.Add(ladybug);
                                break;

                            case ('i'):
                                Game1.BugListIndex++;
                                Bug frog = Game1.BugList[Game1.BugListIndex];
                                frog.ResetBug("frog", elapsed * 100, levTex.texBugFrog, 1, 1, 1, 0, 0, false);
                                // A frog on the right half of the screen is mirrored, and its
                                // tongue is flipped to match.
                                if (spawnX > viewport.Width / 2)
                                {
                                    frog.spriteFX = SpriteEffects.FlipHorizontally;
                                }
                                bugSpawnPoint.X = spawnX;
                                bugSpawnPoint.Y = -(frog.aTexture.Height / 2);
                                frog.SpritePosition = bugSpawnPoint;
                                if (spawnX > viewport.Width / 2)
                                    frog.FlipTongue();

                                BugList.Add(frog);

                                break;

                            case ('j'):

                                if (!isNight)
                                {
                                    Game1.BugListIndex++;
                                    Bug Fly1 = Game1.BugList[Game1.BugListIndex];
                                    Fly1.ResetBug("fly", elapsed * 200, levTex.texBugFly, 8, 1, 12, 0, 2, true);
                                    bugSpawnPoint.X = spawnX;
                                    bugSpawnPoint.Y = -(Fly1.aTexture.Height / 2);
                                    Fly1.SpritePosition = bugSpawnPoint;
                                    BugList.Add(Fly1);

                                    break;
                                }
                                else
                                {
                                    Game1.BugListIndex++;
                                    Bug Fly1 = Game1.BugList[Game1.BugListIndex];
                                    Fly1.ResetBug("firefly", elapsed * 200, levTex.texBugFirefly, 4, 1, 8, 0, 0, true);
                                    bugSpawnPoint.X = spawnX;
                                    bugSpawnPoint.Y = -(Fly1.aTexture.Height / 2);
                                    Fly1.SpritePosition = bugSpawnPoint;
                                    BugList.Add(Fly1);

                                    break;
                                }
                            #endregion

                            #region Boss

                            // The boss marker starts the end sequence. Update then decides in the
                            // next frame whether isBossDefeated lets it proceed.
                            case ('?'):
                                isBossDefeated = false;
                                endsequence = true;
                                break;

                                #endregion
                        }
                    }

                    time = 0;
                    // Moves to the next row only after the whole row has been spawned.
                    levelRowIndex++;
                }
            }
        }
        #endregion

        #region Boss-Bug Handling

        /// <summary>
        /// Steps through a separate bug map on a fixed 0.5 delay, with columns 50 px apart. Its
        /// only case, 'f', spawns nothing, so each call only advances the row cursor.
        /// </summary>
        public void updateBossfliesLayout(List<List<char>> bossfliesMap, float elapsed, GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {

            bossfliesTime += elapsed;

            Vector2 bugSpawnPoint = Vector2.Zero;
            int spawnX;

            if (bossfliesRowIndex < bossfliesMap.Count)
            {
                if (bossfliesTime > (0.5f))
                {
                    bossfliesColumnIndex = 0;
                    for (; bossfliesColumnIndex < bossfliesMap[bossfliesRowIndex].Count; bossfliesColumnIndex++)
                    {

                        spawnX = ((bossfliesColumnIndex + 1) * 50);

                        char type = bossfliesMap[bossfliesRowIndex][bossfliesColumnIndex];

                        switch (type)
                        {
                            #region Bugs

                            case ('f'):
                                break;
                            #endregion                          
                        }
                    }

                    bossfliesTime = 0;
                    bossfliesRowIndex++;
                }
            }
        }

        #endregion

        #region Confidence Meter Upadte Method

        /// <summary>
        /// Turns this frame's pollination and timer state into meter changes. The steps run in
        /// order: avatar pulse, streak bookkeeping, streak timeout, five-streak handling, mode and
        /// drain, mode sounds, clamping, speed multipliers, the streak glow, the avatar growth,
        /// meter flashing and finally the hurt penalty. Update calls it once per unfrozen frame
        /// after the female flowers have updated.
        /// </summary>
        public void updateConfidence(Bumblepig bumblepig, SoundBank sfxBank, float elapsed)
        {

            //Update Avatar Effects
            if (nConfidenceMode == 3)
            {
                // At full confidence the avatar effect swings between 0.3 and 0.5 scale. The
                // direction flips every time the 200 timer finishes.
                AvatarFXTimerFullPower.Update(elapsed);
                if (IsAvatarFXGrowing)
                {
                    AvatarFX.SpriteScale = MathHelper.Lerp(0.5f, .3f, AvatarFXTimerFullPower.Remaining / AvatarFXTimerFullPower.Duration);
                }
                else
                {
                    AvatarFX.SpriteScale = MathHelper.Lerp(0.3f, .5f, AvatarFXTimerFullPower.Remaining / AvatarFXTimerFullPower.Duration);
                }

                if (AvatarFXTimerFullPower.IsDone)
                {
                    AvatarFXTimerFullPower.Reset();
                    IsAvatarFXGrowing = !IsAvatarFXGrowing;
                }
            }

            //updates our streak fx timer if we just pollenated
            if (justPollenated)
            {
                // Any pollination restarts the streak timer. A rise in count below five extends
                // the streak; anything else cashes in the streak.
                fStreakTimer = 0;

                if (nStreakCount > nOldStreakCount && nStreakCount < 5)
                {
                    // The boost compounds: in base units a streak of 1 totals 2.5, of 2 totals
                    // 4.75, of 3 totals 8.125 and of 4 totals 13.1875.
                    fCurrentBoost *= fStreakMultiplier;
                    fTotalBoost += fCurrentBoost;

                    // Restarting both timers shows the counter for the new streak length.
                    ComboCounterTimer.Reset();
                    ComboCounterTransitionTimer.Reset();
                }
                else
                {
                    // Cashing in: a streak longer than one counts one more compounding step. The
                    // score is 100 * old count * 1.5, so a streak ending at 2 scores 300.
                    if (nOldStreakCount > 1)
                    {
                        fCurrentBoost *= fStreakMultiplier;
                        fTotalBoost += fCurrentBoost;
                    }

                    bumblepig.score += (int)(100 * nOldStreakCount * fStreakMultiplier);

                    // Reaching five doubles the total. From a streak of 4 the total grows to 20.78
                    // base units, so the meter gains 41.56 units, about 50 pixels for a 400-pixel
                    // fill.
                    if (nStreakCount == 5)
                    {
                        fTotalConfidenceMeter += (fTotalBoost * fFiveStreakMultiplier);

                        ComboCounterTransitionTimer.Reset();
                        ComboCounterTimer.Reset();
                        bPlayedFiveVoice = false;
                    }
                    else
                        fTotalConfidenceMeter += fTotalBoost;

                    // The next streak restarts from the base boost.
                    fCurrentBoost = fBaseBoost;
                    fTotalBoost = fCurrentBoost;

                    //play a streak sound for each streak, when we end it
                    switch (nOldStreakCount)
                    {
                        case 1:
                            sfxBank.PlayCue("StreakEnd1_22kHz");
                            break;

                        case 2:
                            sfxBank.PlayCue("StreakEnd2_22kHz");
                            break;

                        case 3:
                            sfxBank.PlayCue("StreakEnd3_22kHz");
                            break;

                        case 4:
                            sfxBank.PlayCue("StreakEnd4_22kHz");
                            break;

                        case 5:
                            sfxBank.PlayCue("StreakEnd5_22kHz");
                            break;
                    }

                    // Starts the meter glow. Its target scale comes from nStreakFXCount, which
                    // still holds the count seen in the previous call.
                    isStreakEnding = true;
                    fFlowermeterStreakFXAlpha = 255;
                }

                justPollenated = false;

                // Remembers the count, so the next pollination can tell a rise from a break.
                nOldStreakCount = nStreakCount;
            }
            

            //if the times runs out, boost the meter and reset the streak
            if (fStreakTimer > fStreakTimerLimit)
            {

                // On timeout a running streak adds its total without the extra step or score, and
                // every streak counter is reset.
                if (nStreakCount > 0)
                {
                    fTotalConfidenceMeter += fTotalBoost;
                    fCurrentBoost = fBaseBoost;
                    fTotalBoost = fCurrentBoost;

                    //play a streak sound for each streak, when we end it
                    switch (nStreakCount)
                    {
                        case 1:
                            sfxBank.PlayCue("StreakEnd1_22kHz");
                            break;

                        case 2:
                            sfxBank.PlayCue("StreakEnd2_22kHz");
                            break;

                        case 3:
                            sfxBank.PlayCue("StreakEnd3_22kHz");
                            break;

                        case 4:
                            sfxBank.PlayCue("StreakEnd4_22kHz");
                            break;

                        case 5:
                            sfxBank.PlayCue("StreakEnd5_22kHz");
                            break;
                    }

                    isStreakEnding = true;
                    fStreakTimer = 0;
                    nStreakCount = 0;
                    nOldStreakCount = 0;
                }

                if (isFiveStreak)
                    isFiveStreak = false;
            }

            //if the player reaches a 5 streak, do the respective stuff
            if (nStreakCount == 5)
            {
                // A count of five was already cashed in above this frame. This resets the count
                // and keeps the "5" display through isFiveStreak.
                sfxBank.PlayCue("StreakEnd5_22kHz");
                isStreakEnding = true;
                nStreakCount = 0;
                nOldStreakCount = 0;
                isFiveStreak = true;
            }

            // The clamp runs before the drain, so at zero the stored value can dip one drain step
            // below zero until the next call.
            if (fTotalConfidenceMeter < 0)
            {
                fTotalConfidenceMeter = 0;
            }

            // The meter quarters set the mode: below 25%, 25–50%, 50–75% and from 75% up. For a
            // 400-pixel fill the bounds are 100, 200 and 300. Each block only lowers the meter and
            // later blocks need higher values, so exactly one block runs per call.
            if (fTotalConfidenceMeter < ConfidenceFlowerFill.aTexture.Width * 0.25f)
            {
                nConfidenceMode = 0;
                fTotalConfidenceMeter -= fBaseDrain;
            }

            if (fTotalConfidenceMeter >= ConfidenceFlowerFill.aTexture.Width * 0.25f && fTotalConfidenceMeter < ConfidenceFlowerFill.aTexture.Width * 0.5f)
            {                
                nConfidenceMode = 1;
                fTotalConfidenceMeter -= fDrain1;
            }

            if (fTotalConfidenceMeter >= ConfidenceFlowerFill.aTexture.Width * 0.5f && fTotalConfidenceMeter < ConfidenceFlowerFill.aTexture.Width * 0.75f)
            {                
                nConfidenceMode = 2;
                fTotalConfidenceMeter -= fDrain2;
            }

            if (fTotalConfidenceMeter >= ConfidenceFlowerFill.aTexture.Width * 0.75f)
            {                
                nConfidenceMode = 3;
                fTotalConfidenceMeter -= fDrain3;
            }

            //confidence mode sounds; play one if we've gone gone up a confidence level, another if we've gone down one
            if (nConfidenceMode > nOldConfidenceMode)
            {
                switch (nConfidenceMode)
                {
                    case 1:
                        sfxBank.PlayCue("ConfidenceMode3_22kHz");
                        sfxBank.PlayCue("Giggle1");
                        break;

                    case 2:
                        sfxBank.PlayCue("ConfidenceMode3_22kHz");
                        sfxBank.PlayCue("Giggle1");
                        break;

                    case 3:
                        sfxBank.PlayCue("ConfidenceMode3_22kHz");
                        sfxBank.PlayCue("Giggle1");
                        AvatarFXTimerFullPower.Reset();
                        break;
                }

                isConfidenceModeChanging = true;

                FlashMeter = true;
                FlashMeterTimer = 2f;
            }
            else if (nConfidenceMode < nOldConfidenceMode)
            {
                // A drop in mode stops the flash and restores the green tint at once.
                sfxBank.PlayCue("ConfidenceModeLoss_22kHz");

                FlashMeter = false;
                FlashMeterTimer = 0f;
                FlashMeterColor = FlashMeterColorGreen;
            }

            nOldConfidenceMode = nConfidenceMode;

            //make sure the meter bar can't actually go beyond the end
            if (fTotalConfidenceMeter > ConfidenceFlowerFill.aTexture.Width)
            {
                fTotalConfidenceMeter = ConfidenceFlowerFill.aTexture.Width;
            }

            ConfidenceFlowerFill.recWidth = fTotalConfidenceMeter;

            //logic in flower class accesses this; adjusts particle emmission speed, level load speed, background scroll speed
            fOldMeterPosition = fTotalConfidenceMeter;
            // The speeds follow the meter fraction. A half-full meter gives a background scroll of
            // 1.75, a pig multiplier of 1.375 and a row delay multiplier of about 0.571.
            fScrollMultiplierBackground = 1f + ((fTotalConfidenceMeter / ConfidenceFlowerFill.aTexture.Width) * 1.5f);
            fScrollMultiplierBumblepig = 1f + ((fTotalConfidenceMeter / ConfidenceFlowerFill.aTexture.Width) * 1.5f)/2;
            fLevelLoadTimeMultiplier = 1 / fScrollMultiplierBackground;


            //update streak fx (big glowing, cool flower, racing into the promised land)
            if (isStreakEnding)
            {
                float desScale = 0f;
                
                // The glow grows by 0.01 per call to 1.1, 1.2, 1.3, 1.4 or 1.5 for streaks of 1 to
                // 5, then snaps back to scale 1.
                switch (nStreakFXCount)
                {
                    case 1:
                        desScale = 1.1f;
                        if (FlowermeterStreakFX.SpriteScale < desScale)
                            FlowermeterStreakFX.SpriteScale += 0.01f;
                        else
                            isStreakEnding = false;
                        break;

                    case 2:
                        desScale = 1.2f;
                        if (FlowermeterStreakFX.SpriteScale < desScale)
                            FlowermeterStreakFX.SpriteScale += 0.01f;
                        else
                            isStreakEnding = false;
                        break;

                    case 3:
                        desScale = 1.3f;
                        if (FlowermeterStreakFX.SpriteScale < desScale)
                            FlowermeterStreakFX.SpriteScale += 0.01f;
                        else
                            isStreakEnding = false;
                        break;

                    case 4:
                        desScale = 1.4f;
                        if (FlowermeterStreakFX.SpriteScale < desScale)
                            FlowermeterStreakFX.SpriteScale += 0.01f;
                        else
                            isStreakEnding = false;
                        break;

                    case 5:
                        desScale = 1.5f;
                        if (FlowermeterStreakFX.SpriteScale < desScale)
                            FlowermeterStreakFX.SpriteScale += 0.01f;
                        else
                            isStreakEnding = false;
                        break;
                }


                if (!isStreakEnding)
                {
                    FlowermeterStreakFX.SpriteScale = 1;
                }
            }
            else
                nStreakFXCount = nStreakCount;

            //update the avatar fx (bigger pulsating fairy wings)
            if (isConfidenceModeChanging)
            {
                // After a mode rise the wing effect grows by 0.02 per call, then drops back to 0.1
                // once it reaches 1.
                if (AvatarFX.SpriteScale < 1)
                    AvatarFX.SpriteScale += 0.02f;

                if (AvatarFX.SpriteScale >= 1)
                {
                    AvatarFX.SpriteScale = 0.1f;
                    isConfidenceModeChanging = false;
                }
            }

            //keep the meter flashing while at full confidence
            if (nConfidenceMode == 3)
            {
                // Refreshing the timer every call keeps the meter flashing for as long as
                // confidence stays full.
                FlashMeter = true;
                FlashMeterTimer = 2f;
            }

            //Update the flashing of the meter
            if (FlashMeter)
            {
                // FlashMeterSteps runs 11 to 0 and then flips the direction, so the tint reverses
                // every 12 calls.
                FlashMeterTimer -= elapsed;
                FlashMeterSteps--;

                if (FlashMeterSteps < 0)
                {
                    FlashMeterSteps = FlashMeterStepsPerm;
                    FlashMeterDelta = -FlashMeterDelta;
                }

                if (FlashMeterTimer > 0)
                {
                    // Each call moves R and B by 22 and G by 5 (integer 245/11 and 64/11), signed
                    // by FlashMeterDelta. The byte cast turns a negative step into a wrapping
                    // subtraction on the byte channel.
                    FlashMeterColor.R += (byte)((245 / FlashMeterStepsPerm) * FlashMeterDelta);
                    FlashMeterColor.G += (byte)((64 / FlashMeterStepsPerm) * FlashMeterDelta);
                    FlashMeterColor.B += (byte)((245 / FlashMeterStepsPerm) * FlashMeterDelta);

                    // A channel that falls under its resting value is pinned to that value while
                    // the tint is fading back. If it passes that value while the tint is
                    // brightening, it is set to 255.
                    if (FlashMeterColor.R < 10)
                    {
                        if (FlashMeterDelta == -1)
                        {
                            FlashMeterColor.R = 10;
                        }
                        else
                        {
                            FlashMeterColor.R = 255;
                        }

                    }
                    if (FlashMeterColor.G < 191)
                    {
                        if (FlashMeterDelta == -1)
                        {
                            FlashMeterColor.G = 191;
                        }
                        else
                        {
                            FlashMeterColor.G = 255;
                        }

                    }
                    if (FlashMeterColor.B < 10)
                    {
                        if (FlashMeterDelta == -1)
                        {
                            FlashMeterColor.B = 10;
                        }
                        else
                        {
                            FlashMeterColor.B = 255;
                        }

                    }
                }
                else
                {
                    // When the flash time runs out, the meter returns to its resting green.
                    FlashMeter = false;
                    FlashMeterTimer = 0f;
                    FlashMeterColor = FlashMeterColorGreen;
                }
            }

            //hurting the pig drains the confidence meter
            if (bumblepig.isHurt)
            {
                // The penalty grows with the mode set this call. Clearing isHurt afterwards means
                // each hurt costs the meter only once, after the pollen balls have already reacted
                // to it in Update.
                if (nConfidenceMode == 0)
                {
                    fTotalConfidenceMeter -= fDrainHurt0;
                }
                else if (nConfidenceMode == 1)
                {
                    fTotalConfidenceMeter -= fDrainHurt1;
                }
                else if (nConfidenceMode == 2)
                {
                    fTotalConfidenceMeter -= fDrainHurt2;
                }
                else if (nConfidenceMode == 3)
                {
                    fTotalConfidenceMeter -= fDrainHurt3;
                }

                bumblepig.isHurt = false;
            }
        }                

        #endregion

        #region Endsequence Update
        /// <summary>
        /// Flies the pig out of the level. For 100 calls the world keeps moving while the pig
        /// glides to the screen centre and the HUD slides away. After that the background freezes,
        /// the pig's animation stops on frame 4 and the pig rises until it is past the top edge,
        /// which clears endsequence.
        /// </summary>
        public void updateEndSequence(Bumblepig pig, Viewport viewport, float elapsed)
        {
            finalMoments = true;

            if (finalMoments)
            {
                // Counts down calls only while the world is still moving. Reaching zero freezes
                // the background, and every later call takes the else branch.
                if (nFinalDelayTimer > 0 && !freezeBackround)
                    nFinalDelayTimer--;
                else
                {
                    nFinalDelayTimer = 100;
                    freezeBackround = true;

                    if (pig.BumbleBody.FrameRight == 1)
                    {
                    }

                    // Once the body animation reaches frame 4 it is paused, so the pig rises on
                    // that frame.
                    if (pig.BumbleBody.FrameRight == 4)
                    {
                        pig.BumbleBody.Pause();
                    }

                    // The pig rises 8 px per call until it is more than diveShadow + 50 above the
                    // top edge.
                    if (pig.BumbleBody.IsPaused && pig.spritePosition.Y >= -pig.diveShadow - 50)
                    {
                        pig.spritePosition.Y -= 8;
                    }

                    // Clearing endsequence lets Update start the fade to results in the same
                    // frame.
                    if (pig.spritePosition.Y < -pig.diveShadow - 50)
                    {
                        endsequence = false;
                        bFlowersReadyForEndSequence = false;
                    }
                }
            }

            if (!freezeBackround)
            {
                pig.spriteRotation = 0;
                EndSequencePigPositionTimer.Update(elapsed);

                // The pig follows a Hermite curve from its captured position to the screen centre.
                // Both tangents are (100, 100), and the amount runs from 0 to 1 as the 1000 timer
                // runs down.
                pig.spritePosition = Vector2.Hermite(EndSequencePigPos, new Vector2(100, 100), new Vector2(viewport.Width / 2, viewport.Height / 2), new Vector2(100, 100), (1 - (EndSequencePigPositionTimer.Remaining / EndSequencePigPositionTimer.Duration)));

                // Each call moves the status pig 4 px left and the meter 6 px down, until the
                // status pig is a full texture width off the left edge.
                if (SidePig.SpritePosition.X >= -SidePig.aTexture.Width)
                {
                    SidePig.SpritePosition.X -= 4;
                    SidePigWings.SpritePosition.X -= 4;
                    SidePigCounter.SpritePosition.X -= 4;
                    ConfidenceFlower.SpritePosition.Y += 6;
                    ConfidenceFlowerFill.SpritePosition.Y += 6;
                    ConfidenceFlowerCup.SpritePosition.Y += 6;
                    ConfidenceFlowerPetals.SpritePosition.Y += 6;
                    FlowermeterStreakFX.SpritePosition.Y += 6;
                }
            }
        }
        #endregion
    }
}
