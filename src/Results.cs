/*
 * Builds and runs the end-of-level results screen. Load lays out a garden of small flower sprites,
 * one per flower in the given totals, along with score boards, ribbons and buttons, and it resets
 * counters and timers. Update then reveals the flowers one at a time with rising pop sounds and
 * pops the boards in with Hermite scale curves. After that it counts the flower and coin values up
 * on each call and finally enables the continue button. DrawGarden and DrawScore render that state
 * each frame, and DrawScore also sets the ribbon glow position that Update reads back to pick
 * sounds. Load must run before Update or either draw method.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BumbleGame
{
    /// <summary>
    /// Load resets the counters, flags and timers for each new results screen, except the pulse
    /// state in fNewCoinsScale and isNewCoinsScalingUp, which carries over between loads.
    /// </summary>
    class Results
    {
        /// <summary>
        /// Continue button textures for day and night, both loaded from the same image and placed
        /// at the score board's position.
        /// </summary>
        AnimatedTexture NextButton;
        AnimatedTexture NextButtonNight;

        AnimatedTexture NewHighScore;
        AnimatedTexture TryAgainButton;
        /// <summary>
        /// Ribbon icons beside the money board; their positions anchor both the threshold labels,
        /// drawn 10 to the right and 25 above, and the glow positions held in the ExpVec fields.
        /// </summary>
        AnimatedTexture RibbonCoinsWhite;
        AnimatedTexture RibbonCoinsRed;
        AnimatedTexture RibbonCoinsBlue;
        /// <summary>
        /// Glow drawn at the ribbon the displayed coins have reached; DrawScore moves it, and
        /// Update compares its position with the ExpVec fields to choose sounds.
        /// </summary>
        AnimatedTexture CoinsExplosion;
        AnimatedTexture CoinsExplosionNight;

        /// <summary>
        /// One garden backdrop per map location, chosen in DrawGarden from
        /// TownBackground.CurrentMapLocation.
        /// </summary>
        AnimatedTexture Background1Tex;
        AnimatedTexture Background2Tex;
        AnimatedTexture Background3Tex;
        AnimatedTexture Background4Tex;
        AnimatedTexture Background5Tex;

        Texture2D Background1;
        Texture2D Background2;
        Texture2D Background3;
        Texture2D Background4;
        Texture2D Background5;

        /// <summary>
        /// Set from Load's isMostCoins; when true, DrawScore pulses the new-record badge once the
        /// count-up has finished.
        /// </summary>
        public bool isNewMostCoins = false;
        /// <summary>
        /// Pulse state for the new-record badge, stepped by 0.02 per DrawScore call between about
        /// 0.7 and 1.0.
        /// </summary>
        public bool isNewCoinsScalingUp = false;
        public float fNewCoinsScale = 1.0f;      

        /// <summary>
        /// Sprites for each flower, one array per colour, sized by the FlowerTotals passed to Load.
        /// </summary>
        AnimatedTexture[] yellowFlowers;
        AnimatedTexture[] redFlowers;
        AnimatedTexture[] blueFlowers;
        AnimatedTexture[] orangeFlowers;
        AnimatedTexture[] greenFlowers;
        AnimatedTexture[] purpleFlowers;

        /// <summary>
        /// All flower sprites interleaved by colour; DrawGarden draws the first visibleFlowers
        /// entries, so this order is also the reveal order.
        /// </summary>
        List<AnimatedTexture> miniFlowers;

        /// <summary>
        /// Number of garden flowers shown; Update raises it by one per step until it equals the sum
        /// of the flower totals.
        /// </summary>
        public int visibleFlowers;

        /// <summary>
        /// nLevelCoins is the level's final coin value and nDisplayCoins is the value counted up
        /// toward it on screen; both are shown as dollars after dividing by 100.
        /// </summary>
        public int nLevelCoins;
        public int nDisplayCoins;

        /// <summary>
        /// Accumulated elapsed value; during the reveal it restarts after each flower, and
        /// afterwards it keeps growing and gates the board animation at 0.5.
        /// </summary>
        float time;

        /// <summary>
        /// Ribbon thresholds in the same units as the coin counts, copied from the level in Load;
        /// they place the glow and are printed as dollar labels.
        /// </summary>
        float fRedRibbonScore;
        float fWhiteRibbonScore;
        float fBlueRibbonScore;
        /// <summary>
        /// Boards and prompts start at scale 0 and are scaled up by Update; the night copies mirror
        /// the day ones' position and scale.
        /// </summary>
        public AnimatedTexture ScoreBoard;
        public AnimatedTexture TryAgainPrompt;
        public AnimatedTexture GoodJobPrompt;
        public AnimatedTexture ScoreBoardMoney;
//night variates
        public AnimatedTexture ScoreBoardNight;
        public AnimatedTexture TryAgainPromptNight;
        public AnimatedTexture GoodJobPromptNight;
        public AnimatedTexture ScoreBoardMoneyNight;

        /// <summary>
        /// Flower counts shown so far, each raised by one per Update toward its total once the
        /// money board has scaled in.
        /// </summary>
        public int yellow;
        public int red;
        public int blue;
        public int orange;
        public int green;
        public int purple;

        /// <summary>
        /// Set when the coin count-up finishes; it stops the count-up block and makes the continue
        /// button visible.
        /// </summary>
        public bool readyForButtons;
        public bool onNextButton;

        /// <summary>
        /// Flower pop sound state: nFlowerPopSteps counts down between pops, nFlowerPopStepsPerm is
        /// its restart value, and nFlowerPopPitch is the pitch sent to the audio engine, capped at
        /// 100.
        /// </summary>
        int nFlowerPopPitch;
        int nFlowerPopSteps;
        int nFlowerPopStepsPerm;

        /// <summary>
        /// levelCoinsVec is where the large coin total is drawn; lastCoinExpVec holds the glow
        /// position from the previous count-up step, so a ribbon sound plays only when the glow
        /// moves.
        /// </summary>
        Vector2 levelCoinsVec;
        Vector2 lastCoinExpVec;
        /// <summary>
        /// Glow positions, each 39 right of and 8 above its ribbon icon; Update compares them by
        /// exact equality, so they must remain the same values that DrawScore assigns.
        /// </summary>
        Vector2 ExpVecRedMoneyRibbon;
        Vector2 ExpVecWhiteMoneyRibbon;
        Vector2 ExpVecBlueMoneyRibbon;

        /// <summary>
        /// Timers for the three pop-in animations and for the short delay before the money board
        /// starts.
        /// </summary>
        GameTimer ScaleUpTimerMain;
        GameTimer ScaleUpTimerBox2;
        GameTimer ScaleUpTimerBox3;
        GameTimer ScaleWaitTimer;


        /// <summary>
        /// ReadyForBox2 starts the money board once the wait timer ends; ReadyForBox3 starts the
        /// prompt once the count-up ends and a prompt applies.
        /// </summary>
        bool ReadyForBox2;
        bool ReadyForBox3;

        /// <summary>
        /// bTryAgainActive is set only by CheckForPrompts; bNewLevelUnlocked comes from Load and
        /// may be cleared there when this is the last map.
        /// </summary>
        bool bTryAgainActive;
        bool bNewLevelUnlocked;
        bool bCurrentLevelComplete;
        bool bIsLastMap;

        /// <summary>
        /// Position of the pulsing new-record badge.
        /// </summary>
        Vector2 newMostCoinsVec;

        /// <summary>
        /// Creates the timers with their durations and zeroed counters, so the object is usable
        /// before the first Load; Load resets the same values again.
        /// </summary>
        public Results()
        {
            onNextButton = true;
            readyForButtons = false;

            yellow = 0;
            red = 0;
            blue = 0;
            orange = 0;
            green = 0;
            purple = 0;

            miniFlowers = new List<AnimatedTexture>();
            visibleFlowers = 0;
            time = 0;
            nLevelCoins = 0;
            nDisplayCoins = 0;

            // The three pop-in timers share one length, so each board takes equally long; the
            // shorter wait timer holds the money board back behind the main board.
            ScaleUpTimerMain = new GameTimer();
            ScaleUpTimerMain.Duration = 750;
            ScaleUpTimerMain.Reset();

            ScaleUpTimerBox2 = new GameTimer();
            ScaleUpTimerBox2.Duration = 750;
            ScaleUpTimerBox2.Reset();

            ScaleUpTimerBox3 = new GameTimer();
            ScaleUpTimerBox3.Duration = 750;
            ScaleUpTimerBox3.Reset();

            ScaleWaitTimer = new GameTimer();
            ScaleWaitTimer.Duration = 200;
            ScaleWaitTimer.Reset();
        }

        /// <summary>
        /// Prepares one results screen. It copies the level's thresholds and completion state, sets
        /// achievement flags, builds the flower sprites and the reveal list, loads every texture,
        /// and sets positions with all boards at scale 0. Coins is the level value in the same
        /// units as the ribbon thresholds.
        /// </summary>
        public void Load(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport, FlowerTotals flowerTotals, int Coins, 
            MapLevel currentLevel, bool isMostCoins, bool isLastMap, bool isNewLevelUnlock)
        {
            onNextButton = true;
            readyForButtons = false;

            isNewMostCoins = isMostCoins;

            nLevelCoins = Coins;
            // Timers and box flags are reset so that a reused instance replays the pop-in sequence
            // from the start.
            ScaleUpTimerMain.Reset();
            ScaleUpTimerBox2.Reset();
            ScaleUpTimerBox3.Reset();
            ScaleWaitTimer.Reset();

            ReadyForBox2 = false;
            ReadyForBox3 = false;

            //Check for achievement
            if (TownBackground.nNotPollenated == 0 && Coins == 0)
            {
                // Sets a shared TownBackground flag when TownBackground.nNotPollenated is zero and
                // Coins is zero; nothing here clears it.
                TownBackground.bProBono = true;
            }

            // An exact total of 666 sets another shared TownBackground flag.
            if(Coins == 666)
            {
                TownBackground.b666 = true;
            }

            // The display count starts from zero so Update can animate it up to nLevelCoins.
            nDisplayCoins = 0;

            fWhiteRibbonScore = currentLevel.fWhiteRibbonScore;
            fRedRibbonScore = currentLevel.fRedRibbonScore;
            fBlueRibbonScore = currentLevel.fBlueRibbonScore;
            bCurrentLevelComplete = currentLevel.bLevelCompleted;

            bNewLevelUnlocked = isNewLevelUnlock;

            bTryAgainActive = false;

            bIsLastMap = isLastMap;

            yellow = 0;
            red = 0;
            blue = 0;
            orange = 0;
            green = 0;
            purple = 0;

            visibleFlowers = 0;
            miniFlowers.Clear();

            // Two generators seeded from the flower totals give the layout: one supplies every X
            // and the other every Y, so the same totals produce the same positions. For example, 3
            // purple and 0 orange flowers seed them with 103 and 0. Next's upper bound is
            // exclusive, so X falls in 100..1179 and Y in 100..619.
            Random purpRand = new Random(flowerTotals.purple + 100);
            Random orangeRand = new Random(flowerTotals.orange + 0);

            // Each array length is that colour's total; a zero total gives an empty array and the
            // loop is skipped.
            yellowFlowers = new AnimatedTexture[flowerTotals.yellow];
            for (int i = 0; i < yellowFlowers.Length; i++)
            {
                yellowFlowers[i] = new AnimatedTexture();
                yellowFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_yellow", 1, 1, 1, 0, 0, false);
                yellowFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                // Rotation comes from Game1.randomFloat rather than the seeded generators,
                // spanning -3.14 to 3.14, so it can differ between loads with the same totals.
                yellowFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }


            redFlowers = new AnimatedTexture[flowerTotals.red];
            for (int i = 0; i < redFlowers.Length; i++)
            {
                redFlowers[i] = new AnimatedTexture();
                redFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_red", 1, 1, 1, 0, 0, false);
                redFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                redFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }

            blueFlowers = new AnimatedTexture[flowerTotals.blue];
            for (int i = 0; i < blueFlowers.Length; i++)
            {
                blueFlowers[i] = new AnimatedTexture();
                blueFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_blue", 1, 1, 1, 0, 0, false);
                blueFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                blueFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }

            orangeFlowers = new AnimatedTexture[flowerTotals.orange];
            for (int i = 0; i < orangeFlowers.Length; i++)
            {
                orangeFlowers[i] = new AnimatedTexture();
                orangeFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_orange", 1, 1, 1, 0, 0, false);
                orangeFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                orangeFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }


            greenFlowers = new AnimatedTexture[flowerTotals.green];
            for (int i = 0; i < greenFlowers.Length; i++)
            {
                greenFlowers[i] = new AnimatedTexture();
                greenFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_green", 1, 1, 1, 0, 0, false);
                greenFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                greenFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }

            purpleFlowers = new AnimatedTexture[flowerTotals.purple];
            for (int i = 0; i < purpleFlowers.Length; i++)
            {
                purpleFlowers[i] = new AnimatedTexture();
                purpleFlowers[i].Load(graphics.GraphicsDevice, content, "Images/results_purple", 1, 1, 1, 0, 0, false);
                purpleFlowers[i].SpritePosition = new Vector2((float)purpRand.Next(100, 1180), (float)orangeRand.Next(100, 620));
                purpleFlowers[i].SpriteRotation = Game1.randomFloat(-3.14f, 3.14f);
            }

            // Interleaves the colours: pass i adds the i-th flower of every colour that has one,
            // in yellow, red, blue, orange, green, purple order. With 2 yellow and 1 red, the list
            // is yellow0, red0, yellow1. The loop ends once i exceeds every array length, and in
            // any case after 2000 passes.
            for (int i = 0; i < 2000; i++)
            {
                if (i <= yellowFlowers.Length - 1)
                {
                    miniFlowers.Add(yellowFlowers[i]);
                }
                if (i <= redFlowers.Length - 1)
                {
                    miniFlowers.Add(redFlowers[i]);
                }
                if (i <= blueFlowers.Length - 1)
                {
                    miniFlowers.Add(blueFlowers[i]);
                }
                if (i <= orangeFlowers.Length - 1)
                {
                    miniFlowers.Add(orangeFlowers[i]);
                }
                if (i <= greenFlowers.Length - 1)
                {
                    miniFlowers.Add(greenFlowers[i]);
                }
                if (i <= purpleFlowers.Length - 1)
                {
                    miniFlowers.Add(purpleFlowers[i]);
                }

                if (i > yellowFlowers.Length && i > redFlowers.Length && i > blueFlowers.Length && i > orangeFlowers.Length && i > greenFlowers.Length && i > purpleFlowers.Length)
                {
                    break;
                }
            }

            // Fresh sprites are created on each Load and then loaded from content.
            ScoreBoard = new AnimatedTexture();
            TryAgainPrompt = new AnimatedTexture();
            GoodJobPrompt = new AnimatedTexture();
            ScoreBoardMoney = new AnimatedTexture();

            ScoreBoardNight = new AnimatedTexture();
            TryAgainPromptNight = new AnimatedTexture();
            GoodJobPromptNight = new AnimatedTexture();
            ScoreBoardMoneyNight = new AnimatedTexture();

            NextButton = new AnimatedTexture();
            NextButtonNight = new AnimatedTexture();
            TryAgainButton = new AnimatedTexture();

            RibbonCoinsWhite = new AnimatedTexture();
            RibbonCoinsRed = new AnimatedTexture();
            RibbonCoinsBlue = new AnimatedTexture();

            CoinsExplosion = new AnimatedTexture();
            CoinsExplosionNight = new AnimatedTexture();
            

            NewHighScore = new AnimatedTexture();

            Background1Tex = new AnimatedTexture();
            Background2Tex = new AnimatedTexture();
            Background3Tex = new AnimatedTexture();
            Background4Tex = new AnimatedTexture();
            Background5Tex = new AnimatedTexture();

            // Backgrounds are centred at (640, 360) and drawn at double scale.
            Background1Tex.Load(graphics.GraphicsDevice, content, "Images/BGElements/background01", 1, 1, 1, 0, 0, false);
            Background2Tex.Load(graphics.GraphicsDevice, content, "Images/BGElements/background02", 1, 1, 1, 0, 0, false);
            Background3Tex.Load(graphics.GraphicsDevice, content, "Images/BGElements/background03", 1, 1, 1, 0, 0, false);
            Background4Tex.Load(graphics.GraphicsDevice, content, "Images/BGElements/background04", 1, 1, 1, 0, 0, false);
            Background5Tex.Load(graphics.GraphicsDevice, content, "Images/BGElements/background05", 1, 1, 1, 0, 0, false);

            Background1Tex.SpritePosition = new Vector2(640, 360);
            Background2Tex.SpritePosition = new Vector2(640, 360);
            Background3Tex.SpritePosition = new Vector2(640, 360);
            Background4Tex.SpritePosition = new Vector2(640, 360);
            Background5Tex.SpritePosition = new Vector2(640, 360);

            Background1Tex.SpriteScale = 2.0f;
            Background2Tex.SpriteScale = 2.0f;
            Background3Tex.SpriteScale = 2.0f;
            Background4Tex.SpriteScale = 2.0f;
            Background5Tex.SpriteScale = 2.0f;

            

            NewHighScore.Load(graphics.GraphicsDevice, content, "Images/NewRecord", 1, 1, 1, 0, 0, false);

            ScoreBoard.Load(graphics.GraphicsDevice, content, "Images/results_main", 1, 1, 1, 0, 0, false);
            TryAgainPrompt.Load(graphics.GraphicsDevice, content, "Images/results_failed", 1, 1, 1, 0, 0, false);
            GoodJobPrompt.Load(graphics.GraphicsDevice, content, "Images/results_unlocked", 1, 1, 1, 0, 0, false);
            ScoreBoardMoney.Load(graphics.GraphicsDevice, content, "Images/results_moneyawards", 1, 1, 1, 0, 0, false);

            ScoreBoardNight.Load(graphics.GraphicsDevice, content, "Images/results_mainnight", 1, 1, 1, 0, 0, false);
            TryAgainPromptNight.Load(graphics.GraphicsDevice, content, "Images/results_failednight", 1, 1, 1, 0, 0, false);
            GoodJobPromptNight.Load(graphics.GraphicsDevice, content, "Images/results_unlockednight", 1, 1, 1, 0, 0, false);
            ScoreBoardMoneyNight.Load(graphics.GraphicsDevice, content, "Images/results_moneyawardsnight", 1, 1, 1, 0, 0, false);




            // The continue and try-again buttons all use one image.
            NextButton.Load(graphics.GraphicsDevice, content, "Images/results_continue", 1, 1, 1, 0, 0, false);
            NextButtonNight.Load(graphics.GraphicsDevice, content, "Images/results_continue", 1, 1, 1, 0, 0, false);
            TryAgainButton.Load(graphics.GraphicsDevice, content, "Images/results_continue", 1, 1, 1, 0, 0, false);

            RibbonCoinsWhite.Load(graphics.GraphicsDevice, content, "Images/menu/icon_whiteribbon", 1, 1, 1, 0, 0, false);
            RibbonCoinsRed.Load(graphics.GraphicsDevice, content, "Images/menu/icon_redribbon", 1, 1, 1, 0, 0, false);
            RibbonCoinsBlue.Load(graphics.GraphicsDevice, content, "Images/menu/icon_blueribbon", 1, 1, 1, 0, 0, false);

            CoinsExplosion.Load(graphics.GraphicsDevice, content, "Images/results_glow", 1, 1, 1, 0, 0, false);
            CoinsExplosionNight.Load(graphics.GraphicsDevice, content, "Images/results_glownight", 1, 1, 1, 0, 0, false);

            // The glow starts at the origin, which matches no ribbon position, and lastCoinExpVec
            // copies it so no ribbon sound plays until DrawScore moves the glow.
            CoinsExplosion.SpritePosition = new Vector2(0, 0);
            lastCoinExpVec = CoinsExplosion.SpritePosition;

            newMostCoinsVec = new Vector2(658 + 26, 260);

            NewHighScore.SpritePosition = Vector2.Zero;
            ScoreBoard.SpritePosition = new Vector2(529, 266);
            TryAgainPrompt.SpritePosition = new Vector2(620, 490);
            GoodJobPrompt.SpritePosition = new Vector2(620, 474);
            ScoreBoardMoney.SpritePosition = new Vector2(927, 274);

            NextButton.SpritePosition = new Vector2(529, 266);
            NextButtonNight.SpritePosition = new Vector2(529, 266);

            TryAgainButton.SpritePosition = new Vector2(529, 266);

            // Ribbons are stacked 58 apart: blue at the top, then red, then white at the bottom.
            RibbonCoinsWhite.SpritePosition = new Vector2(867, 358);
            RibbonCoinsRed.SpritePosition = new Vector2(867, 300);
            RibbonCoinsBlue.SpritePosition = new Vector2(867, 242);
            levelCoinsVec = new Vector2(603f, 268f);

            // Each glow is its ribbon's position offset by (+39, -8); white, for example, lands at
            // (906, 350).
            ExpVecWhiteMoneyRibbon = new Vector2(867 + 39, 358 - 8);
            ExpVecRedMoneyRibbon = new Vector2(867 + 39, 300 - 8);
            ExpVecBlueMoneyRibbon = new Vector2(867 + 39, 242 - 8);


            // With 5 as the restart value, a pop plays on every sixth revealed flower, since the
            // countdown goes 5, 4, 3, 2, 1, 0 and pops when it drops below zero.
            nFlowerPopPitch = 0;
            nFlowerPopStepsPerm = 5;
            nFlowerPopSteps = nFlowerPopStepsPerm;

            // Boards start invisible at scale 0 and are grown by Update.
            ScoreBoard.SpriteScale = 0.0f;
            TryAgainPrompt.SpriteScale = 0.0f;
            GoodJobPrompt.SpriteScale = 0.0f;
            ScoreBoardMoney.SpriteScale = 0.0f;

            // Night copies take the day sprites' position and scale, so these copies must come
            // after the day assignments above.
            ScoreBoardNight.SpritePosition = ScoreBoard.SpritePosition;
            TryAgainPromptNight.SpritePosition = TryAgainPrompt.SpritePosition;
            GoodJobPromptNight.SpritePosition = GoodJobPrompt.SpritePosition;
            ScoreBoardMoneyNight.SpritePosition = ScoreBoardMoney.SpritePosition;

            ScoreBoardNight.SpriteScale = ScoreBoard.SpriteScale;
            TryAgainPromptNight.SpriteScale = TryAgainPrompt.SpriteScale;
            GoodJobPromptNight.SpriteScale = GoodJobPrompt.SpriteScale;
            ScoreBoardMoneyNight.SpriteScale = ScoreBoardMoney.SpriteScale;
        }

        /// <summary>
        /// Advances the results animation by elapsed. While flowers remain hidden it reveals them;
        /// once all are shown and 0.5 has accumulated, it pops in the boards and then counts
        /// flowers and coins up on each call. The totals passed in must match those given to Load,
        /// since visibleFlowers is compared with their sum and DrawGarden indexes miniFlowers up to
        /// visibleFlowers.
        /// </summary>
        public void Update(ref FlowerTotals flowerTotals, float elapsed)
        {
            // Flower sprites advance their frames whether or not they are visible yet.
            foreach (AnimatedTexture flw in miniFlowers)
            {
                flw.UpdateFrame(elapsed);
            }

            time += elapsed;
            // count is the total number of flowers; the reveal branch runs until visibleFlowers
            // reaches it.
            int count = flowerTotals.yellow + flowerTotals.red + flowerTotals.blue + flowerTotals.orange + flowerTotals.green + flowerTotals.purple;
            if (visibleFlowers == count)
            {
                
                // time is no longer reset in this branch, so after the 0.5 delay this block runs
                // on every call.
                if (time > .5)
                {
                    ScaleUpTimerMain.Update(elapsed);
                    ScaleWaitTimer.Update(elapsed);

					// When the wait timer finishes, the money board is released; ReadyForBox2 then
					// stays true for the rest of the screen.
					if (ScaleWaitTimer.IsDone)
					{
						if (!ReadyForBox2)
						{
							ReadyForBox2 = true;
							ScaleWaitTimer.Reset();
						}
					}

					// A Hermite curve from 0 to 1 with tangents 1 and -1 gives a pop effect. The
					// amount is 1 - Remaining/Duration: amount 0 gives scale 0, amount 1 gives
					// scale 1, and amount 0.8 gives about 1.056, an overshoot before the curve
					// settles.
					ScoreBoard.SpriteScale = MathHelper.Hermite( 0, 1, 1, -1, 1 - ScaleUpTimerMain.Remaining / ScaleUpTimerMain.Duration );
                    ScoreBoardNight.SpriteScale = ScoreBoard.SpriteScale;



                    // The money board uses the same curve on its own timer once the wait has
                    // passed.
                    if (ReadyForBox2)
                    {
                        ScaleUpTimerBox2.Update(elapsed);
                        ScoreBoardMoney.SpriteScale = MathHelper.Hermite(0, 1, 1, -1, 1 - ScaleUpTimerBox2.Remaining / ScaleUpTimerBox2.Duration);
                        ScoreBoardMoneyNight.SpriteScale = ScoreBoardMoney.SpriteScale;
                    }
                    // Only the prompt whose flag is set scales up; after CheckForPrompts, at most
                    // one of the two flags is true.
                    if (ReadyForBox3)
                    {
                        ScaleUpTimerBox3.Update(elapsed);

                        if (bTryAgainActive)
                        {
                            TryAgainPrompt.SpriteScale = MathHelper.Hermite(0, 1, 1, -1, 1 - ScaleUpTimerBox3.Remaining / ScaleUpTimerBox3.Duration);
                            TryAgainPromptNight.SpriteScale = TryAgainPrompt.SpriteScale;
                        }
                        else if (bNewLevelUnlocked)
                        {
                            GoodJobPrompt.SpriteScale = MathHelper.Hermite(0, 1, 1, -1, 1 - ScaleUpTimerBox3.Remaining / ScaleUpTimerBox3.Duration);
                            GoodJobPromptNight.SpriteScale = GoodJobPrompt.SpriteScale;
                        }
                    }

                    //Update values AFTER score board is scale
                    if (ScaleUpTimerBox2.IsDone && !readyForButtons)
                    {
                        // Each call adds at most one to each shown flower count, so a larger total
                        // takes more calls to reach.
                        if (yellow < flowerTotals.yellow)
                            yellow++;
                        if (red < flowerTotals.red)
                            red++;
                        if (blue < flowerTotals.blue)
                            blue++;
                        if (orange < flowerTotals.orange)
                            orange++;
                        if (purple < flowerTotals.purple)
                            purple++;
                        if (green < flowerTotals.green)
                            green++;

                        // Coins count up by 10 while more than 100 remain, then by 1. For
                        // nLevelCoins 250, that is 15 steps to reach 150 and then 100 single
                        // steps, 115 calls in all, each playing a coin cue.
                        if (nDisplayCoins < nLevelCoins)
                        {
                            if ((nLevelCoins - nDisplayCoins) > 100)
                                nDisplayCoins += 10;
                            else
                                nDisplayCoins++;
                            Game1.sfxBank.PlayCue("PennyPollenation");
                        }
                        else
                        {
                            // At or past the target, including a zero total, the display is pinned
                            // to the exact value.
                            nDisplayCoins = nLevelCoins;
                        }

                        // Finishing the count-up fixes the outcome: buttons appear and the prompt
                        // flags are settled. This block no longer runs afterwards, because
                        // readyForButtons is now true.
                        if (!(nDisplayCoins < nLevelCoins))
                        {
                            readyForButtons = true;
                            Game1.sfxBank.PlayCue("CoinDrop1");
                            CheckForPrompts();

                            // The prompt box animates only when a prompt still applies after
                            // CheckForPrompts.
                            if (bTryAgainActive || bNewLevelUnlocked)
                            {
                                ReadyForBox3 = true;
                            }

                            // The glow position, set by DrawScore from the displayed coins, shows
                            // which ribbon the final value reached, and a different closing cue
                            // plays for each ribbon.
                            if (CoinsExplosion.SpritePosition == ExpVecBlueMoneyRibbon)
                            {
                                Game1.sfxBank.PlayCue("ConfidenceMode1_22kHz");
                            }
                            else if (CoinsExplosion.SpritePosition == ExpVecRedMoneyRibbon)
                            {
                                Game1.sfxBank.PlayCue("ConfidenceMode2_22kHz");
                            }
                            else if (CoinsExplosion.SpritePosition == ExpVecWhiteMoneyRibbon)
                            {
                                Game1.sfxBank.PlayCue("ConfidenceMode3_22kHz");
                            }
                        }

                        // Plays a ribbon cue once when the glow moves to a new ribbon during the
                        // count-up, by comparing its position with the one saved at the previous
                        // step.
                        if (CoinsExplosion.SpritePosition == ExpVecBlueMoneyRibbon && lastCoinExpVec != CoinsExplosion.SpritePosition)
                        {
                            Game1.sfxBank.PlayCue("StreakEnd4_22kHz");
                        }
                        else if (CoinsExplosion.SpritePosition == ExpVecRedMoneyRibbon && lastCoinExpVec != CoinsExplosion.SpritePosition)
                        {
                            Game1.sfxBank.PlayCue("StreakEnd2_22kHz");
                        }
                        else if (CoinsExplosion.SpritePosition == ExpVecWhiteMoneyRibbon && lastCoinExpVec != CoinsExplosion.SpritePosition)
                        {
                            Game1.sfxBank.PlayCue("StreakEnd1_22kHz");
                        }

                        // Saved so the next step reacts only to a change of ribbon.
                        lastCoinExpVec = CoinsExplosion.SpritePosition;
                    }
                }
            }
            else
            {
                // During the reveal, one flower appears per call once more than 0.01 has
                // accumulated, and time then restarts at zero.
                if (time > .01)
                {
                    visibleFlowers++;
                    nFlowerPopSteps--;
                    if (nFlowerPopSteps < 0)
                    {
                        nFlowerPopSteps = nFlowerPopStepsPerm;
                        // Pitch rises by 100 divided by the number of pops in the reveal, using
                        // integer division, and is capped at 100. With 50 flowers, 50 / 5 is 10,
                        // so each pop adds 10.
                        nFlowerPopPitch += 100 / (count / nFlowerPopStepsPerm);
                        if (nFlowerPopPitch > 100)
                            nFlowerPopPitch = 100;

                        // The pitch variable is set on the audio engine before the pop cue is
                        // played.
                        Game1.audioEngine.SetGlobalVariable("FlowerPopPitch", (float)nFlowerPopPitch);
                        Game1.sfxBank.PlayCue("flowerPop");
                    }
                    time = 0;

                }
            }

            // Only the day boards and prompts advance their frames here.
            ScoreBoard.UpdateFrame(elapsed);
            TryAgainPrompt.UpdateFrame(elapsed);
            GoodJobPrompt.UpdateFrame(elapsed);
            ScoreBoardMoney.UpdateFrame(elapsed);
        }

        /// <summary>
        /// Draws the backdrop for the current map location, using the first one for any location
        /// not listed, then draws the revealed flowers in reveal order.
        /// </summary>
        public void DrawGarden(SpriteBatch batch)
        {
            switch (TownBackground.CurrentMapLocation)
            {
                case EMapLocations.eAmy:
                    Background1Tex.DrawFrame(batch);
                    break;
                case EMapLocations.eGreg:
                    Background2Tex.DrawFrame(batch);
                    break;
                case EMapLocations.eBrent:
                    Background3Tex.DrawFrame(batch);
                    break;
                case EMapLocations.eBob:
                    Background4Tex.DrawFrame(batch);
                    break;
                case EMapLocations.eAndrea:
                    Background5Tex.DrawFrame(batch);
                    break;
                default:
                    Background1Tex.DrawFrame(batch);
                    break;
            }

            

            // visibleFlowers must not exceed miniFlowers.Count, which holds when Update receives
            // the same totals as Load.
            for (int i = 0; i < visibleFlowers; i++)
            {
                miniFlowers[i].DrawFrame(batch);
            }
        }

        /// <summary>
        /// Draws the boards, prompts, ribbons, coin text, new-record badge and continue button in
        /// their day or night versions. It also updates the glow position from the displayed coins,
        /// which Update reads on its next call, so it must run every frame during the count-up.
        /// </summary>
        public void DrawScore(SpriteBatch batch, bool IsNight)
        {

            if (!IsNight)
            {
                ScoreBoardMoney.DrawFrame(batch);
            }
            else
                ScoreBoardMoneyNight.DrawFrame(batch);
            if(!IsNight)
            {
                ScoreBoard.DrawFrame(batch);
            }
            else
                ScoreBoardNight.DrawFrame(batch);

            // Prompts are drawn whenever their flag is set, but they stay at scale 0 until Update
            // scales them after the count-up.
            if (bTryAgainActive)
            {
                if(!IsNight)
                {
                    TryAgainPrompt.DrawFrame(batch);
                }
                else
                    TryAgainPromptNight.DrawFrame(batch);
            }

            if (bNewLevelUnlocked)
            {
                if(!IsNight)
                {
                    GoodJobPrompt.DrawFrame(batch);
                }
                else
                    GoodJobPromptNight.DrawFrame(batch);
            }
            // Ribbon details appear only after the money board has finished scaling in.
            if (ScaleUpTimerBox2.IsDone)
            {

                // The glow follows the highest threshold the displayed coins have reached, and
                // below the white threshold it keeps its previous position. For example, with
                // thresholds 500, 1000 and 2000, a display of 1200 puts it on red.
                if (nDisplayCoins >= fWhiteRibbonScore && nDisplayCoins < fRedRibbonScore)
                    CoinsExplosion.SpritePosition = ExpVecWhiteMoneyRibbon;
                else if (nDisplayCoins >= fRedRibbonScore && nDisplayCoins < fBlueRibbonScore)
                    CoinsExplosion.SpritePosition = ExpVecRedMoneyRibbon;
                else if (nDisplayCoins >= fBlueRibbonScore)
                    CoinsExplosion.SpritePosition = ExpVecBlueMoneyRibbon;

                CoinsExplosionNight.SpritePosition = CoinsExplosion.SpritePosition;

                // The glow is drawn only once the display is strictly above the white threshold.
                if (nDisplayCoins > fWhiteRibbonScore)
                {
                    if(IsNight)
                    {
                        CoinsExplosionNight.DrawFrame(batch);
                    }
                    else
                    {
                        CoinsExplosion.DrawFrame(batch);
                    }
                }
                RibbonCoinsWhite.DrawFrame(batch);
                RibbonCoinsRed.DrawFrame(batch);
                RibbonCoinsBlue.DrawFrame(batch);

                // Ribbon labels use a different text colour at night.
                Color ribbonTextColor = new Color(51, 102, 51);
                if (IsNight) ribbonTextColor = new Color(46, 98, 119);

                //ribbon Text 
				float fRibbonDollars = (fWhiteRibbonScore/100);
				// Thresholds are divided by 100 and formatted with "N", which gives two decimals
				// and group separators for the current culture; a threshold of 1250 prints as
				// $12.50.
				string ribbonText =  string.Format("${0}", fRibbonDollars.ToString("N"));
				batch.DrawString(TownBackground.arialBlack, ribbonText, new Vector2(RibbonCoinsWhite.SpritePosition.X + 10, RibbonCoinsWhite.SpritePosition.Y - 25), ribbonTextColor);
				fRibbonDollars = (fRedRibbonScore / 100);
				ribbonText = string.Format("${0}", fRibbonDollars.ToString("N"));
				batch.DrawString(TownBackground.arialBlack, ribbonText, new Vector2(RibbonCoinsRed.SpritePosition.X + 10, RibbonCoinsRed.SpritePosition.Y - 25), ribbonTextColor);
				fRibbonDollars = (fBlueRibbonScore / 100);
				ribbonText = string.Format("${0}", fRibbonDollars.ToString("N"));
				batch.DrawString(TownBackground.arialBlack, ribbonText, new Vector2(RibbonCoinsBlue.SpritePosition.X + 10, RibbonCoinsBlue.SpritePosition.Y - 25), ribbonTextColor);
				
                // The large total shows nDisplayCoins rather than nLevelCoins, so it follows the
                // count-up; a value of 250 shows as $2.50.
                batch.DrawString(TownBackground.arialBlackBig, string.Format("${0}", (nDisplayCoins / 100f).ToString("N")), levelCoinsVec, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0f);

                // The new-record badge pulses only after the count-up has reached the final value.
                if (nDisplayCoins >= nLevelCoins && isNewMostCoins)
                {
                    //Pulse scaling
                    //Scales 1.0f to .7f with increments of .02f
                    if (isNewCoinsScalingUp == true)
                    {
                        // The scale moves 0.02 per draw call, so the pulse speed follows the draw
                        // rate; it turns back just above 1.0 and just below 0.7.
                        fNewCoinsScale += .02f;
                        if (fNewCoinsScale > 1.0f)
                            isNewCoinsScalingUp = false;
                    }
                    else
                    {
                        fNewCoinsScale -= .02f;
                        if (fNewCoinsScale < .7f)
                            isNewCoinsScalingUp = true;
                    }
                    NewHighScore.SpriteScale = fNewCoinsScale;

                    NewHighScore.SpritePosition = newMostCoinsVec;

                    NewHighScore.DrawFrame(batch);
                }
            }

            // The continue button appears only once readyForButtons is set at the end of the
            // count-up.
            if (readyForButtons)
            {
                if (!IsNight)
                {
                    NextButton.DrawFrame(batch);
                }
                else
                    NextButtonNight.DrawFrame(batch);
            }
        }

        /// <summary>
        /// Decides which prompt shows. An unlock on the last map clears the unlock prompt, and when
        /// nothing was unlocked and the level is not complete, the try-again prompt is set. Update
        /// calls this once when the count-up ends, and the two flags are never both true
        /// afterwards.
        /// </summary>
        public void CheckForPrompts()
        {
            if (bNewLevelUnlocked)
            {
                if (bIsLastMap)
                    bNewLevelUnlocked = false;
            }
            else
            {
                if (!bCurrentLevelComplete)
                    bTryAgainActive = true;
            }
        }
    }
}
