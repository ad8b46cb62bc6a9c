/*
 * Runs one frame of game logic: it acquires the signed-in gamer and a storage device, loads and
 * writes save data, and drives a state machine over the Menu, Town, Game and Results states. A
 * state change takes two steps. First gameState is set to the destination and stateTransition to
 * true; then, on a later frame, the matching transition block loads assets, music and save data
 * for that state and clears the flag. The per-state updates run only while no transition is
 * pending. After them, input (while the window has focus), boss music, volumes, the audio engine
 * and ScreenFade are updated, and ScreenFade can itself change gameState and stateTransition
 * through its ref parameters.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace BumbleGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Game Engine Methods

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Milliseconds is only the millisecond component of the elapsed TimeSpan (0 to 999),
            // not the total. A 16.67 ms frame stores 16, and a 1.2 second frame would store 200.
            gametimeMS = gameTime.ElapsedGameTime.Milliseconds;

            // Removing the handler before adding it keeps a single subscription to the static
            // SignedOut event, even though this code runs every frame. Without the removal,
            // another copy would be attached each frame and the handler would run many times for
            // one sign-out.
            SignedInGamer.SignedOut -= new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            // Losing focus during gameplay forces the pause flag and stops controller rumble.
            // Within this method paused is cleared again only when a level starts, and the
            // gameplay update below requires paused to be false.
            if (!IsActive && gameState == GameState.Game)
            {
                paused = true;
                ClearRumble();
            }


            // At some point after the controlling player has been set, acquire a gamer and device
            // the first time Update runs
            if (playerStartAttempted && gamer == null)
            {
                // First stage of device acquisition, once playerStartAttempted is set: take the
                // gamer signed in on the controlling index. While gamer stays null this branch
                // repeats each frame and the else-if below cannot run, so the storage selector
                // opens only after a gamer exists.
                gamer = Gamer.SignedInGamers[controllingPlayerIndex];
            }
            // the second (and subsequent) times Update runs
            else if (playerStartAttempted && device == null && gamer != null && !Guide.IsVisible && !bAcquireDevice)
            {
                // Second stage, on a later frame, only when the Guide is closed and no selector is
                // pending. Clearing playerStartAttempted stops both stages from running again.
                // Setting bAcquireDevice makes the completion check below poll result each frame.
                playerStartAttempted = false;
                bAcquireDevice = true;
                // Opens the storage device selector for the controlling player with no callback or
                // state object. The returned handle is kept in result and passed back to
                // EndShowSelector once it reports completion.
                result = StorageDevice.BeginShowSelector(controllingPlayerIndex, null, null);
                // Opening the selector can stall the game loop. Resetting the elapsed-time counter
                // keeps the next Update from seeing one huge time step. The later ResetElapsedTime
                // calls after storage work and after transitions serve the same purpose.
                ResetElapsedTime();
            }

            // when we have obtained a device, null the result and load save data
            if (bAcquireDevice && result.IsCompleted)
            {
                // Completes the selector call. A null or disconnected device skips the load
                // entirely, but bAcquireDevice is still cleared below and playerStartAttempted is
                // already false. The selector is therefore not reopened from here, and every save
                // point in this method is skipped while device stays null.
                device = StorageDevice.EndShowSelector(result);
                if (device != null && device.IsConnected)
                {
                    // With a connected device, buttonSelected is set, the select sound plays and
                    // the save data is read from that device.
                    buttonSelected = true;
                    sfxBank.PlayCue("ButtonSelect");
                    saveData = Load(device);
                    // Town map data is restored only when the loaded save carries map locations.
                    // The two volume values below are copied either way.
                    if (saveData.MapLocations != null)
                    {

                        TownMapScreen.LoadSaveData(saveData);

                    }
                    // The loaded volumes are pushed to the music and sound-effect categories near
                    // the end of this method, so they take effect on this same frame.
                    musicVolume = saveData.musicvolume;
                    sfxVolume = saveData.sfxvolume;

                }
                // Cleared whether or not a device came back, which ends the polling of result. The
                // menu update below stays frozen while this flag is true.
                bAcquireDevice = false;
                ResetElapsedTime();
            }

            // saving the game
            if (GameSaveRequested && !Guide.IsTrialMode)
            {
                if (device != null)
                {
                    if (device.IsConnected)
                    {
                        // saveData is passed by ref to TownMapScreen.Save before it is written to
                        // the device, so whatever that call puts into it is part of the write. The
                        // same pair of calls in the same order appears at every save point in this
                        // method.
                        TownMapScreen.Save(ref saveData);
                        Save(device, saveData, 0);
                    }
                }
                GameSaveRequested = false;
                ResetElapsedTime();
            }

            //If we just purchased the game, save, because it means we're unlocking something
            if (Guide.IsTrialMode == false && justPurchased == true)
            {
                // Once the trial has ended and justPurchased is set, the current progress is
                // written once. The flag is cleared even without a connected device, so with no
                // device this purchase produces no save.
                if (device != null)
                {
                    if (device.IsConnected)
                    {
                        TownMapScreen.Save(ref saveData);
                        Save(device, saveData, 0);
                    }
                }
                justPurchased = false;
                ResetElapsedTime();
            }

            // The viewport is resized from the preferred back-buffer size every frame. Changes to
            // those preferences are therefore reflected before the level, bug and results code
            // read viewport.
            viewport.Height = graphics.PreferredBackBufferHeight;
            viewport.Width = graphics.PreferredBackBufferWidth;

            // Frame time in seconds as a float, passed to the per-state updates below. At 60
            // frames per second it is about 0.0167.
            float timerS = (float)gameTime.ElapsedGameTime.TotalSeconds;


            //If we're not showing any of the splash screens, register game elements
            if (KindlingSplashActive == false)
            {
                //State changes (Transitions)
                if (stateTransition == true)
                {
                    //Menu->Town
                    if (gameState == GameState.Menu)
                    {
                        // Entered while gameState is still Menu and a transition is pending. The
                        // saved coin count is restored, and floatcoins mirrors it in whole units:
                        // 250 coins gives 2.5. With zero coins floatcoins keeps whatever value it
                        // already had.
                        Bumblepig.SetCoins(saveData.coins);
                        if (Bumblepig.coins > 0)
                            Bumblepig.floatcoins = Bumblepig.coins / 100.0f;
                        // The menu track is restarted by stopping the current cue immediately,
                        // fetching a fresh cue from the bank and playing it. Every music change in
                        // this method follows this same stop, get and play pattern.
                        musicCue.Stop(AudioStopOptions.Immediate);
                        musicCue = musicBank.GetCue("BumbleMainMenu");
                        musicCue.Play();

                        sfxBank.PlayCue("Wind1");

                        // PlaybackRate is a global variable in the audio engine. It is held at 0
                        // outside gameplay; during play it is set from the level's confidence mode
                        // further down.
                        nPlaybackRate = 0;
                        audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);

                        // Clearing the flag here lets the Menu update block below run on this same
                        // frame.
                        stateTransition = false;

                        //Presence change
                        if (gamer != null)
                        {
                            // Presence is changed only when a gamer was acquired. The mode is
                            // given as a raw number cast to GamerPresenceMode.
                            gamer.Presence.PresenceMode = (GamerPresenceMode)46;
                        }
                    }
                    //Town->Game
                    if (gameState == GameState.Game)
                    {
                        if (gamer != null)
                            gamer.Presence.PresenceMode = (GamerPresenceMode)38;

                        // Level start. The hi-score timer, both forms of the coin count and the
                        // flower totals are reset, so each level counts from zero. The Results
                        // transition later reads these coins and totals.
                        fHiScoreTimer = 0.0f;
                        Bumblepig.floatcoins = 0.0f;
                        Bumblepig.SetCoins(0);
                        flowerTotals = new FlowerTotals();

                        // Picks the art set for the current map location. Each of the five cases
                        // fills the same levelTextures fields in the same order: fifteen flower
                        // path strings with a location number, the fifteen textures loaded from
                        // those paths, a stem, then coin and bug textures. Each case then sets a
                        // background path and a layout file. A location that matches no case
                        // leaves the previous level's textures, background and layout in place.
                        switch (TownBackground.CurrentMapLocation)
                        {
                            case EMapLocations.eAmy:
                                // The flower paths are stored in levelTextures before loading. The
                                // fifteen Load calls below read these fields rather than literals,
                                // so changing a path here changes the texture that gets loaded.
                                levelTextures.blueFlowerFemale = "Images/Flowers/flower_blue01";
                                levelTextures.blueFlowerMale = "Images/Flowers/flowerm_blue01";
                                levelTextures.blueFlowerPollenatedBlue = "Images/Flowers/flower_blue01_polblue";
                                levelTextures.blueFlowerPollenatedPurple = "Images/Flowers/flower_blue01_polpurple";
                                levelTextures.blueFlowerPollenatedGreen = "Images/Flowers/flower_blue01_polgreen";
                                levelTextures.redFlowerFemale = "Images/Flowers/flower_red01";
                                levelTextures.redFlowerMale = "Images/Flowers/flowerm_red01";
                                levelTextures.redFlowerPollenatedRed = "Images/Flowers/flower_red01_polred";
                                levelTextures.redFlowerPollenatedPurple = "Images/Flowers/flower_red01_polpurple";
                                levelTextures.redFlowerPollenatedOrange = "Images/Flowers/flower_red01_polorange";
                                levelTextures.yellowFlowerFemale = "Images/Flowers/flower_yellow01";
                                levelTextures.yellowFlowerMale = "Images/Flowers/flowerm_yellow01";
                                levelTextures.yellowFlowerPollenatedYellow = "Images/Flowers/flower_yellow01_polyellow";
                                levelTextures.yellowFlowerPollenatedOrange = "Images/Flowers/flower_yellow01_polorange";
                                levelTextures.yellowFlowerPollenatedGreen = "Images/Flowers/flower_yellow01_polgreen";
                                // level1Content is the content manager used for level art. It
                                // caches assets by path, so loading a path that was already loaded
                                // hands back the cached texture.
                                levelTextures.texblueFlowerFemale = level1Content.Load<Texture2D>(levelTextures.blueFlowerFemale);
                                levelTextures.texblueFlowerMale = level1Content.Load<Texture2D>(levelTextures.blueFlowerMale);
                                levelTextures.texblueFlowerPollenatedBlue = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedBlue);
                                levelTextures.texblueFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedPurple);
                                levelTextures.texblueFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedGreen);
                                levelTextures.texredFlowerFemale = level1Content.Load<Texture2D>(levelTextures.redFlowerFemale);
                                levelTextures.texredFlowerMale = level1Content.Load<Texture2D>(levelTextures.redFlowerMale);
                                levelTextures.texredFlowerPollenatedRed = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedRed);
                                levelTextures.texredFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedPurple);
                                levelTextures.texredFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerFemale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerFemale);
                                levelTextures.texyellowFlowerMale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerMale);
                                levelTextures.texyellowFlowerPollenatedYellow = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedYellow);
                                levelTextures.texyellowFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedGreen);
                                // Stem, coin and bug textures use fixed paths. Apart from the
                                // stem, the coin and bug paths are identical across all five
                                // cases.
                                levelTextures.texStem = level1Content.Load<Texture2D>("Images/Flowers/stem");
                                levelTextures.texOneCent = level1Content.Load<Texture2D>("Images/centone");
                                levelTextures.texFiveCents = level1Content.Load<Texture2D>("Images/centfive");
                                levelTextures.texTenCents = level1Content.Load<Texture2D>("Images/centten");
                                levelTextures.texTwentyfiveCents = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugDangerGlow = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugFly = level1Content.Load<Texture2D>("Images/Enemies/bug_fly_3of8");
                                levelTextures.texBugFlyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugDragonfly = level1Content.Load<Texture2D>("Images/Enemies/bug_dragonfly_3of4");
                                levelTextures.texBugDragonflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugFirefly = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFireflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFrog = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugFrogDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugGrasshopper = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugGrasshopperDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugMoth = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");
                                levelTextures.texBugMothDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");

                                
                                // The background path is only stored here. It is passed to
                                // TestLevel.Load after the switch.
                                BGTexture = "Images/BGElements/background01";

                                // gameLevel picks the layout file and isNightTime picks the night
                                // variant; for example, gameLevel 1 at night loads
                                // bumblepig_1-2_night.txt. Case 3 loads bumblepig_level_01d.txt in
                                // both branches. A gameLevel outside 0 to 3 leaves levelMap as it
                                // was.
                                switch (gameLevel)
                                {
                                    case 0:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_1-1.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_1-1_night.txt");
                                        }
                                        break;
                                    case 1:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_1-2.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_1-2_night.txt");
                                        }
                                        break;
                                    case 2:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_1-3.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_1-3_night.txt");
                                        }
                                        break;
                                    case 3:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        break;
                                }
                                break;
                            // Second location case, with the same structure: the 02 flower set,
                            // stem_02, background02 and the 2-x layout files.
                            case EMapLocations.eGreg:
                                levelTextures.blueFlowerFemale = "Images/Flowers/flower_blue02";
                                levelTextures.blueFlowerMale = "Images/Flowers/flowerm_blue02";
                                levelTextures.blueFlowerPollenatedBlue = "Images/Flowers/flower_blue02_polblue";
                                levelTextures.blueFlowerPollenatedPurple = "Images/Flowers/flower_blue02_polpurple";
                                levelTextures.blueFlowerPollenatedGreen = "Images/Flowers/flower_blue02_polgreen";
                                levelTextures.redFlowerFemale = "Images/Flowers/flower_red02";
                                levelTextures.redFlowerMale = "Images/Flowers/flowerm_red02";
                                levelTextures.redFlowerPollenatedRed = "Images/Flowers/flower_red02_polred";
                                levelTextures.redFlowerPollenatedPurple = "Images/Flowers/flower_red02_polpurple";
                                levelTextures.redFlowerPollenatedOrange = "Images/Flowers/flower_red02_polorange";
                                levelTextures.yellowFlowerFemale = "Images/Flowers/flower_yellow02";
                                levelTextures.yellowFlowerMale = "Images/Flowers/flowerm_yellow02";
                                levelTextures.yellowFlowerPollenatedYellow = "Images/Flowers/flower_yellow02_polyellow";
                                levelTextures.yellowFlowerPollenatedOrange = "Images/Flowers/flower_yellow02_polorange";
                                levelTextures.yellowFlowerPollenatedGreen = "Images/Flowers/flower_yellow02_polgreen";
                                levelTextures.texblueFlowerFemale = level1Content.Load<Texture2D>(levelTextures.blueFlowerFemale);
                                levelTextures.texblueFlowerMale = level1Content.Load<Texture2D>(levelTextures.blueFlowerMale);
                                levelTextures.texblueFlowerPollenatedBlue = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedBlue);
                                levelTextures.texblueFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedPurple);
                                levelTextures.texblueFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedGreen);
                                levelTextures.texredFlowerFemale = level1Content.Load<Texture2D>(levelTextures.redFlowerFemale);
                                levelTextures.texredFlowerMale = level1Content.Load<Texture2D>(levelTextures.redFlowerMale);
                                levelTextures.texredFlowerPollenatedRed = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedRed);
                                levelTextures.texredFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedPurple);
                                levelTextures.texredFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerFemale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerFemale);
                                levelTextures.texyellowFlowerMale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerMale);
                                levelTextures.texyellowFlowerPollenatedYellow = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedYellow);
                                levelTextures.texyellowFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedGreen);
                                levelTextures.texStem = level1Content.Load<Texture2D>("Images/Flowers/stem_02");
                                levelTextures.texOneCent = level1Content.Load<Texture2D>("Images/centone");
                                levelTextures.texFiveCents = level1Content.Load<Texture2D>("Images/centfive");
                                levelTextures.texTenCents = level1Content.Load<Texture2D>("Images/centten");
                                levelTextures.texTwentyfiveCents = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugDangerGlow = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugFly = level1Content.Load<Texture2D>("Images/Enemies/bug_fly_3of8");
                                levelTextures.texBugFlyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugDragonfly = level1Content.Load<Texture2D>("Images/Enemies/bug_dragonfly_3of4");
                                levelTextures.texBugDragonflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugFirefly = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFireflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFrog = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugFrogDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugGrasshopper = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugGrasshopperDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugMoth = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");
                                levelTextures.texBugMothDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");

                                

                                BGTexture = "Images/BGElements/background02";

                                switch (gameLevel)
                                {
                                    case 0:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_2-1.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_2-1_night.txt");
                                        }
                                        break;
                                    case 1:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_2-2.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_2-2_night.txt");
                                        }
                                        break;
                                    case 2:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_2-3.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_2-3_night.txt");
                                        }
                                        break;
                                    case 3:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        break;
                                }
                                break;
                            // Third location case: the 03 flower set, the plain stem shared with
                            // the first case, background03 and the 3-x layouts.
                            case EMapLocations.eBrent:
                                levelTextures.blueFlowerFemale = "Images/Flowers/flower_blue03";
                                levelTextures.blueFlowerMale = "Images/Flowers/flowerm_blue03";
                                levelTextures.blueFlowerPollenatedBlue = "Images/Flowers/flower_blue03_polblue";
                                levelTextures.blueFlowerPollenatedPurple = "Images/Flowers/flower_blue03_polpurple";
                                levelTextures.blueFlowerPollenatedGreen = "Images/Flowers/flower_blue03_polgreen";
                                levelTextures.redFlowerFemale = "Images/Flowers/flower_red03";
                                levelTextures.redFlowerMale = "Images/Flowers/flowerm_red03";
                                levelTextures.redFlowerPollenatedRed = "Images/Flowers/flower_red03_polred";
                                levelTextures.redFlowerPollenatedPurple = "Images/Flowers/flower_red03_polpurple";
                                levelTextures.redFlowerPollenatedOrange = "Images/Flowers/flower_red03_polorange";
                                levelTextures.yellowFlowerFemale = "Images/Flowers/flower_yellow03";
                                levelTextures.yellowFlowerMale = "Images/Flowers/flowerm_yellow03";
                                levelTextures.yellowFlowerPollenatedYellow = "Images/Flowers/flower_yellow03_polyellow";
                                levelTextures.yellowFlowerPollenatedOrange = "Images/Flowers/flower_yellow03_polorange";
                                levelTextures.yellowFlowerPollenatedGreen = "Images/Flowers/flower_yellow03_polgreen";
                                levelTextures.texblueFlowerFemale = level1Content.Load<Texture2D>(levelTextures.blueFlowerFemale);
                                levelTextures.texblueFlowerMale = level1Content.Load<Texture2D>(levelTextures.blueFlowerMale);
                                levelTextures.texblueFlowerPollenatedBlue = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedBlue);
                                levelTextures.texblueFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedPurple);
                                levelTextures.texblueFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedGreen);
                                levelTextures.texredFlowerFemale = level1Content.Load<Texture2D>(levelTextures.redFlowerFemale);
                                levelTextures.texredFlowerMale = level1Content.Load<Texture2D>(levelTextures.redFlowerMale);
                                levelTextures.texredFlowerPollenatedRed = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedRed);
                                levelTextures.texredFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedPurple);
                                levelTextures.texredFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerFemale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerFemale);
                                levelTextures.texyellowFlowerMale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerMale);
                                levelTextures.texyellowFlowerPollenatedYellow = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedYellow);
                                levelTextures.texyellowFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedGreen);
                                levelTextures.texStem = level1Content.Load<Texture2D>("Images/Flowers/stem");
                                levelTextures.texOneCent = level1Content.Load<Texture2D>("Images/centone");
                                levelTextures.texFiveCents = level1Content.Load<Texture2D>("Images/centfive");
                                levelTextures.texTenCents = level1Content.Load<Texture2D>("Images/centten");
                                levelTextures.texTwentyfiveCents = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugDangerGlow = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugFly = level1Content.Load<Texture2D>("Images/Enemies/bug_fly_3of8");
                                levelTextures.texBugFlyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugDragonfly = level1Content.Load<Texture2D>("Images/Enemies/bug_dragonfly_3of4");
                                levelTextures.texBugDragonflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugFirefly = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFireflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFrog = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugFrogDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugGrasshopper = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugGrasshopperDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugMoth = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");
                                levelTextures.texBugMothDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");


                                BGTexture = "Images/BGElements/background03";

                                switch (gameLevel)
                                {
                                    case 0:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_3-1.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_3-1_night.txt");
                                        }
                                        break;
                                    case 1:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_3-2.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_3-2_night.txt");
                                        }
                                        break;
                                    case 2:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_3-3.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_3-3_night.txt");
                                        }
                                        break;
                                    case 3:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        break;
                                }
                                break;
                            // Fourth location case: the 04 flower set, stem_04, background04 and
                            // the 4-x layouts.
                            case EMapLocations.eBob:
                                levelTextures.blueFlowerFemale = "Images/Flowers/flower_blue04";
                                levelTextures.blueFlowerMale = "Images/Flowers/flowerm_blue04";
                                levelTextures.blueFlowerPollenatedBlue = "Images/Flowers/flower_blue04_polblue";
                                levelTextures.blueFlowerPollenatedPurple = "Images/Flowers/flower_blue04_polpurple";
                                levelTextures.blueFlowerPollenatedGreen = "Images/Flowers/flower_blue04_polgreen";
                                levelTextures.redFlowerFemale = "Images/Flowers/flower_red04";
                                levelTextures.redFlowerMale = "Images/Flowers/flowerm_red04";
                                levelTextures.redFlowerPollenatedRed = "Images/Flowers/flower_red04_polred";
                                levelTextures.redFlowerPollenatedPurple = "Images/Flowers/flower_red04_polpurple";
                                levelTextures.redFlowerPollenatedOrange = "Images/Flowers/flower_red04_polorange";
                                levelTextures.yellowFlowerFemale = "Images/Flowers/flower_yellow04";
                                levelTextures.yellowFlowerMale = "Images/Flowers/flowerm_yellow04";
                                levelTextures.yellowFlowerPollenatedYellow = "Images/Flowers/flower_yellow04_polyellow";
                                levelTextures.yellowFlowerPollenatedOrange = "Images/Flowers/flower_yellow04_polorange";
                                levelTextures.yellowFlowerPollenatedGreen = "Images/Flowers/flower_yellow04_polgreen";
                                levelTextures.texblueFlowerFemale = level1Content.Load<Texture2D>(levelTextures.blueFlowerFemale);
                                levelTextures.texblueFlowerMale = level1Content.Load<Texture2D>(levelTextures.blueFlowerMale);
                                levelTextures.texblueFlowerPollenatedBlue = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedBlue);
                                levelTextures.texblueFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedPurple);
                                levelTextures.texblueFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedGreen);
                                levelTextures.texredFlowerFemale = level1Content.Load<Texture2D>(levelTextures.redFlowerFemale);
                                levelTextures.texredFlowerMale = level1Content.Load<Texture2D>(levelTextures.redFlowerMale);
                                levelTextures.texredFlowerPollenatedRed = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedRed);
                                levelTextures.texredFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedPurple);
                                levelTextures.texredFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerFemale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerFemale);
                                levelTextures.texyellowFlowerMale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerMale);
                                levelTextures.texyellowFlowerPollenatedYellow = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedYellow);
                                levelTextures.texyellowFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedGreen);
                                levelTextures.texStem = level1Content.Load<Texture2D>("Images/Flowers/stem_04");
                                levelTextures.texOneCent = level1Content.Load<Texture2D>("Images/centone");
                                levelTextures.texFiveCents = level1Content.Load<Texture2D>("Images/centfive");
                                levelTextures.texTenCents = level1Content.Load<Texture2D>("Images/centten");
                                levelTextures.texTwentyfiveCents = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugDangerGlow = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugFly = level1Content.Load<Texture2D>("Images/Enemies/bug_fly_3of8");
                                levelTextures.texBugFlyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugDragonfly = level1Content.Load<Texture2D>("Images/Enemies/bug_dragonfly_3of4");
                                levelTextures.texBugDragonflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugFirefly = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFireflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFrog = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugFrogDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugGrasshopper = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugGrasshopperDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugMoth = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");
                                levelTextures.texBugMothDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");

                                
                                BGTexture = "Images/BGElements/background04";

                                switch (gameLevel)
                                {
                                    case 0:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_4-1.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_4-1_night.txt");
                                        }
                                        break;
                                    case 1:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_4-2.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_4-2_night.txt");
                                        }
                                        break;
                                    case 2:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_4-3.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_4-3_night.txt");
                                        }
                                        break;
                                    case 3:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        break;
                                }
                                break;
                            // Fifth location case: the 05 flower set, stem_05, background05 and
                            // the 5-x layouts.
                            case EMapLocations.eAndrea:
                                levelTextures.blueFlowerFemale = "Images/Flowers/flower_blue05";
                                levelTextures.blueFlowerMale = "Images/Flowers/flowerm_blue05";
                                levelTextures.blueFlowerPollenatedBlue = "Images/Flowers/flower_blue05_polblue";
                                levelTextures.blueFlowerPollenatedPurple = "Images/Flowers/flower_blue05_polpurple";
                                levelTextures.blueFlowerPollenatedGreen = "Images/Flowers/flower_blue05_polgreen";
                                levelTextures.redFlowerFemale = "Images/Flowers/flower_red05";
                                levelTextures.redFlowerMale = "Images/Flowers/flowerm_red05";
                                levelTextures.redFlowerPollenatedRed = "Images/Flowers/flower_red05_polred";
                                levelTextures.redFlowerPollenatedPurple = "Images/Flowers/flower_red05_polpurple";
                                levelTextures.redFlowerPollenatedOrange = "Images/Flowers/flower_red05_polorange";
                                levelTextures.yellowFlowerFemale = "Images/Flowers/flower_yellow05";
                                levelTextures.yellowFlowerMale = "Images/Flowers/flowerm_yellow05";
                                levelTextures.yellowFlowerPollenatedYellow = "Images/Flowers/flower_yellow05_polyellow";
                                levelTextures.yellowFlowerPollenatedOrange = "Images/Flowers/flower_yellow05_polorange";
                                levelTextures.yellowFlowerPollenatedGreen = "Images/Flowers/flower_yellow05_polgreen";
                                levelTextures.texblueFlowerFemale = level1Content.Load<Texture2D>(levelTextures.blueFlowerFemale);
                                levelTextures.texblueFlowerMale = level1Content.Load<Texture2D>(levelTextures.blueFlowerMale);
                                levelTextures.texblueFlowerPollenatedBlue = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedBlue);
                                levelTextures.texblueFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedPurple);
                                levelTextures.texblueFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.blueFlowerPollenatedGreen);
                                levelTextures.texredFlowerFemale = level1Content.Load<Texture2D>(levelTextures.redFlowerFemale);
                                levelTextures.texredFlowerMale = level1Content.Load<Texture2D>(levelTextures.redFlowerMale);
                                levelTextures.texredFlowerPollenatedRed = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedRed);
                                levelTextures.texredFlowerPollenatedPurple = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedPurple);
                                levelTextures.texredFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.redFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerFemale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerFemale);
                                levelTextures.texyellowFlowerMale = level1Content.Load<Texture2D>(levelTextures.yellowFlowerMale);
                                levelTextures.texyellowFlowerPollenatedYellow = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedYellow);
                                levelTextures.texyellowFlowerPollenatedOrange = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedOrange);
                                levelTextures.texyellowFlowerPollenatedGreen = level1Content.Load<Texture2D>(levelTextures.yellowFlowerPollenatedGreen);
                                levelTextures.texStem = level1Content.Load<Texture2D>("Images/Flowers/stem_05");
                                levelTextures.texOneCent = level1Content.Load<Texture2D>("Images/centone");
                                levelTextures.texFiveCents = level1Content.Load<Texture2D>("Images/centfive");
                                levelTextures.texTenCents = level1Content.Load<Texture2D>("Images/centten");
                                levelTextures.texTwentyfiveCents = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugDangerGlow = level1Content.Load<Texture2D>("Images/centtwentyfive");
                                levelTextures.texBugFly = level1Content.Load<Texture2D>("Images/Enemies/bug_fly_3of8");
                                levelTextures.texBugFlyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugDragonfly = level1Content.Load<Texture2D>("Images/Enemies/bug_dragonfly_3of4");
                                levelTextures.texBugDragonflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
                                levelTextures.texBugFirefly = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFireflyDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_firefly_bodystrip");
                                levelTextures.texBugFrog = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugFrogDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/frog");
                                levelTextures.texBugGrasshopper = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugGrasshopperDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_grasshopper");
                                levelTextures.texBugMoth = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");
                                levelTextures.texBugMothDangerGlow = level1Content.Load<Texture2D>("Images/Enemies/bug_moth");

                                
                                BGTexture = "Images/BGElements/background05";

                                switch (gameLevel)
                                {
                                    case 0:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_5-1.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_5-1_night.txt");
                                        }
                                        break;
                                    case 1:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_5-2.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_5-2_night.txt");
                                        }
                                        break;
                                    case 2:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_5-3.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_5-3_night.txt");
                                        }
                                        break;
                                    case 3:
                                        if (isNightTime != true)
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        else
                                        {
                                            levelMap = levelLayout("bumblepig_level_01d.txt");
                                        }
                                        break;
                                }

                                break;
                        } // end of switching the level look via art

                        // The chain only tests whether any of the six tutorial flags is still
                        // false. Every branch sets the same field, so the first incomplete
                        // tutorial ends the checks with TutorialShowingPage true. When all six are
                        // complete the field keeps its previous value. While it is true, the
                        // gameplay update further down is held back.
                        if (saveData.TutorialFirstComplete != true)
                        {
                            TutorialShowingPage = true;
                        }
                        else if (saveData.TutorialSecondComplete != true)
                        {
                            TutorialShowingPage = true;
                        }
                        else if (saveData.TutorialThirdComplete != true)
                        {
                            TutorialShowingPage = true;
                        }
                        else if (saveData.TutorialFourthComplete != true)
                        {
                            TutorialShowingPage = true;
                        }
                        else if (saveData.TutorialFifthComplete != true)
                        {
                            TutorialShowingPage = true;
                        }
                        else if (saveData.TutorialSixthComplete != true)
                        {
                            TutorialShowingPage = true;
                        }


                        // The bug pool is rebuilt at every level start. It is cleared, then
                        // refilled with 500 bugs of type fly. Each bug is built with the current
                        // viewport height and the shared glow, wing, tongue and firefly strip
                        // textures, then loaded with its own set of numeric arguments.
                        BugList.Clear();
                        for (int i = 0; i < 500; i++)
                        {
                            Bug newBug;

                            newBug = new Bug(viewport.Height, "fly", 60.000004f, graphics, globalContent, DangerGlowCircle, DangerGlowOval, flyWings, FFWings, FrogTongue, FFButtstrip, FFTwinkleStrip);
                            newBug.Load(graphics.GraphicsDevice, globalContent, flyWings, 8, 1, 12, 0, 2, true);
                            BugList.Add(newBug);


                        }

                        // Builds the level from the viewport, level content, player, particle
                        // system, background path, gameLevel and night flag. The four emitters and
                        // ScreenFade are passed by ref, so this call may replace those fields. It
                        // must come after the switch because it takes the BGTexture that the
                        // switch chose.
                        TestLevel.Load(viewport, level1Content, graphics, Bumblepig, ref emitterLeft, ref emitterRight, ref emitterLeftConstant, ref emitterRightConstant, system, ref ScreenFade, BGTexture, gameLevel, isNightTime);

                        // The player's life is set to 6 at each level start, after the level has
                        // been loaded.
                        Bumblepig.life = 6;

                        //Stop music and start appropriate music (based on time of day)
                        musicCue.Stop(AudioStopOptions.Immediate);

                        // Day music differs by location, while any cycle other than day uses
                        // BumbleNight1; for example, the third location by day picks
                        // Music_ScienceGarden. If no location matches, musicCue keeps the cue that
                        // was just stopped.
                        if (TownBackground.CurrentMapLocation == EMapLocations.eAmy)
                        {
                            if (TownBackground.DayCycle == TownBackground.EDayCycle.eDay)
                                musicCue = musicBank.GetCue("BumbleDay1");
                            else
                                musicCue = musicBank.GetCue("BumbleNight1");
                        }
                        if (TownBackground.CurrentMapLocation == EMapLocations.eGreg)
                        {
                            if (TownBackground.DayCycle == TownBackground.EDayCycle.eDay)
                                musicCue = musicBank.GetCue("BumbleDusk1");
                            else
                                musicCue = musicBank.GetCue("BumbleNight1");
                        }
                        if (TownBackground.CurrentMapLocation == EMapLocations.eBrent)
                        {
                            if (TownBackground.DayCycle == TownBackground.EDayCycle.eDay)
                                musicCue = musicBank.GetCue("Music_ScienceGarden");
                            else
                                musicCue = musicBank.GetCue("BumbleNight1");
                        }
                        if (TownBackground.CurrentMapLocation == EMapLocations.eBob)
                        {
                            if (TownBackground.DayCycle == TownBackground.EDayCycle.eDay)
                                musicCue = musicBank.GetCue("Bumble Boss 1_2");
                            else
                                musicCue = musicBank.GetCue("BumbleNight1");
                        }
                        if (TownBackground.CurrentMapLocation == EMapLocations.eAndrea)
                        {
                            if (TownBackground.DayCycle == TownBackground.EDayCycle.eDay)
                                musicCue = musicBank.GetCue("Music_DesertGarden");
                            else
                                musicCue = musicBank.GetCue("BumbleNight1");
                        }

                        // Music playback, the autosave and the clearing of paused and
                        // stateTransition all happen only inside this check. If it failed,
                        // stateTransition would stay true and this whole block would run again
                        // next frame.
                        if (gameState != GameState.Menu)
                        {
                            musicCue.Play();
                            // auto save anytime the game starts
                            if (device != null)
                            {
                                if (device.IsConnected)
                                {
                                    // Autosave at level start, which needs a connected device.
                                    // Without one the level still starts, but nothing is written.
                                    TownMapScreen.Save(ref saveData);
                                    Save(device, saveData, 0);
                                }
                            }
                            stateTransition = false;
                            paused = false;
                        }
                    }
                    //Game->Results
                    if (gameState == GameState.Results)
                    {

                        // Rumble is stopped directly on the controller, with both motors set to
                        // zero, before the results screen is built.
                        Microsoft.Xna.Framework.Input.GamePad.SetVibration(controllingPlayerIndex, 0.0f, 0.0f);
                        
                        //Presence change
                        if (gamer != null)
                            gamer.Presence.PresenceMode = (GamerPresenceMode)38;

                        // EndLevel receives the level index, the coins collected and the flower
                        // totals. The following TownMapScreen.Save fills saveData in memory; the
                        // device write happens further down, and only with a connected device.
                        TownMapScreen.EndLevel(gameLevel, Bumblepig.coins, flowerTotals);
                        TownMapScreen.Save(ref saveData);      //auto save since the player is going to the results screen

                        bool bShowBoss = false;

                        // bShowBoss is set when the current map level equals one fixed entry of
                        // the town map table, CycleLevels[0][2] of MapLocations[4].
                        if (TownMapScreen.CurrentMapLevel(gameLevel) == TownMapScreen.MapLocations[4].CycleLevels[0][2])
                        {
                            bShowBoss = true;
                        }

                        // The results screen gets the level's totals and coins, plus the two
                        // record flags that TownMapScreen exposes. It loads after EndLevel, so
                        // those flags reflect the level just finished.
                        resultsScreen.Load(graphics, menuContent, viewport, flowerTotals, Bumblepig.coins, TownMapScreen.CurrentMapLevel(gameLevel),
                            TownMapScreen.isNewMostCoins, bShowBoss, TownMapScreen.isNewUnlockLevel);

                        // The dress-up rules are checked after EndLevel and the in-memory save
                        // have run. The menu music then replaces the level music.
                        TownMapScreen.CheckDressUpItemRules();

                        //Stop music and start the menu music
                        musicCue.Stop(AudioStopOptions.Immediate);
                        musicCue = musicBank.GetCue("BumbleMainMenu");
                        musicCue.Play();

                        // Writes the results to the device, skipped when none is connected.
                        // Clearing stateTransition afterwards hands control to the Results update
                        // block.
                        if (device != null)
                        {
                            if (device.IsConnected)
                            {
                                TownMapScreen.Save(ref saveData);
                                Save(device, saveData, 0);
                            }
                        }

                        stateTransition = false;
                    }
                    //Results->Town
                    if (gameState == GameState.Town)
                    {
                        // Returning to the town zeroes every flower colour count, so totals from
                        // the finished level are not carried into the town screen.
                        flowerTotals.blue = 0;
                        flowerTotals.red = 0;
                        flowerTotals.yellow = 0;
                        flowerTotals.green = 0;
                        flowerTotals.orange = 0;
                        flowerTotals.purple = 0;

                        //Presence change
                        if (gamer != null)
                            gamer.Presence.PresenceMode = (GamerPresenceMode)38;
                        // floatcoins is taken from the coin count before SetCoins(0) below clears
                        // it, so the float keeps the last level's coins while the integer count
                        // starts over. For 340 coins, floatcoins becomes 3.4.
                        if (Bumblepig.coins > 0)
                            Bumblepig.floatcoins = Bumblepig.coins / 100.0f;


                        //Stop music and start the menu music
                        if (musicCue.Name != "BumbleMainMenu")
                        {
                            // The menu track is restarted only when a different cue is current.
                            // Coming from the results screen, which already started
                            // BumbleMainMenu, the track therefore keeps playing without a restart.
                            musicCue.Stop(AudioStopOptions.Immediate);
                            musicCue = musicBank.GetCue("BumbleMainMenu");
                            musicCue.Play();
                        }

                        //invoke the cloud poof tutorial effect once
                        if (saveData.TutorialFirstComplete != true)
                        {
                            // While the first tutorial is unfinished, a rainbow cloud puff with a
                            // sound is spawned at screen position 280, 351. The check runs on
                            // every return to the town, so the effect repeats until that tutorial
                            // flag is set.
                            spawn_cloud_puff_rainbow(new Vector2(280.0f, 351.0f));
                            sfxBank.PlayCue("PollenBoom");
                        }

                        stateTransition = false;

                        fHiScoreTimer = 0.0f;
                        Bumblepig.SetCoins(0);

                        // Stops both sound-effect cues, then silences every looping wing-sound
                        // slot. The same cleanup runs each frame of a level's end sequence further
                        // down.
                        if (sfxCue.IsPlaying)
                        {
                            sfxCue.Stop(AudioStopOptions.Immediate);
                        }
                        if (sfxCue2.IsPlaying)
                        {
                            sfxCue2.Stop(AudioStopOptions.Immediate);

                        }

                        // The loop bound comes from bFlyWingBuzzTaken, but index i is also used on
                        // the dragonfly and moth flag lists and on the three variable-name arrays,
                        // so all of them must be at least that long. Each slot's audio variable is
                        // set to 0 and its taken flag cleared, so the slot can be claimed again.
                        for (int i = 0; i < bFlyWingBuzzTaken.Count; i++)
                        {
                            audioEngine.SetGlobalVariable(sFlyBuzzVars[i], 0.0f);
                            bFlyWingBuzzTaken[i] = false;

                            audioEngine.SetGlobalVariable(sDragonflyBuzzVars[i], 0.0f);
                            bDragonflyWingBuzzTaken[i] = false;

                            audioEngine.SetGlobalVariable(sMothFlapVars[i], 0.0f);
                            bMothFlapTaken[i] = false;
                        }
                    }

                    // Runs for any pending transition, even when gameState matched none of the
                    // branches above. Forcing a collection here puts its pause on a transition
                    // frame. The elapsed-time reset then stops that pause from being seen as one
                    // large time step.
                    System.GC.Collect();
                    ResetElapsedTime();
                }

                // Menu update. The transition block above and all of these per-state blocks sit
                // inside the splash check, so none of them run while the splash flag is set.
                if (gameState == GameState.Menu && stateTransition == false)
                {
                    menuPig.UpdateBumblepig(timerS, 0, null);
                    // While the storage selector is pending, the menu, town background and
                    // floating decorations are frozen. The menu pig, PlaybackRate and rumble timer
                    // still update.
                    if (bAcquireDevice == false)
                    {
                        MainMenu.UpdateMenu(timerS);
                        TownMapScreen.UpdateTownBackground(menuPig);

                        FloatingMenuBits.Update(gameTime);
                        FloatingMenuBits2.Update(gameTime);
                    }
                    nPlaybackRate = 0;
                    audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);
                    // Rumble runs on a timer; when it finishes, controller rumble is cleared. The
                    // Game and Town updates repeat this check.
                    RumbleTimer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                    if (RumbleTimer.IsDone)
                    {
                        ClearRumble();
                    }

                    // When the menu finishes its exit, the state becomes Town, the fade is given
                    // the target screen, and stateTransition lets the Town transition block run on
                    // a later frame.
                    if (MainMenu.transitionComplete)
                    {
                        gameState = GameState.Town;
                        ScreenFade.ScreenSelect = gameState;
                        stateTransition = true;
                    }

                }

                // Gameplay runs only with no pending transition, not paused, and no tutorial or
                // post-help page on screen. TestLevel.Update receives gameState, flowerTotals,
                // ScreenFade and musicVolume by ref. It can therefore end the level by setting
                // gameState to Results, which the check at the end of this block turns into a
                // transition.
                if (gameState == GameState.Game && stateTransition == false && paused == false && TutorialShowingPage == false && TutorialShowingPostHelpPage == false)
                {
                    TestLevel.Update(timerS, Bumblepig, emitterLeft, emitterRight, emitterLeftConstant, emitterRightConstant,
                       sfxBank, levelMap, bossfliesMap, graphics, level1Content, viewport, ref gameState, ref flowerTotals,
                       ref ScreenFade, levelTextures, ref musicVolume);

                    // Besides clearing rumble, a finished timer resets the two pollen rumble
                    // flags.
                    RumbleTimer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                    if (RumbleTimer.IsDone)
                   {
                        ClearRumble();
                        bPollenRumbleInUse = false;
                        bPollenatedRumbleActive = false;

                   }

                    // Only active cloud effects are updated, through the gameplay update method.
                    // The Town state calls update_menu on the same array instead.
                    for (int i = 0; i < _cloud_list.Length; i++)
                    {
                        if (_cloud_list[i].active == true)
                        { _cloud_list[i].update(gameTime); }
                    }

                    // The level's confidence mode is mapped to the PlaybackRate audio variable.
                    // Modes 1, 2 and 3 give 20, 40 and 60, while 0 or any other value gives 0; for
                    // example, mode 2 sets 40.
                    switch (TestLevel.nConfidenceMode)
                    {
                        case 0: //clear
                            nPlaybackRate = 0;
                            break;
                        case 1: //blue
                            nPlaybackRate = 20;
                            break;
                        case 2: //yellow
                            nPlaybackRate = 40;
                            break;
                        case 3: //red
                            nPlaybackRate = 60;
                            break;
                        default:
                            nPlaybackRate = 0;
                            break;
                    }

                    audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);

                    // While the level runs, the hi-score timer adds each frame's time. Each
                    // in-play pollen in state 1 triggers the left constant emitter, and each in
                    // state 2 the right one, both at scale 0.1. Several matching pollens trigger
                    // the same emitter several times in one frame.
                    if (TestLevel.endsequence == false)
                    {
                        fHiScoreTimer += timerS;
                        for (int i = 0; i < TestLevel.PollenList.Count; i++)
                        {
                            if (TestLevel.PollenList[i].pollenState == 1 && TestLevel.PollenList[i].isInPlay == true)
                            {
                                emitterLeftConstant.Trigger();
                                emitterLeftConstant._scale = 0.1f;

                            }
                            if (TestLevel.PollenList[i].pollenState == 2 && TestLevel.PollenList[i].isInPlay == true)
                            {
                                emitterRightConstant.Trigger();
                                emitterRightConstant._scale = 0.1f;
                            }
                        }
                    }
                    else
                    {
                        // Once the end sequence starts, the two sound-effect cues are stopped and
                        // every wing-sound slot is reset. This repeats on each frame the end
                        // sequence lasts.
                        if (sfxCue.IsPlaying)
                        {
                            sfxCue.Stop(AudioStopOptions.Immediate);
                        }
                        if (sfxCue2.IsPlaying)
                        {
                            sfxCue2.Stop(AudioStopOptions.Immediate);

                        }

                        for (int i = 0; i < bFlyWingBuzzTaken.Count; i++)
                        {
                            audioEngine.SetGlobalVariable(sFlyBuzzVars[i], 0.0f);
                            bFlyWingBuzzTaken[i] = false;

                            audioEngine.SetGlobalVariable(sDragonflyBuzzVars[i], 0.0f);
                            bDragonflyWingBuzzTaken[i] = false;

                            audioEngine.SetGlobalVariable(sMothFlapVars[i], 0.0f);
                            bMothFlapTaken[i] = false;
                        }
                    }

                    // TestLevel.Update has switched the state to Results. Flagging the transition
                    // makes the Results block run on a later frame, and PlaybackRate drops back to
                    // 0.
                    if (gameState == GameState.Results)
                    {
                        stateTransition = true;

                        nPlaybackRate = 0;
                        audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);
                    }
                }
                // Rotation correction runs whenever a level is active and unpaused, even while a
                // tutorial page holds back the main gameplay update.
                if (gameState == GameState.Game && stateTransition == false && paused == false)
                {
                    Bumblepig.RotationCorrection(emitterLeft, emitterRight, emitterLeftConstant, emitterRightConstant);
                }

                // The results screen updates every frame with no pending transition. It can change
                // flowerTotals through the ref, and PlaybackRate is held at 0.
                if (gameState == GameState.Results && stateTransition == false)
                {
                    resultsScreen.Update(ref flowerTotals, timerS);
                    nPlaybackRate = 0;
                    audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);
                }

                if (gameState == GameState.Town && stateTransition == false)
                {
                    // The town update mirrors the menu update but has no selector check. Its
                    // clouds use update_menu rather than the gameplay update.
                    TownMapScreen.UpdateTownBackground(menuPig);

                    FloatingMenuBits.Update(gameTime);
                    FloatingMenuBits2.Update(gameTime);

                    menuPig.UpdateBumblepig(timerS, 0, null);

                    //the cloud effect
                    for (int i = 0; i < _cloud_list.Length; i++)
                    {
                        if (_cloud_list[i].active == true)
                        { _cloud_list[i].update_menu(gameTime); }
                    }

                    nPlaybackRate = 0;
                    audioEngine.SetGlobalVariable("PlaybackRate", nPlaybackRate);

                    // Same rumble timer handling as the menu; the pollen rumble flags are cleared
                    // only by the gameplay update.
                    RumbleTimer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                    if (RumbleTimer.IsDone)
                    {
                        ClearRumble();
                    }
                }
            } //end of if (KindlingSplashActive == false)

            // Input is read outside the splash check, so it also runs during the splash, but only
            // while the window has focus. ScreenFade is passed by ref, so input handling can
            // change it.
            if (IsActive)
                UpdateInput(gameTime, ref ScreenFade);

            // && binds tighter than ||, so the condition reads: during gameplay, either a
            // boss-locked location on level 3 or the boss level. The end sequence must also just
            // have started. Comparing with bLastEndSequenceState turns this into an edge: across
            // frames where endsequence is false, true, true, the cue is swapped only on the first
            // true frame.
            if (gameState == GameState.Game && (TownBackground.m_curMapLocation.bBossLocked && gameLevel == (int)EMapLevels.eLevel3 || gameLevel == (int)EMapLevels.eBOSS) && TestLevel.endsequence == true &&
                TestLevel.endsequence != bLastEndSequenceState)
            {
                // AsAuthored stops the cue the way its sound project defines, unlike the Immediate
                // stops used at the other music changes.
                musicCue.Stop(AudioStopOptions.AsAuthored);
                musicCue = musicBank.GetCue("Bumble Boss 1_2");
                musicCue.Play();
            }
            // Recorded on every frame after the check. Without this, the comparison above would
            // stay true and the boss cue would be restarted every frame.
            bLastEndSequenceState = TestLevel.endsequence;

            // Volumes are applied every frame. Changes made by loading or by TestLevel.Update take
            // effect on this frame; changes made by ScreenFade, which updates later, take effect
            // on the next.
            musicCategory.SetVolume(musicVolume);
            sfxCategory.SetVolume(sfxVolume);

            //Update cues and sound banks (background things like sound waves)
            audioEngine.Update();

            //Update transitions and fading in and out
            ScreenFade.Update(timerS, ref gameState, ref stateTransition, ref level1Content, ref musicVolume);
            // Runs last, after ScreenFade.Update has had the chance to change gameState and
            // stateTransition through its ref parameters. A change made by the fade is then picked
            // up by the transition block at the start of the next frame.
            base.Update(gameTime);
        }
        #endregion
    }
}
