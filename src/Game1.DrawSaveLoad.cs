using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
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
        
        /// <summary>
        /// Draws the splash screen, or draws the scene for the current gameState. At night, the
        /// game and town scenes go through an offscreen target and a light pass. The screen fade is
        /// always drawn last, on top of everything.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);



            //kindling splash draw
            if(KindlingSplashActive)
            {
                globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                globalBatch.Draw(KindlingSplashScreenTex, KindlingSplashRec, Color.White);
                globalBatch.End();

            }
            else
            {
                if (gameState == GameState.Menu)
                {
                    gSaturate = 255;

                    globalBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
                    //	town-background	

                    TownMapScreen.DrawTownBackground(globalBatch);

                    FloatingMenuBits.Draw(globalBatch);
                    FloatingMenuBits2.Draw(globalBatch);

                    MainMenu.DrawMenu(globalBatch);

                    globalBatch.End();
                }

                // Game and results drawing is skipped while stateTransition is set. The menu above
                // and the town below still draw during a transition.
                if (!stateTransition)
                {
                    #region GameStuff

                    if (gameState == GameState.Game)
                    {
                        // The game scene goes to renderTarget first. It reaches the back buffer
                        // only through the day or night pass below.
                        graphics.GraphicsDevice.SetRenderTarget(renderTarget);
                        gSaturate = 255;
                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

                        TestLevel.Draw(globalBatch, Bumblepig);

                        for (int j = 0; j < _cloud_list.Length; j++)
                        {
                            if (_cloud_list[j].active)
                            {
                                _cloud_list[j].draw(globalBatch);
                            }
                        }

                        if (bIsDressUpItemEquipped)
                        {
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.DrawFrame(globalBatch);
                        }
                        globalBatch.End();

                        //fire light pass
                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);

                        texturedRenderedTo = renderTarget;
                        texturedRenderedToFirespray = texturedRenderedTo;
                        texturedRenderedToKidHand = texturedRenderedTo;

                        textureRenderedToFullScreen = texturedRenderedTo;
                        int i = 0;

                        // Each light capture binds the next render target in renderTargetList, so
                        // the list must hold one more entry than the number of captures. Here that
                        // is the number of counted fireflies plus two.
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);

                        int lightTexIndex = 0;
                        for (int j = 0; j < TestLevel.BugList.Count; j++)
                        {
                            // Fireflies whose butt is still at the origin get no light crop. The
                            // night pass uses the same test so the two loops stay in step.
                            if ((TestLevel.BugList[j].isFireFly) && (TestLevel.BugList[j].fireflyButt.SpritePosition != Vector2.Zero))
                            {
                                // The crop starts 100 pixels up and left of the firefly's
                                // position. The night pass draws it back at the same offset, so it
                                // lands over the same place on screen.
                                preBugRec.X = (int)TestLevel.BugList[j].fireflyButt.SpritePosition.X - 100;
                                preBugRec.Y = (int)TestLevel.BugList[j].fireflyButt.SpritePosition.Y - 100;

                                sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                                sprite.Draw(texturedRenderedTo, Vector2.Zero, preBugRec, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                                sprite.End();

                                graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                                // Only the target is stored. Its contents remain valid until the
                                // next frame draws into it again.
                                texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                                lightTexIndex++;
                                i++;
                                graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                            }
                        }

                        PigRecTwo.X = (int)Bumblepig.spritePosition.X - 100;
                        PigRecTwo.Y = (int)Bumblepig.spritePosition.Y - 100;

                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, PigRecTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();
                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);


                        graphics.GraphicsDevice.SetRenderTarget(null);
                        #region Old light
                        if (isNightTime == false)
                        {
                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                            globalBatch.Draw(textureRenderedToFullScreen, Vector2.Zero, Color.White);

                            globalBatch.End();
                        }

                        // Night uses three passes. The scene is drawn through lightEffect with
                        // alpha taken from gSaturateNight, then darkFilter covers the screen, then
                        // the saved crops are drawn back through the light orb mask.
                        if (isNightTime)
                        {

                            //pass 1 - Apply technique.
                            gSaturate = gSaturateNight;
                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, lightEffect);

                            ColorFinalPassOne.A = (byte)gSaturate;

                            globalBatch.Draw(textureRenderedToFullScreen, Vector2.Zero, ColorFinalPassOne);

                            globalBatch.End();

                            //pass 2 - Fill the player light
                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                            globalBatch.Draw(darkFilter, Vector2.Zero, ScreenSizeRec, ColorFinalPassTwo);

                            globalBatch.End();

                            // The mask effect reads the light orb from texture slot 1. SpriteBatch
                            // binds only slot 0 (the sprite's own texture), so slot 1 must be set
                            // before the batch begins.
                            graphics.GraphicsDevice.Textures[1] = lightorb;
                            //pass 3 - Add the light orb glow to light the objects in the texture2d
                            sprite2.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, mask);

                            lightTexIndex = 0;
                            // This loop must skip exactly the fireflies the capture loop skipped,
                            // in the same order, so lightTexIndex picks each firefly's own crop.
                            for (int j = 0; j < TestLevel.BugList.Count; j++)
                            {
                                if ((TestLevel.BugList[j].isFireFly) && (TestLevel.BugList[j].fireflyButt.SpritePosition != Vector2.Zero))
                                {
                                    postBugVec.X = TestLevel.BugList[j].fireflyButt.SpritePosition.X - 100;
                                    postBugVec.Y = TestLevel.BugList[j].fireflyButt.SpritePosition.Y - 100;


                                    sprite2.Draw(texturedRenderedToList[lightTexIndex], postBugVec, postBugRec, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                                    lightTexIndex++;
                                }
                            }

                            PigVecOne.X = Bumblepig.spritePosition.X - 100;
                            PigVecOne.Y = Bumblepig.spritePosition.Y - 100;

                            sprite2.Draw(texturedRenderedToList[lightTexIndex], PigVecOne, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;

                            sprite2.End();
                            // gSaturate is put back to 255 so that draws later in the frame start
                            // from full value.
                            gSaturate = 255;
                        }
                        #endregion
                    }

                    if (gameState == GameState.Game)
                    {
                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                        TestLevel.DrawHUD(globalBatch);
                        if (bIsDressUpItemEquipped)
                        {
                            TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_HUD_image.DrawFrame(globalBatch);
                        }

                        if (TutorialShowingPostHelpPage)
                        {
                            globalBatch.Draw(TutorialPostHelpTex, TutorialPostHelpRec, Color.White);
                        }

                        // Only the first tutorial page not yet completed is shown. Once all six
                        // are complete, nothing is drawn even if TutorialShowingPage is set.
                        if (TutorialShowingPage)
                        {
                            if (!saveData.TutorialFirstComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage1(globalBatch);
                            }
                            else if (!saveData.TutorialSecondComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage2(globalBatch);
                            }
                            else if (!saveData.TutorialThirdComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage3(globalBatch);
                            }
                            else if (!saveData.TutorialFourthComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage4(globalBatch);
                            }
                            else if (!saveData.TutorialFifthComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage5(globalBatch);
                            }
                            else if (!saveData.TutorialSixthComplete)
                            {
                                TownMapScreen.m_ControlScreen.DrawPage6(globalBatch);
                            }
                        }

                        // The coin count is hidden while a fade-out is running and while a
                        // tutorial page covers the HUD.
                        if (!ScreenFade.Fade || ScreenFade.Type == FadeType.FadeIn)
                        {
                            if (!TutorialShowingPage)
                            {
                                // The coin text position is a fixed offset from SidePig, so the
                                // text moves with that sprite.
                                CoinsVec.X = TestLevel.SidePig.SpritePosition.X - 102;
                                CoinsVec.Y = TestLevel.SidePig.SpritePosition.Y - 21;
                                globalBatch.DrawString(font, Bumblepig.sCoinsString, CoinsVec, Color.Black, 0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
                            }
                        }

                        if (gameState == GameState.Game && paused == true)
                        {
                            PauseMenu.DrawPauseMenu(globalBatch);
                        }

                        globalBatch.End();
                    }
                    #endregion
                    #region ResultsStuff
                    if (gameState == GameState.Results)
                    {
                        if (isNightTime == false)
                        {
                            gSaturate = 255;
                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                            resultsScreen.DrawGarden(globalBatch);
                            globalBatch.End();
                        }

                        // The results garden uses the same dark overlay as the game, without the
                        // light crops.
                        if (isNightTime == true)
                        {
                            gSaturate = gSaturateNight;
                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, lightEffect);
                            resultsScreen.DrawGarden(globalBatch);
                            globalBatch.End();

                            globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                            globalBatch.Draw(darkFilter, Vector2.Zero, ColorFinalPassTwo);
                            globalBatch.End();
                        }

                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                        gSaturate = 255;
                        // DrawScore gets isNightTime, so the score screen can change its look at
                        // night.
                        resultsScreen.DrawScore(globalBatch, isNightTime);
                        globalBatch.End();
                    }
                    #endregion
                }
                #region Town
                if (gameState == GameState.Town)
                {
                    graphics.GraphicsDevice.SetRenderTarget(renderTarget);
                    gSaturate = 255;

                    //	town-background	
                    globalBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

                    TownMapScreen.DrawTownBackground(globalBatch);

                    menuPig.DrawPig(globalBatch, 0);

                    FloatingMenuBits.Draw(globalBatch);
                    FloatingMenuBits2.Draw(globalBatch);

                    for (int j = 0; j < _cloud_list.Length; j++)
                    {
                        if (_cloud_list[j].active)
                        {
                            _cloud_list[j].draw(globalBatch);
                        }
                    }
                    // Until the equipped item's avatar has a position, it is not drawn in town, so
                    // it never shows at the origin.
                    if (bIsDressUpItemEquipped && TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.SpritePosition != Vector2.Zero)
                    {
                        TownMapScreen.m_DressUpMenu.m_DressUpItems[nIndexOfEquippedDressUpItem].tex_Avatar_image.DrawFrame(globalBatch);
                    }

                    globalBatch.End();

                    #region LightTargets
                    graphics.GraphicsDevice.SetRenderTarget(voidTarget);

                    texturedRenderedTo = renderTarget;

                    textureRenderedToFullScreen = texturedRenderedTo;
                    int i = 0;

                    #region DrawOnce
                    // Town lights are captured in a fixed order: the pig, then the hive, then one
                    // crop for each unlocked level spot. Up to seven captures can happen, so
                    // renderTargetList needs at least eight entries.
                    graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);

                    sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                    #endregion
                    int lightTexIndex = 0;

                    #region Pig
                    TownRecPig.X = (int)menuPig.spritePosition.X - 100;
                    TownRecPig.Y = (int)menuPig.spritePosition.Y - 100;

                    sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecPig, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                    sprite.End();
                    #endregion

                    graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                    texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                    lightTexIndex++;
                    i++;

                    graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);


                    #region Hive
                    sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                    sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecHive, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                    sprite.End();
                    #endregion

                    graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                    texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                    lightTexIndex++;
                    i++;

                    graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);

                    #region LevelButts
                    // Location 0 has no garden lock check here, only the level lock. The other
                    // four locations need both the garden and its first level unlocked.
                    if(!TownMapScreen.MapLocations[0].CycleLevels[1][0].bLevelLocked)
                    {
                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecOne, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();

                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                    }

                    if (!TownMapScreen.MapLocations[1].bGardenLocked && !TownMapScreen.MapLocations[1].CycleLevels[1][0].bLevelLocked)
                    {
                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();

                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                    }

                    if (!TownMapScreen.MapLocations[2].bGardenLocked && !TownMapScreen.MapLocations[2].CycleLevels[1][0].bLevelLocked)
                    {
                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecThree, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();

                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                    }

                    if (!TownMapScreen.MapLocations[3].bGardenLocked && !TownMapScreen.MapLocations[3].CycleLevels[1][0].bLevelLocked)
                    {
                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecFour, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();

                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                    }

                    if (!TownMapScreen.MapLocations[4].bGardenLocked && !TownMapScreen.MapLocations[4].CycleLevels[1][0].bLevelLocked)
                    {
                        sprite.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        sprite.Draw(texturedRenderedTo, Vector2.Zero, TownRecFive, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                        sprite.End();

                        graphics.GraphicsDevice.SetRenderTarget(voidTarget);
                        texturedRenderedToList[lightTexIndex] = renderTargetList[i];
                        lightTexIndex++;
                        i++;
                        graphics.GraphicsDevice.SetRenderTarget(renderTargetList[i]);
                    }
                    #endregion

                    graphics.GraphicsDevice.SetRenderTarget(null);
                    #endregion

                    // draw the full screen only if day
                    if (!isNightTime)
                    {
                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        globalBatch.Draw(textureRenderedToFullScreen, Vector2.Zero, Color.White);

                        globalBatch.End();
                    }

                    //night scenario
                    if (isNightTime)
                    {

                        //pass 1 - Apply technique.
                        gSaturate = gSaturateNight;
                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, lightEffect);

                        ColorFinalPassOne.A = (byte)gSaturate;

                        globalBatch.Draw(textureRenderedToFullScreen, Vector2.Zero, ColorFinalPassOne);

                        globalBatch.End();

                        //pass 2 - Fill the player light
                        globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                        globalBatch.Draw(darkFilter, Vector2.Zero, ScreenSizeRec, ColorFinalPassTwo);

                        globalBatch.End();

                        graphics.GraphicsDevice.Textures[1] = lightorb;
                        //pass 3 - Add the light orb glow to light the objects in the texture2d
                        sprite2.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, mask);

                        lightTexIndex = 0;

                        PigVecOne.X = menuPig.spritePosition.X - 100;
                        PigVecOne.Y = menuPig.spritePosition.Y - 100;

                        sprite2.Draw(texturedRenderedToList[lightTexIndex], PigVecOne, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                        lightTexIndex++;

                        // The hive light uses the pig's source rectangle but is placed at the
                        // fixed TownVecHive position.
                        sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecHive, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                        lightTexIndex++;

                        // These unlock checks must match the capture checks above in order and
                        // condition. Otherwise lightTexIndex pairs a crop with the wrong spot on
                        // the map.
                        if (!TownMapScreen.MapLocations[0].CycleLevels[1][0].bLevelLocked)
                        {
                            sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecOneB, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;
                        }
                        if (!TownMapScreen.MapLocations[1].bGardenLocked && !TownMapScreen.MapLocations[1].CycleLevels[1][0].bLevelLocked)
                        {
                            sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecTwoB, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;
                        }
                        if (!TownMapScreen.MapLocations[2].bGardenLocked && !TownMapScreen.MapLocations[2].CycleLevels[1][0].bLevelLocked)
                        {
                            sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecThreeB, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;
                        }
                        if (!TownMapScreen.MapLocations[3].bGardenLocked && !TownMapScreen.MapLocations[3].CycleLevels[1][0].bLevelLocked)
                        {
                            sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecFourB, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;
                        }
                        if (!TownMapScreen.MapLocations[4].bGardenLocked && !TownMapScreen.MapLocations[4].CycleLevels[1][0].bLevelLocked)
                        {
                            sprite2.Draw(texturedRenderedToList[lightTexIndex], TownVecFiveB, TownRecPigTwo, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                            lightTexIndex++;
                        }

                        sprite2.End();

                        gSaturate = 255;
                    }
                }
                #endregion
                if (gameState == GameState.Town)
                {
                    globalBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                    TownMapScreen.DrawTownMenus(globalBatch, (float)gameTime.ElapsedGameTime.TotalSeconds);

                    globalBatch.End();
                }
            }

            ScreenFade.Draw(isNightTime);

            base.Draw(gameTime);
        }

  
   
        /// <summary>
        /// Adds score to the high score list and keeps the five highest, sorted descending, then
        /// writes gameData to savegame.xml. Any earlier file is replaced.
        /// </summary>
        public void Save(StorageDevice device, SaveGameData gameData, int score)
        {
            // With a null HiScore the score is not recorded, but the rest of gameData is still
            // written.
            if (gameData.HiScore != null)
            {
                gameData.HiScore.Add(score);
                // Sort then Reverse gives descending order. For example, [50,30,20,10,5] plus 40
                // becomes [50,40,30,20,10,5], and the loop then drops the 5.
                gameData.HiScore.Sort();
                gameData.HiScore.Reverse();

                // Counting down means RemoveAt never shifts an index the loop has yet to visit.
                // Every index of 5 or more is removed.
                for (int i = gameData.HiScore.Count; i > 0; i--)
                {                    
                    if (i > 5)
                    {                        
                        gameData.HiScore.RemoveAt(i - 1);
                    }
                }
            }
            var result = device.BeginOpenContainer("Bumblepig Saves", null, null);

            // Blocks until the storage container is open, so EndOpenContainer returns without
            // waiting.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();

            string filename = "savegame.xml";                        

            // The file is deleted first, so CreateFile always starts from an empty file.
            if (container.FileExists(filename))
                container.DeleteFile(filename);

            Stream stream = container.CreateFile(filename);

            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, gameData);

            stream.Close();
            container.Dispose();    
        }

        /// <summary>
        /// Returns the stored save. If no file exists yet, it returns defaults: five zero high
        /// scores, full volumes and no tutorials done.
        /// </summary>
        public SaveGameData Load(StorageDevice device)
        {
            SaveGameData data = new SaveGameData();
            data.HiScore = new List<int>();

            try
            {
                var result = device.BeginOpenContainer("Bumblepig Saves", null, null);

                result.AsyncWaitHandle.WaitOne();

                StorageContainer container = device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string filename = "savegame.xml";

                if (!container.FileExists(filename))
                {
                    //set up default savegame
                    for(int i = 0; i < 5;i++)
                    {
                        data.HiScore.Add(0);
                    }
                    data.MapLocations = TownMapScreen.MapLocations;
                    data.musicvolume = 1f;
                    data.sfxvolume = 1f;
                    data.TutorialFirstComplete = false;
                    data.TutorialSecondComplete = false;
                    data.TutorialThirdComplete = false;
                    data.TutorialFourthComplete = false;
                    data.TutorialFifthComplete = false;
                    data.TutorialSixthComplete = false;

                    container.Dispose(); //	safe	disposal	of	storage	container
                    return data;
                }

                Stream stream = container.OpenFile(filename, FileMode.Open);
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                XmlReaderSettings settings = new XmlReaderSettings();
                // A save file containing a DTD makes the reader throw. That exception lands in the
                // catch below.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(stream, settings);
                data = (SaveGameData)serializer.Deserialize(reader);

                reader.Close();
                stream.Close();
                container.Dispose();
            }
            catch
            {
                this.Exit();
            }

            return data;
        }

        /// <summary>
        /// Splits the file into lanes at each '.', ignoring spaces, tabs and line breaks.
        /// Characters after the last '.' are not returned. A file with no '.' gives an empty list,
        /// and ".." gives two empty lanes.
        /// </summary>
        public List< List<char>> levelLayout(string path)
        {
            //save each character within .txt, one lane per '.'
            List<char> row = new List<char>(); //lane of objects
            List<List<char>> lanes = new List<List<char>>(); //all lanes
            
            StreamReader read = new StreamReader(path);

            string fileText = read.ReadToEnd();

            read.Close();

            foreach (char c in fileText.ToCharArray())
            {
                if(c == ' ' || c == '\r' || c == '\n' || c == '\t')
                {
                    //Whitespace
                }
                else
                {
                    if(c == '.')
                    {
                        //end of lane
                        lanes.Add(row);//adds the lane
                        row = new List<char>();//New lane started
                    }
                    else
                    {
                        row.Add(c);
                    }                    
                }
            }

            return lanes;
        }



        public static bool CanPurchaseContent(PlayerIndex player)
        {
            // SignedInGamers gives null when no one is signed in at that index. The null check
            // makes the method return false in that case.
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            return (gamer != null) && gamer.Privileges.AllowPurchaseContent;
        }
    }//class
}
