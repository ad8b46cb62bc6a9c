#region Using Statements
using System;
using System.Linq;
#if IOS
using MonoTouch.Foundation;
using MonoTouch.UIKit;
#endif
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#endregion

namespace BumbleGame
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {


        private void UpdateInput(GameTime gameTime,ref tagScreenFade ScreenFade)
        {
            newState = Keyboard.GetState();
            // Read the latest state of the first keypad
            currentGamePadState = GamePad.GetState(controllingPlayerIndex);

            // Read the latest states of all four gamepads
            if (gameState == GameState.Menu || KindlingSplashActive)
            {
                gpStates[0] = GamePad.GetState(PlayerIndex.One);
                gpStates[1] = GamePad.GetState(PlayerIndex.Two);
                gpStates[2] = GamePad.GetState(PlayerIndex.Three);
                gpStates[3] = GamePad.GetState(PlayerIndex.Four);
            }
            
            // Detect whether a gamepad has been disconnected.  If so,
            // pause the game and stop the rumble.
            if (!currentGamePadState.IsConnected && previousGamePadState.IsConnected)
            {
                paused = true;
                ClearRumble();
            }

            if (KindlingSplashActive)
            {
                KindlingSplashTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (KindlingSplashTimer > KindlingSplashTimeToAllowStart)
                {
                    if (KindlingSplashTimer > KindlingSplashTimeToStart)
                    {
                        KindlingSplashActive = false;
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (gpStates[i].Buttons.Start == ButtonState.Pressed && previousGPStates[i].Buttons.Start == ButtonState.Released ||
                                gpStates[i].Buttons.A == ButtonState.Pressed && previousGPStates[i].Buttons.A == ButtonState.Released)
                            {
                                KindlingSplashActive = false;
                                sfxCue.Stop(AudioStopOptions.Immediate);
                            }
                        }
                    }
                }
            }
            else
            {
                if ( (!stateTransition) && (ScreenFade.Type != FadeType.FadeOut))
                {

                if (gameState == GameState.Game && (!TestLevel.endsequence || !TestLevel.bFlowersReadyForEndSequence))
                {
                    if (TutorialShowingPage == true)
                    {
                        if ((currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                        {
                            if (saveData.TutorialFirstComplete == false)
                            {
                                saveData.TutorialFirstComplete = true;
                            }
                            else if (saveData.TutorialSecondComplete == false)
                            {
                                saveData.TutorialSecondComplete = true;
                                TutorialShowingPage = false;
                            }
                            else if (saveData.TutorialThirdComplete == false)
                            {
                                saveData.TutorialThirdComplete = true;
                            }
                            else if (saveData.TutorialFourthComplete == false)
                            {
                                saveData.TutorialFourthComplete = true;
                                TutorialShowingPage = false;
                            }
                            else if (saveData.TutorialFifthComplete == false)
                            {
                                saveData.TutorialFifthComplete = true;
                            }
                            else if (saveData.TutorialSixthComplete == false)
                            {
                                saveData.TutorialSixthComplete = true;
                                TutorialShowingPage = false;
                                TutorialShowingPostHelpPage = false;
                            }

                            if (saveData.TutorialSixthComplete == false) TutorialShowingPostHelpPage = true;
                            sfxBank.PlayCue("ButtonSelect");
                        }
                    }
                    else if (TutorialShowingPostHelpPage == true)
                    {
                        if (TutorialShowingPostHelpPage == true)
                        {
                            if ((currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                            {
                                TutorialShowingPage = false;
                                TutorialShowingPostHelpPage = false;
                                sfxBank.PlayCue("ButtonSelect");
                            }
                        }
                    }

                    if (newState.IsKeyUp(Keys.F1) && oldState.IsKeyDown(Keys.F1))
                    {
                        level1Content.Unload();
                        stateTransition = true;
                        gameLevel = 2;
                    }

                    if (TutorialShowingPage == false && TutorialShowingPostHelpPage == false)
                    {
                        // Resume Game
                        if ((paused == true) && (newState.IsKeyDown(Keys.P) && oldState.IsKeyUp(Keys.P)) ||
                        (paused == true) && (currentGamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start == ButtonState.Released))
                        {
                            PauseMenu.MenuState = PauseMenu.EMenuState.eBasePause;

                            PauseMenu.m_nMenuSelection = 0;

                            PauseMenu.m_SoundOptionsMenu.m_nMenuSelection = 0;
                            paused = false;

                        }

                        // Pause Game
                        else if ((paused == false) && (newState.IsKeyDown(Keys.P) && oldState.IsKeyUp(Keys.P)) ||
                        (paused == false) && (currentGamePadState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start == ButtonState.Released))
                        {
                            paused = true;
                            this.PauseMenu.m_nMenuSelection = 0;
                            
                            ClearRumble();
                        }
                        if (!stateTransition && !paused)
                        {
                       

                            int maxScreenWidth = graphics.GraphicsDevice.Viewport.Width - Bumblepig.BumbleBody.aTexture.Width / 16;
                            int minScreenWidth = Bumblepig.BumbleBody.aTexture.Width / 16;

                            int maxScreenHeight = graphics.GraphicsDevice.Viewport.Height - Bumblepig.BumbleBody.aTexture.Height / 2;
                            int minScreenHeight = Bumblepig.BumbleBody.aTexture.Height / 2;
                            float moveAmount = 10.0f;

                            // Pig Move ***********************************
                            //Up/down
                            if (newState.IsKeyDown(Keys.Up) || (currentGamePadState.ThumbSticks.Left.Y > 0.1f))
                            {
                                if (Bumblepig.spritePosition.Y > minScreenHeight)
                                {
                                    if (currentGamePadState.IsConnected)
                                        Bumblepig.spritePosition.Y -= moveAmount * currentGamePadState.ThumbSticks.Left.Y * TestLevel.fScrollMultiplierBumblepig;
                                    else
                                        Bumblepig.spritePosition.Y -= moveAmount * TestLevel.fScrollMultiplierBumblepig;

                                }
                            }
                            if (newState.IsKeyDown(Keys.Down) || (currentGamePadState.ThumbSticks.Left.Y < -0.1f))
                            {
                                if (Bumblepig.spritePosition.Y < maxScreenHeight)
                                {
                                    if (currentGamePadState.IsConnected)
                                        Bumblepig.spritePosition.Y -= moveAmount * currentGamePadState.ThumbSticks.Left.Y * TestLevel.fScrollMultiplierBumblepig;
                                    else
                                        Bumblepig.spritePosition.Y += moveAmount * TestLevel.fScrollMultiplierBumblepig;

                                }
                            }
                            //left/right
                            if (newState.IsKeyDown(Keys.Left) || (currentGamePadState.ThumbSticks.Left.X < -0.1f))
                            {
                                if (Bumblepig.spritePosition.X > minScreenWidth)
                                {
                                    if (currentGamePadState.IsConnected)
                                        Bumblepig.spritePosition.X += moveAmount * currentGamePadState.ThumbSticks.Left.X * TestLevel.fScrollMultiplierBumblepig;
                                    else
                                        Bumblepig.spritePosition.X -= moveAmount * TestLevel.fScrollMultiplierBumblepig;

                                    if (Bumblepig.spriteRotation > 0.6f* currentGamePadState.ThumbSticks.Left.X)
                                    {
                                        Bumblepig.spriteRotation = 0.6f* currentGamePadState.ThumbSticks.Left.X;
                                    }
                                }
                            }
                            if (newState.IsKeyDown(Keys.Right) || (currentGamePadState.ThumbSticks.Left.X > 0.1f))
                            {
                                if (Bumblepig.spritePosition.X < maxScreenWidth)
                                {
                                    if (TestLevel.nConfidenceMode > 0)
                                    {
                                        Bumblepig.spritePosition.X += 2.0f;
                                    }

                                    if (currentGamePadState.IsConnected)
                                        Bumblepig.spritePosition.X += moveAmount * currentGamePadState.ThumbSticks.Left.X * TestLevel.fScrollMultiplierBumblepig;
                                    else
                                        Bumblepig.spritePosition.X += moveAmount * TestLevel.fScrollMultiplierBumblepig;       

                                    if (Bumblepig.spriteRotation < 0.6f* currentGamePadState.ThumbSticks.Left.X )
                                    {
                                        Bumblepig.spriteRotation = 0.6f* currentGamePadState.ThumbSticks.Left.X;
                                    }

                                    
                                }

                            }

                            // Pig Rotate *********************************
                            if ((newState.IsKeyUp(Keys.Left) && !currentGamePadState.IsConnected) ||
                                    (currentGamePadState.IsConnected && currentGamePadState.ThumbSticks.Left.X > -0.1f))
                                if (Bumblepig.spriteRotation < 0.0f)
                                {
                                    Bumblepig.spriteRotation += 0.1f;

                                }

                            if ((newState.IsKeyUp(Keys.Right) && !currentGamePadState.IsConnected) ||
                                (currentGamePadState.IsConnected && currentGamePadState.ThumbSticks.Left.X < 0.1f))
                                if (Bumblepig.spriteRotation > 0.0f)
                                {
                                    Bumblepig.spriteRotation -= 0.1f;
                                }


                            if (newState.IsKeyDown(Keys.Right) && newState.IsKeyDown(Keys.Left))
                            {
                                if (Bumblepig.spriteRotation > 0.0f)
                                {
                                    Bumblepig.spriteRotation -= 0.1f;
                                }

                                if (Bumblepig.spriteRotation < 0.0f)
                                {
                                    Bumblepig.spriteRotation += 0.1f;
                                }
                            }



                            // Pollen Shake ******************

                            if (newState.IsKeyDown(Keys.Z) || (currentGamePadState.Triggers.Left > 0.1f))
                            {
                                for (int i = 0; i < TestLevel.PollenList.Count; i++)
                                {

                                    if ((TestLevel.PollenList[i].pollenState == 1) && (TestLevel.PollenList[i].isInPlay == true))
                                    {
                                        if (previousGamePadState.Triggers.Left < .1)
                                        {
                                            TestLevel.PollenList[i].SpriteScale -= fPollenBallScaleTriggeredPulse;
                                            emitterLeft.Trigger();
                                            // Pollen volume
                                            emitterLeft._scale = 0.4f;
                                        }

                                        TestLevel.PollenList[i].SpriteScale -= fPollenBallScaleFactorTriggered;
                                        emitterLeft.Trigger();
                                        // Pollen volume
                                        emitterLeft._scale = 0.4f;

                                        if (!sfxCue.IsPlaying)
                                        {
                                            sfxCue = sfxBank.GetCue("PollenSparkle");
                                            sfxCue.Play();
                                        }
                                        else
                                        {
                                            // Pitch variation
                                            float fPitchChange = (1.0f - TestLevel.PollenList[i].SpriteScale) * 100.0f;
                                            if (fPitchChange < 0.0f) fPitchChange = 0.0f;
                                            else if (fPitchChange > 100.0f) fPitchChange = 100.0f;
                                            audioEngine.SetGlobalVariable("PollenSparklePitch", fPitchChange);
                                        }
                                    
                                    }
                                }
                            }
                            else
                            {
                                if (sfxCue.IsPlaying)
                                    sfxCue.Stop(AudioStopOptions.Immediate);

                            }

                            if (newState.IsKeyDown(Keys.X) || (currentGamePadState.Triggers.Right > 0.1f))
                            {
                                for (int i = 0; i < TestLevel.PollenList.Count; i++)
                                {
                                    if ((TestLevel.PollenList[i].pollenState == 2) && (TestLevel.PollenList[i].isInPlay == true))
                                    {
                                        if (previousGamePadState.Triggers.Right < .1)
                                        {
                                            TestLevel.PollenList[i].SpriteScale -= fPollenBallScaleTriggeredPulse;
                                            emitterRight.Trigger();
                                            // Pollen volume
                                            emitterRight._scale = 0.4f;
                                        }

                                        TestLevel.PollenList[i].SpriteScale -= fPollenBallScaleFactorTriggered;
                                        emitterRight.Trigger();
                                        // Pollen volume
                                        emitterRight._scale = 0.4f;

                                        if (!sfxCue2.IsPlaying)
                                        {
                                            sfxCue2 = sfxBank.GetCue("PollenSparkle");
                                            sfxCue2.Play();
                                        }
                                        else
                                        {
                                            // Pitch variation
                                            float fPitchChange = (1.0f - TestLevel.PollenList[i].SpriteScale) * 100.0f;
                                            if (fPitchChange < 0.0f) fPitchChange = 0.0f;
                                            else if (fPitchChange > 100.0f) fPitchChange = 100.0f;
                                            audioEngine.SetGlobalVariable("PollenSparklePitch", fPitchChange);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sfxCue2.IsPlaying)
                                    sfxCue2.Stop(AudioStopOptions.Immediate);
                            }

                            // Catch Pollen Hold
                            if ((newState.IsKeyDown(Keys.A) && oldState.IsKeyUp(Keys.A)) || ((currentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed) && (previousGamePadState.Buttons.LeftShoulder == ButtonState.Released)))
                            {
                                for (int i = 0; i < TestLevel.PollenList.Count; i++)
                                {
                                    if ((TestLevel.PollenList[i].pollenState == 1) && (TestLevel.PollenList[i].isInPlay == true))
                                    {
                                        TestLevel.PollenList[i].pollenState = 3;
                                        TestLevel.PollenList[i].transitionLeft = true;
                                        TestLevel.PollenList[i].isOnFoot = false;
                                    }
                                }
                            
                            }


                            // Catch Pollen Release
                            if ((newState.IsKeyDown(Keys.S) && oldState.IsKeyUp(Keys.S)) ||
                            ((currentGamePadState.Buttons.RightShoulder == ButtonState.Pressed) && (previousGamePadState.Buttons.RightShoulder == ButtonState.Released)))
                            {
                                for (int i = 0; i < TestLevel.PollenList.Count; i++)
                                {
                                    if ((TestLevel.PollenList[i].pollenState == 2) && (TestLevel.PollenList[i].isInPlay == true))
                                    {
                                        TestLevel.PollenList[i].pollenState = 3;
                                        TestLevel.PollenList[i].transitionRight = true;
                                        TestLevel.PollenList[i].isOnFoot = false;

                                    }
                                }
                        
                            }
                        }
                        else // Stops sound cue of pollenchime when pig is offscreen or paused
                        {
                            sfxCue.Stop(AudioStopOptions.Immediate);
                            sfxCue2.Stop(AudioStopOptions.Immediate);
                        }

                    }
                }
                }
                if ((!stateTransition) && (ScreenFade.Type != FadeType.FadeOut))
                {
                    // Start game from Main Menu
                    if (gameState == GameState.Menu && MainMenu.waiting)
                    {
                        // Check each controller for "Start" or "A" button press.
                        for (int i = 0; i < 4; i++)
                        {
                            if (gpStates[i].Buttons.Start == ButtonState.Pressed && previousGPStates[i].Buttons.Start == ButtonState.Released ||
                                gpStates[i].Buttons.A == ButtonState.Pressed && previousGPStates[i].Buttons.A == ButtonState.Released)
                            {
                                MainMenu.StartWasPressed();

                                switch (i)
                                {
                                    case 0:
                                        controllingPlayerIndex = PlayerIndex.One;
                                        break;
                                    case 1:
                                        controllingPlayerIndex = PlayerIndex.Two;
                                        break;
                                    case 2:
                                        controllingPlayerIndex = PlayerIndex.Three;
                                        break;
                                    case 3:
                                        controllingPlayerIndex = PlayerIndex.Four;
                                        break;
                                }
                                currentGamePadState = GamePad.GetState(controllingPlayerIndex);


                                #region MyRegion  
                                playerStartAttempted = true;

                                gamer = Gamer.SignedInGamers[controllingPlayerIndex];

                                if (gamer == null)
                                {
                                    Guide.ShowSignIn(1, false);
                                }
                                #endregion

                                if (!Guide.IsVisible && !bAcquireDevice)
                                {
                                    bAcquireDevice = true;
                                    result = StorageDevice.BeginShowSelector(controllingPlayerIndex, null, null);
                                }
                                break;
                            }
                        }
                    }


                    // Stop results screen when "A" or "Start" is pressed
                    if (gameState == GameState.Results && resultsScreen.readyForButtons)
                    {
                        if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                        (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                        {

                            ScreenFade.Begin(GameState.Town, FadeType.FadeOut, 0.5f, musicVolume);
                            sfxBank.PlayCue("ButtonSelect");
                            TownMapScreen.isNewMostCoins = false;
                            TownMapScreen.isNewUnlockLevel = false;
                            resultsScreen.isNewMostCoins = false;
                        }
                        if (currentGamePadState.Buttons.Y == ButtonState.Pressed && previousGamePadState.Buttons.Y == ButtonState.Released)
                        {
                            ScreenFade.Begin(GameState.Game, FadeType.FadeOut, 0.5f, musicVolume);
                            sfxBank.PlayCue("ButtonSelect");
                            TownMapScreen.isNewMostCoins = false;
                            TownMapScreen.isNewUnlockLevel = false;
                            resultsScreen.isNewMostCoins = false;
                        }
                    }

                    if (!stateTransition && (ScreenFade.Type != FadeType.FadeOut))
                    {
                        // Town menu methods go here
                        if (gameState == GameState.Town)
                        {
                            if (TownMapScreen.m_UnlockNotificationManager.isDressUpItemUnlocked)
                            {
                                // Key Select
                                if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                                    (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                                {
                                    TownMapScreen.m_UnlockNotificationManager.HandleSelect();
                                    sfxBank.PlayCue("ButtonSelect");
                                }

                                // Key Cancel
                                if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                                    (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                                {
                                    TownMapScreen.m_UnlockNotificationManager.HandleCancel();
                                    sfxBank.PlayCue("ButtonSelect");
                                }
                            }
                            // is new garden unlocked?
                            else if (TownMapScreen.m_UnlockNotificationManager.isGardenUnlocked)
                            {
                                if (TownMapScreen.m_UnlockNotificationManager.aGardenUnlocks[TownMapScreen.m_UnlockNotificationManager.nGardenToUnlock].SpriteScale == 1.0f)
                                {
                                    // Key Select
                                    if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                                    (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleSelect();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }

                                    // Key Cancel
                                    if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                                        (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleCancel();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }
                                }
                            }
                            else if (TownMapScreen.m_UnlockNotificationManager.isFirstNightButtonPressedDisplaying)
                            {
                                if (TownMapScreen.m_UnlockNotificationManager.aFirstTimeNightPressed.SpriteScale >= 1.0f)
                                {
                                    // Key Select
                                    if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                                    (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleSelect();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }

                                    // Key Cancel
                                    if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                                        (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleCancel();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }
                                }
                            }
                            else if (TownMapScreen.m_UnlockNotificationManager.isBeat5_3Displaying)
                            {
                                if (TownMapScreen.m_UnlockNotificationManager.aBeat5_3.SpriteScale >= 1.0f)
                                {
                                    // Key Select
                                    if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                                    (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleSelect();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }

                                    // Key Cancel
                                    if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                                        (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                                    {
                                        TownMapScreen.m_UnlockNotificationManager.HandleCancel();
                                        sfxBank.PlayCue("ButtonSelect");
                                    }
                                }
                            }
                            else
                            {
                                if ((TownBackground.MenuState != TownBackground.EMenuState.eMapLocation) &&
                        (TownBackground.MenuState != TownBackground.EMenuState.eHiveMenu) &&
                        (TownBackground.MenuState != TownBackground.EMenuState.eDressUpMenu) &&
                        (TownBackground.MenuState != TownBackground.EMenuState.eSoundOptionsMenu) &&
                        (TownBackground.MenuState != TownBackground.EMenuState.eControlScreen) &&
                        (TownBackground.MenuState != TownBackground.EMenuState.eCreditsScreen))
                                {


                                    int maxScreenWidth = graphics.GraphicsDevice.Viewport.Width - menuPig.BumbleBody.aTexture.Width / 16;
                                    int minScreenWidth = menuPig.BumbleBody.aTexture.Width / 16;

                                    int maxScreenHeight = graphics.GraphicsDevice.Viewport.Height - menuPig.BumbleBody.aTexture.Height / 2;
                                    int minScreenHeight = menuPig.BumbleBody.aTexture.Height / 2;


                                    menuPig.spriteScale = 0.7f;

                                    // Day Night Toggle Test
                                    if ((currentGamePadState.Buttons.Y == ButtonState.Released && previousGamePadState.Buttons.Y == ButtonState.Pressed))
                                    {
                                        TownMapScreen.HandleDayNightToggle();
                                        isNightTime = !isNightTime;
                                        sfxBank.PlayCue("ButtonSwitch");
                                    }


                                    float moveAmount = 7.0f;

                                    //Up/down
                                    if (newState.IsKeyDown(Keys.Up) || (currentGamePadState.ThumbSticks.Left.Y > 0.1f))
                                    {
                                        if (menuPig.spritePosition.Y > minScreenHeight)
                                        {
                                            if (currentGamePadState.IsConnected)
                                                menuPig.spritePosition.Y -= moveAmount * currentGamePadState.ThumbSticks.Left.Y;
                                            else
                                                menuPig.spritePosition.Y -= moveAmount;

                                        }
                                    }
                                    if (newState.IsKeyDown(Keys.Down) || (currentGamePadState.ThumbSticks.Left.Y < -0.1f))
                                    {
                                        if (menuPig.spritePosition.Y < maxScreenHeight)
                                        {
                                            if (currentGamePadState.IsConnected)
                                                menuPig.spritePosition.Y -= moveAmount * currentGamePadState.ThumbSticks.Left.Y;
                                            else
                                                menuPig.spritePosition.Y += moveAmount;
                                        }
                                    }
                                    //left/right
                                    if (newState.IsKeyDown(Keys.Left) || (currentGamePadState.ThumbSticks.Left.X < -0.1f))
                                    {
                                        if (menuPig.spritePosition.X > minScreenWidth)
                                        {
                                            if (currentGamePadState.IsConnected)
                                                menuPig.spritePosition.X += moveAmount * currentGamePadState.ThumbSticks.Left.X;
                                            else
                                                menuPig.spritePosition.X -= moveAmount;

                                            if (menuPig.spriteRotation > 0.6f * currentGamePadState.ThumbSticks.Left.X)
                                            {
                                                menuPig.spriteRotation = 0.6f * currentGamePadState.ThumbSticks.Left.X;
                                            }
                                        }
                                    }
                                    if (newState.IsKeyDown(Keys.Right) || (currentGamePadState.ThumbSticks.Left.X > 0.1f))
                                    {
                                        if (menuPig.spritePosition.X < maxScreenWidth)
                                        {
                                            if (TestLevel.nConfidenceMode > 0)
                                            {
                                                menuPig.spritePosition.X += 2.0f;
                                            }

                                            if (currentGamePadState.IsConnected)
                                                menuPig.spritePosition.X += moveAmount * currentGamePadState.ThumbSticks.Left.X;
                                            else
                                                menuPig.spritePosition.X += moveAmount;

                                            if (menuPig.spriteRotation < 0.6f * currentGamePadState.ThumbSticks.Left.X)
                                            {
                                                menuPig.spriteRotation = 0.6f * currentGamePadState.ThumbSticks.Left.X;
                                            }
                                        }
                                    }

                                    // Pig Rotate
                                    if ((newState.IsKeyUp(Keys.Left) && !currentGamePadState.IsConnected) ||
                                            (currentGamePadState.IsConnected && currentGamePadState.ThumbSticks.Left.X > -0.1f))
                                        if (menuPig.spriteRotation < 0.0f)
                                        {
                                            menuPig.spriteRotation += 0.1f;
                                        }

                                    if ((newState.IsKeyUp(Keys.Right) && !currentGamePadState.IsConnected) ||
                                        (currentGamePadState.IsConnected && currentGamePadState.ThumbSticks.Left.X < 0.1f))
                                    {
                                        if (menuPig.spriteRotation > 0.0f)
                                        {
                                            menuPig.spriteRotation -= 0.1f;
                                        }
                                    }

                                    if (newState.IsKeyDown(Keys.Right) && newState.IsKeyDown(Keys.Left))
                                    {
                                        if (menuPig.spriteRotation > 0.0f)
                                        {
                                            menuPig.spriteRotation -= 0.1f;
                                        }

                                        if (menuPig.spriteRotation < 0.0f)
                                        {
                                            menuPig.spriteRotation += 0.1f;
                                        }
                                    }
                                }

                                #region Select and Cancel Button Events
                                // Town screen control flow goes here:
                                if (TownBackground.MenuState != TownBackground.EMenuState.eBase)
                                {
                                    // Key Select
                                    if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                                        (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                                    {
                                        int nReturn = 100;
                                        if ((TownBackground.MenuState == TownBackground.EMenuState.eGardenMenu &&
                                            !TownBackground.m_curMapLocation.bGardenLocked) ||
                                            TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu ||
                                            TownBackground.MenuState == TownBackground.EMenuState.ePreHiveMenu ||
                                            (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu &&
                                                (TownMapScreen.m_DressUpMenu.m_DressUpItems[TownMapScreen.m_DressUpMenu.m_nMenuSelection].m_eItemStatus == DressUpMenu.DressUpItem.EItemStatus.ePurchased)) ||
                                            TownBackground.MenuState == TownBackground.EMenuState.eControlScreen
                                                )
                                        {
                                            sfxBank.PlayCue("ButtonSelect");
                                        }

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu && TownMapScreen.m_DressUpMenu.m_DressUpItems[TownMapScreen.m_DressUpMenu.m_nMenuSelection].m_eItemStatus == DressUpMenu.DressUpItem.EItemStatus.eUnlocked
                                            && TownBackground.nTotalMoney > TownMapScreen.m_DressUpMenu.m_DressUpItems[TownMapScreen.m_DressUpMenu.m_nMenuSelection].m_fItemCost)
                                        {
                                            sfxBank.PlayCue("CoinDrop1");
                                        }

                                        TownMapScreen.HandleSelect(ref nReturn);

                                        // Do the "quit" functionality only on the Xbox.
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu)
                                        {
                                            if (Guide.IsTrialMode && TownMapScreen.m_HiveMenu.m_nMenuSelection == 5 || !Guide.IsTrialMode && TownMapScreen.m_HiveMenu.m_nMenuSelection == 4)
                                            {
                                                if (device != null)
                                                {
                                                    if (device.IsConnected)
                                                    {
                                                        TownMapScreen.Save(ref saveData);
                                                        Save(device, saveData, 0);
                                                    }
                                                }
                                                this.Exit();
                                            }
                                        }

                                        if (nReturn != 100)
                                        {
                                            gameLevel = nReturn;
                                            stateTransition = true;
                                            ScreenFade.Begin(GameState.Game, FadeType.FadeOut, 1.0f, musicVolume);
                                            sfxBank.PlayCue("ButtonSelect");
                                        }

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            TownMapScreen.m_SoundOptionsMenu.m_nMusicVolume = (int)System.Math.Round(musicVolume * 10.0f);
                                            TownMapScreen.m_SoundOptionsMenu.m_nSFXVolume = (int)System.Math.Round(sfxVolume * 10.0f);
                                            TownMapScreen.m_SoundOptionsMenu.texMusicSlider.SpritePosition.X =
                                                TownMapScreen.m_SoundOptionsMenu.vMusicSliderPosX +
                                                    (TownMapScreen.m_SoundOptionsMenu.fSliderIncrement * TownMapScreen.m_SoundOptionsMenu.m_nMusicVolume);
                                            TownMapScreen.m_SoundOptionsMenu.texFXSlider.SpritePosition.X =
                                                TownMapScreen.m_SoundOptionsMenu.vSFXSliderPosX +
                                                   (TownMapScreen.m_SoundOptionsMenu.fSliderIncrement * TownMapScreen.m_SoundOptionsMenu.m_nSFXVolume);
                                        }
                                    }

                                    // Key Cancel
                                    if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                                        (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                                    {
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu || TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            if (device != null)
                                            {
                                                if (device.IsConnected)
                                                {
                                                    TownMapScreen.Save(ref saveData);
                                                    Save(device, saveData, 0);
                                                }
                                            }
                                        }

                                        TownMapScreen.HandleCancel();
                                    }
                                }
                                #endregion

                                #region SuccessNoise Events
                                // Changes noise on success events
                                // Town screen control flow goes here:
                                if (TownBackground.MenuState == TownBackground.EMenuState.eMapLocation ||
                                    TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu ||
                                    TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu
                                    || TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                {
                                    // Day Night Toggle Test
                                    if ((currentGamePadState.Buttons.Y == ButtonState.Released && previousGamePadState.Buttons.Y == ButtonState.Pressed))
                                    {
                                        TownMapScreen.HandleDayNightToggle();
                                        isNightTime = !isNightTime;
                                        sfxBank.PlayCue("ButtonSwitch");
                                    }



                                    // Key Up
                                    if ((newState.IsKeyDown(Keys.Up) && !oldState.IsKeyDown(Keys.Up)) ||
                                        (currentGamePadState.DPad.Up == ButtonState.Pressed && previousGamePadState.DPad.Up == ButtonState.Released) ||
                                        (currentGamePadState.ThumbSticks.Left.Y > 0.4 && previousGamePadState.ThumbSticks.Left.Y < 0.4))
                                    {
                                        int nPrevSelection = 0;
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eMapLocation)
                                        {
                                            nPrevSelection = TownMapScreen.m_MapLocationMenu.m_nMenuSelection;
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_HiveMenu.m_nMenuSelection;
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection;
                                        }

                                        TownMapScreen.HandleUp();

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eMapLocation)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_MapLocationMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_HiveMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                    }

                                    // Key Down
                                    if ((newState.IsKeyDown(Keys.Down) && !oldState.IsKeyDown(Keys.Down)) ||
                                        (currentGamePadState.DPad.Down == ButtonState.Pressed && previousGamePadState.DPad.Down == ButtonState.Released) ||
                                        (currentGamePadState.ThumbSticks.Left.Y < -0.4 && previousGamePadState.ThumbSticks.Left.Y > -0.4))
                                    {
                                        int nPrevSelection = 0;
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eMapLocation)
                                        {
                                            nPrevSelection = TownMapScreen.m_MapLocationMenu.m_nMenuSelection;
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_HiveMenu.m_nMenuSelection;
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection;
                                        }

                                        TownMapScreen.HandleDown();

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eMapLocation)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_MapLocationMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eHiveMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_HiveMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection)
                                                sfxBank.PlayCue("ButtonSwitch");
                                        }
                                    }

                                    // Key Left
                                    if ((newState.IsKeyDown(Keys.Left) && !oldState.IsKeyDown(Keys.Left)) ||
                                        (currentGamePadState.DPad.Left == ButtonState.Pressed && previousGamePadState.DPad.Left == ButtonState.Released) ||
                                        (currentGamePadState.ThumbSticks.Left.X < -0.4 && previousGamePadState.ThumbSticks.Left.X > -0.4))
                                    {
                                        int nPrevSelection = 0;
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_DressUpMenu.m_nMenuSelection;
                                        }

                                        TownMapScreen.HandleLeft();

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            // Music option
                                            if (TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection == 0)
                                            {
                                                if (musicVolume > 0.1f)
                                                {
                                                    musicVolume -= 0.1f;
                                                }
                                                else
                                                    musicVolume = 0.0f;

                                                // Save audio to current profile
                                                saveData.musicvolume = musicVolume;
                                            }
                                            // Sfx option
                                            if (TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection == 1)
                                            {
                                                if (sfxVolume > 0.1f)
                                                {
                                                    sfxVolume -= 0.1f;
                                                }
                                                else
                                                    sfxVolume = 0.0f;

                                                // Save sfx volume to the current profile
                                                saveData.sfxvolume = sfxVolume;
                                            }
                                            sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        // Dress Up Keys
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_DressUpMenu.m_nMenuSelection)
                                            {
                                                sfxBank.PlayCue("ButtonSwitch");
                                            }
                                        }
                                    }

                                    // Key Right
                                    if ((newState.IsKeyDown(Keys.Right) && !oldState.IsKeyDown(Keys.Right)) ||
                                        (currentGamePadState.DPad.Right == ButtonState.Pressed && previousGamePadState.DPad.Right == ButtonState.Released) ||
                                        (currentGamePadState.ThumbSticks.Left.X > 0.4 && previousGamePadState.ThumbSticks.Left.X < 0.4))
                                    {
                                        int nPrevSelection = 0;
                                        if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                        {
                                            nPrevSelection = TownMapScreen.m_DressUpMenu.m_nMenuSelection;
                                        }

                                        TownMapScreen.HandleRight();

                                        if (TownBackground.MenuState == TownBackground.EMenuState.eSoundOptionsMenu)
                                        {
                                            // Music option
                                            if (TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection == 0)
                                            {
                                                if (musicVolume < 1.0f)
                                                {
                                                    musicVolume += 0.1f;
                                                }
                                                else
                                                    musicVolume = 1.0f;

                                                // Save audio to current profile
                                                saveData.musicvolume = musicVolume;
                                            }
                                            // Sfx option
                                            if (TownMapScreen.m_SoundOptionsMenu.m_nMenuSelection == 1)
                                            {
                                                if (sfxVolume < 1.0f)
                                                {
                                                    sfxVolume += 0.1f;
                                                }
                                                else
                                                    sfxVolume = 1.0f;

                                                // Save sfx volume to the current profile
                                                saveData.sfxvolume = sfxVolume;
                                            }
                                            sfxBank.PlayCue("ButtonSwitch");
                                        }
                                        // Dress Up Keys
                                        else if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                        {
                                            if (nPrevSelection != TownMapScreen.m_DressUpMenu.m_nMenuSelection)
                                            {
                                                sfxBank.PlayCue("ButtonSwitch");
                                            }
                                        }
                                    }

                                    // Dress Up Grid Boost
                                    if (currentGamePadState.ThumbSticks.Left.X > 0.4)
                                    {
                                        MenuTickWaitTimerRight.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                        if (MenuTickWaitTimerRight.IsDone)
                                        {
                                            MenuTickTimerRight.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                            if (MenuTickTimerRight.IsDone)
                                            {
                                                if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                                {
                                                    TownMapScreen.HandleRight();
                                                    MenuTickTimerRight.Reset();
                                                    sfxBank.PlayCue("ButtonSwitch");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MenuTickTimerRight.Reset();
                                        MenuTickWaitTimerRight.Reset();
                                    }

                                    if (currentGamePadState.ThumbSticks.Left.X < -0.4)
                                    {
                                        MenuTickWaitTimerLeft.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                        if (MenuTickWaitTimerLeft.IsDone)
                                        {

                                            MenuTickTimerLeft.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                                            if (MenuTickTimerLeft.IsDone)
                                            {
                                                if (TownBackground.MenuState == TownBackground.EMenuState.eDressUpMenu)
                                                {
                                                    TownMapScreen.HandleLeft();
                                                    MenuTickTimerLeft.Reset();
                                                    sfxBank.PlayCue("ButtonSwitch");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MenuTickTimerLeft.Reset();
                                        MenuTickWaitTimerLeft.Reset();
                                    }

                                }
                                #endregion

                            }
                        }
                    }

                    // Actual Pause menu goes here:
                    if (gameState == GameState.Game && paused)
                    {
                        // Pause Select
                        if ((newState.IsKeyDown(Keys.Enter) && !oldState.IsKeyDown(Keys.Enter)) ||
                            (currentGamePadState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released))
                        {

                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eBasePause)
                            {
                                sfxBank.PlayCue("ButtonSelect");

                                if (PauseMenu.m_nMenuSelection == 0) paused = false;

                                PauseMenu.HandleSelect();
                            }
                            else if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eControlScreen)
                            {
                                sfxBank.PlayCue("ButtonSelect");
                                PauseMenu.m_ControlScreen.HandleSelect();

                                if (PauseMenu.m_ControlScreen.nPage >= 6)
                                {
                                    PauseMenu.m_ControlScreen.nPage = 0;
                                    PauseMenu.HandleCancel();
                                }
                            }

                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eBasePause)
                            {

                                if ((Guide.IsTrialMode && PauseMenu.m_nMenuSelection == 4) ||
                                    (!Guide.IsTrialMode && PauseMenu.m_nMenuSelection == 3))
                                {
                                    // Go back to Overworld
                                    ScreenFade.Begin(GameState.Town, FadeType.FadeOut, 1.0f, musicVolume);
                                }
                            }
                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eSoundOptionsMenu)
                            {
                                PauseMenu.m_SoundOptionsMenu.m_nMusicVolume = (int)System.Math.Round(musicVolume * 10.0f);
                                PauseMenu.m_SoundOptionsMenu.m_nSFXVolume = (int)System.Math.Round(sfxVolume * 10.0f);
                                PauseMenu.m_SoundOptionsMenu.texMusicSlider.SpritePosition.X =
                                    this.PauseMenu.m_SoundOptionsMenu.vMusicSliderPosX +
                                        (this.PauseMenu.m_SoundOptionsMenu.fSliderIncrement * this.PauseMenu.m_SoundOptionsMenu.m_nMusicVolume);
                                this.PauseMenu.m_SoundOptionsMenu.texFXSlider.SpritePosition.X =
                                    this.PauseMenu.m_SoundOptionsMenu.vSFXSliderPosX +
                                       (this.PauseMenu.m_SoundOptionsMenu.fSliderIncrement * this.PauseMenu.m_SoundOptionsMenu.m_nSFXVolume);
                            }
                        }
                        // Key Cancel
                        if ((newState.IsKeyDown(Keys.Back) && oldState.IsKeyUp(Keys.Back)) ||
                            (currentGamePadState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released))
                        {
                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eBasePause)
                                paused = false;

                            PauseMenu.HandleCancel();
                        }
                        if (newState.IsKeyDown(Keys.Up) && !oldState.IsKeyDown(Keys.Up) ||
                            currentGamePadState.DPad.Up == ButtonState.Pressed && previousGamePadState.DPad.Up == ButtonState.Released ||
                            currentGamePadState.ThumbSticks.Left.Y > 0.4 && previousGamePadState.ThumbSticks.Left.Y < 0.4)
                        {
                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eBasePause && PauseMenu.m_nMenuSelection > 0
                                || BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eSoundOptionsMenu && PauseMenu.m_SoundOptionsMenu.m_nMenuSelection > 0)
                            {
                                sfxBank.PlayCue("ButtonSwitch");
                            }
                            PauseMenu.HandleUp();
                        }
                        if (newState.IsKeyDown(Keys.Down) && !oldState.IsKeyDown(Keys.Down) ||
                            currentGamePadState.DPad.Down == ButtonState.Pressed && previousGamePadState.DPad.Down == ButtonState.Released ||
                            currentGamePadState.ThumbSticks.Left.Y < -0.4 && previousGamePadState.ThumbSticks.Left.Y > -0.4)
                        {
                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eBasePause && PauseMenu.m_nMenuSelection < 3 ||
                                BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eSoundOptionsMenu && PauseMenu.m_SoundOptionsMenu.m_nMenuSelection < 1)
                            {
                                sfxBank.PlayCue("ButtonSwitch");
                            }
                            PauseMenu.HandleDown();
                        }
                        if (newState.IsKeyDown(Keys.Left) && !oldState.IsKeyDown(Keys.Left) ||
                            currentGamePadState.DPad.Left == ButtonState.Pressed && previousGamePadState.DPad.Left == ButtonState.Released ||
                            currentGamePadState.ThumbSticks.Left.X < -0.4 && previousGamePadState.ThumbSticks.Left.X > -0.4)
                        {
                            PauseMenu.HandleLeft();

                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eSoundOptionsMenu)
                            {
                                // Music option
                                if (PauseMenu.m_SoundOptionsMenu.m_nMenuSelection == 0)
                                {
                                    if (musicVolume > 0.1f)
                                    {
                                        musicVolume -= 0.1f;
                                    }
                                    else
                                        musicVolume = 0.0f;

                                    // Save audio to current profile
                                    saveData.musicvolume = musicVolume;
                                }
                                // Sfx option
                                if (PauseMenu.m_SoundOptionsMenu.m_nMenuSelection == 1)
                                {
                                    if (sfxVolume > 0.1f)
                                    {
                                        sfxVolume -= 0.1f;
                                    }
                                    else
                                        sfxVolume = 0.0f;

                                    // Save sfx volume to the current profile
                                    saveData.sfxvolume = sfxVolume;
                                }
                                sfxBank.PlayCue("ButtonSwitch");
                            }
                        }
                        if (newState.IsKeyDown(Keys.Right) && !oldState.IsKeyDown(Keys.Right) ||
                            currentGamePadState.DPad.Right == ButtonState.Pressed && previousGamePadState.DPad.Right == ButtonState.Released ||
                            currentGamePadState.ThumbSticks.Left.X > 0.4 && previousGamePadState.ThumbSticks.Left.X < 0.4)
                        {
                            PauseMenu.HandleRight();

                            if (BumbleGame.PauseMenu.MenuState == BumbleGame.PauseMenu.EMenuState.eSoundOptionsMenu)
                            {
                                // Music option
                                if (PauseMenu.m_SoundOptionsMenu.m_nMenuSelection == 0)
                                {
                                    if (musicVolume < 1.0f)
                                    {
                                        musicVolume += 0.1f;
                                    }
                                    else
                                        musicVolume = 1.0f;

                                    // Save audio to current profile
                                    saveData.musicvolume = musicVolume;
                                }
                                // Sfx option
                                if (PauseMenu.m_SoundOptionsMenu.m_nMenuSelection == 1)
                                {
                                    if (sfxVolume < 1.0f)
                                    {
                                        sfxVolume += 0.1f;
                                    }
                                    else
                                        sfxVolume = 1.0f;

                                    // Save sfx volume to the current profile
                                    saveData.sfxvolume = sfxVolume;
                                }
                                sfxBank.PlayCue("ButtonSwitch");
                            }
                        }
                    }

                    //Dress Up Count
                    bIsDressUpItemEquipped = false;

                    nIndexOfEquippedDressUpItem = 0;
                    for (int i = 0; i < (int)DressUpMenu.EDressUpItems.eNumItems; i++)
                    {
                        if (TownMapScreen.m_DressUpMenu.m_DressUpItems[i].m_bEquipped)
                        {
                            bIsDressUpItemEquipped = true;
                            nIndexOfEquippedDressUpItem = i;
                        }
                    }

                    if (bIsDressUpItemEquipped)
                    {
                        if (gameState == GameState.Town)
                        {
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpritePosition.X = menuPig.BumbleBody.SpritePosition.X;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpritePosition.Y = menuPig.BumbleBody.SpritePosition.Y - 3.0f;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpriteRotation = menuPig.spriteRotation;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpriteScale = menuPig.spriteScale;
                        }
                        else if (gameState == GameState.Game)
                        {
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpritePosition.X = Bumblepig.BumbleBody.SpritePosition.X;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpritePosition.Y = Bumblepig.BumbleBody.SpritePosition.Y - 3.0f;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpriteRotation = Bumblepig.spriteRotation;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpriteScale = Bumblepig.spriteScale;

                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_HUD_image.SpritePosition = TestLevel.SidePig.SpritePosition;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_HUD_image.SpriteRotation = TestLevel.SidePig.SpriteRotation;
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_HUD_image.SpriteScale = TestLevel.SidePig.SpriteScale;
                        }
                    }
                }
            }

            // Remember, every other statement needs these lines of code
            oldState = newState;
            previousGamePadState = currentGamePadState;

            for (int i = 0; i < 4; i++)
            {
                previousGPStates[i] = gpStates[i];
            }
        }
    }
}
