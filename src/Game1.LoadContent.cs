#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#if !WINDOWS && !XBOX
using MonoTouch.UIKit;
#endif
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
#endregion

namespace BumbleGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void LoadContent()
        {
            titleSafeTex = new Texture2D(graphics.GraphicsDevice, 1, 1);
            titleSafeTex.SetData<Color>(new Color[] { Color.White });

            lightEffect = globalContent.Load<Effect>("light");
            mask = globalContent.Load<Effect>("mask");
            
            PoofCloudTex = globalContent.Load<Texture2D>("Images/swirl_cloud");
            FlowerCloudTex = globalContent.Load<Texture2D>("Images/results_white");

            PoofParticle.cloud_texture = FlowerCloudTex;
            FloatingMenuBits = new MenuFloatyBitManager(12, 30, 200, 0.1f, 5, 25000);
            MenuFloatyBit1 = globalContent.Load<Texture2D>("Images/no_swirl_cloud");
            FloatingMenuBits.Load(MenuFloatyBit1);
            FloatingMenuBits2 = new MenuFloatyBitManager(3, 0, 255, 0.45f, 15, 20000);
            MenuFloatyBit2 = globalContent.Load<Texture2D>("Images/leaf");
            FloatingMenuBits2.Load(MenuFloatyBit2);


            font = globalContent.Load<SpriteFont>("ArialBlack");
            TutorialPostHelpTex = globalContent.Load<Texture2D>("Images/menu/message_tutorial");
            TutorialPostHelpRec = new Rectangle(400, 200, TutorialPostHelpTex.Width, TutorialPostHelpTex.Height);

            viewport = graphics.GraphicsDevice.Viewport;

            viewport.Height = 720;
            viewport.Width = 1280;

            globalBatch = new SpriteBatch(graphics.GraphicsDevice);
            sprite = new SpriteBatch(graphics.GraphicsDevice);
            sprite2 = new SpriteBatch(graphics.GraphicsDevice);
            sprite3 = new SpriteBatch(graphics.GraphicsDevice);
            sprite4 = new SpriteBatch(graphics.GraphicsDevice);

            if (gameState == GameState.Menu)
            {
                MainMenu.LoadMenu(graphics, menuContent, viewport);
                musicCue = musicBank.GetCue("BumbleMainMenu");
                stateTransition = true;
            }

            lightorb =  globalContent.Load<Texture2D>("Images/light_orb");
            darkFilter = globalContent.Load<Texture2D>("Images/blackfilter");

            for (int i = 0; i < 50; i++)
            {
                //Note these will be replaced when the render texture is actually rendered to.
                texturedRenderedToList.Add(new Texture2D(graphics.GraphicsDevice, 200, 200));

                renderTargetList.Add(new RenderTarget2D(graphics.GraphicsDevice, 200, 200));
            }
            TownMapScreen.LoadTownBackground(graphics, globalContent, viewport);
            menuPig.LoadPig(viewport, globalContent, graphics, new Vector2(550, 381));
            menuPig.spriteScale = .7f;
            this.PauseMenu.LoadPauseMenu(graphics, globalContent, viewport);

            flyWings = globalContent.Load<Texture2D>("Images/Enemies/bug_fly_wing_3of8");
            DangerGlowCircle = globalContent.Load<Texture2D>("Images/Enemies/DangerGlowCircle");
            DangerGlowOval = globalContent.Load<Texture2D>("Images/Enemies/DangerGlowOval");
            FrogTongue = globalContent.Load<Texture2D>("Images/Enemies/frogT");
            FFWings = globalContent.Load<Texture2D>("Images/Enemies/bug_firefly_wingstrip");
            FFButtstrip = globalContent.Load<Texture2D>("Images/Enemies/bug_firefly_buttstrip");
            FFTwinkleStrip = globalContent.Load<Texture2D>("Images/Enemies/bug_firefly_twinklestrip");
            PollenGlowTex = globalContent.Load<Texture2D>("Images/pollen_glow");
            PollenBallTex = globalContent.Load<Texture2D>("Images/pollen_balls");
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

			levelTextures.texblueFlowerFemale = globalContent.Load<Texture2D>("Images/Flowers/flower_blue01");	
            levelTextures.texblueFlowerMale = globalContent.Load<Texture2D>("Images/Flowers/flowerm_blue01");	
            levelTextures.texblueFlowerPollenatedBlue = globalContent.Load<Texture2D>("Images/Flowers/flower_blue01_polblue");	
            levelTextures.texblueFlowerPollenatedPurple = globalContent.Load<Texture2D>("Images/Flowers/flower_blue01_polpurple");	
            levelTextures.texblueFlowerPollenatedGreen = globalContent.Load<Texture2D>("Images/Flowers/flower_blue01_polgreen");	
            levelTextures.texredFlowerFemale = globalContent.Load<Texture2D>("Images/Flowers/flower_red01");	
            levelTextures.texredFlowerMale = globalContent.Load<Texture2D>("Images/Flowers/flowerm_red01");	
            levelTextures.texredFlowerPollenatedRed = globalContent.Load<Texture2D>("Images/Flowers/flower_red01_polred");	
            levelTextures.texredFlowerPollenatedPurple = globalContent.Load<Texture2D>("Images/Flowers/flower_red01_polpurple");	
            levelTextures.texredFlowerPollenatedOrange = globalContent.Load<Texture2D>("Images/Flowers/flower_red01_polorange");	
            levelTextures.texyellowFlowerFemale = globalContent.Load<Texture2D>("Images/Flowers/flower_yellow01");	
            levelTextures.texyellowFlowerMale = globalContent.Load<Texture2D>("Images/Flowers/flowerm_yellow01");	
            levelTextures.texyellowFlowerPollenatedYellow = globalContent.Load<Texture2D>("Images/Flowers/flower_yellow01_polyellow");	
            levelTextures.texyellowFlowerPollenatedOrange = globalContent.Load<Texture2D>("Images/Flowers/flower_yellow01_polorange");	
            levelTextures.texyellowFlowerPollenatedGreen = globalContent.Load<Texture2D>("Images/Flowers/flower_yellow01_polgreen");
            levelTextures.texStem = globalContent.Load<Texture2D>("Images/Flowers/stem");
            levelTextures.texOneCent = globalContent.Load<Texture2D>("Images/centone"); 
            levelTextures.texFiveCents = globalContent.Load<Texture2D>("Images/centfive");
            levelTextures.texTenCents = globalContent.Load<Texture2D>("Images/centten");
            levelTextures.texTwentyfiveCents = globalContent.Load<Texture2D>("Images/centtwentyfive");

            for (int i = 0; i < 500; i++)
            {
                Bug newBug = new Bug(viewport.Height, "fly", 60.000004f, graphics, globalContent, DangerGlowCircle, DangerGlowOval, flyWings, FFWings, FrogTongue, FFButtstrip, FFTwinkleStrip);
                //flies
                newBug.Load(graphics.GraphicsDevice, globalContent, flyWings, 8, 1, 12, 0, 2, true);
                
                BugList.Add(newBug);
            }
            for (int i = 0; i < 500; i++)
            {
                Flower newFlower = new Flower(viewport.Height, 0, true);
                newFlower.Load(graphics, globalContent,
                    levelTextures.texblueFlowerFemale,
                    levelTextures.texStem,
                    levelTextures.texOneCent,
                    levelTextures.texFiveCents,
                    levelTextures.texTenCents,
                    levelTextures.texTwentyfiveCents);
                newFlower.pollenatedFlowerBlue.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.blueFlowerPollenatedBlue,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerPurple.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.blueFlowerPollenatedPurple,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerGreen.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.blueFlowerPollenatedGreen,
                    1, 1, 1, 0, 0, false);
                FlowerListBlue.Add(newFlower);
            }
            for (int i = 0; i < 500; i++)
            {
                Flower newFlower = new Flower(viewport.Height, 1, true);
                newFlower.Load(graphics, globalContent,
                    levelTextures.texredFlowerFemale,
                    levelTextures.texStem,
                    levelTextures.texOneCent,
                    levelTextures.texFiveCents,
                    levelTextures.texTenCents,
                    levelTextures.texTwentyfiveCents);
                newFlower.pollenatedFlowerRed.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.redFlowerPollenatedRed,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerPurple.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.redFlowerPollenatedPurple,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerOrange.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.redFlowerPollenatedOrange,
                    1, 1, 1, 0, 0, false);
                FlowerListRed.Add(newFlower);
            }
            for (int i = 0; i < 500; i++)
            {
                Flower newFlower = new Flower(viewport.Height, 2, true);
                newFlower.Load(graphics, globalContent,
                    levelTextures.texyellowFlowerFemale,
                    levelTextures.texStem,
                    levelTextures.texOneCent,
                    levelTextures.texFiveCents,
                    levelTextures.texTenCents,
                    levelTextures.texTwentyfiveCents);
                newFlower.pollenatedFlowerYellow.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.yellowFlowerPollenatedYellow,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerGreen.Load(graphics.GraphicsDevice, globalContent, 
                    levelTextures.yellowFlowerPollenatedGreen,
                    1, 1, 1, 0, 0, false);
                newFlower.pollenatedFlowerOrange.Load(graphics.GraphicsDevice, globalContent,
                    levelTextures.yellowFlowerPollenatedOrange,
                    1, 1, 1, 0, 0, false);
                FlowerListYellow.Add(newFlower);
            }
            for (int i = 0; i < 500; i++)
            {
                PollenBall newPollen = new PollenBall();
                newPollen.Load(graphics.GraphicsDevice, globalContent, PollenBallTex, 4, 1, 1, 0, 0, false);
                PollenBallList.Add(newPollen);
            }
            for (int i = 0; i < 500; i++)
            {
                AnimatedTexture newPollenGlow = new AnimatedTexture();
                newPollenGlow.Load(graphics.GraphicsDevice, globalContent, PollenGlowTex, 4, 1, 1, 0, 0, false);
                PollenBallGlowList.Add(newPollenGlow);
            }

            //Splash Screen
            KindlingSplashScreenTex = globalContent.Load<Texture2D>("Images/menu/kindling_splashscreen");
            KindlingSplashTimer = 0;
            KindlingSplashTimeToStart = 4000;
            KindlingSplashTimeToAllowStart = 2000;
            KindlingSplashActive = true;
            KindlingSplashRec = new Rectangle(0, 0, KindlingSplashScreenTex.Width, KindlingSplashScreenTex.Height);

            //This is in the SFX bank, but really should be in some global sound effects file.
            sfxCue = sfxBank.GetCue("SplashScreen");
            sfxCue.Play();
            sfxCue2 = sfxBank.GetCue("PollenSparkle");
            //Start to loop just one cue, which I'm going to constantly be able to retweak the volume to get the results.
            sfxCueWingBuzz = sfxBank.GetCue("WingBuzz");
            sfxCueWingBuzz.Play();

            //flies
            sfxFlyWingBuzz = new List<Cue>(3);
            sfxFlyWingBuzz.Add(sfxBank.GetCue("WingBuzzFly1"));
            sfxFlyWingBuzz.Add(sfxBank.GetCue("WingBuzzFly2"));
            sfxFlyWingBuzz.Add(sfxBank.GetCue("WingBuzzFly3"));
            foreach (Cue cue in sfxFlyWingBuzz)
            {
                cue.Play();
            }
            bFlyWingBuzzTaken = new List<bool>(3);
            for (int i = 0; i < 3; i++)
            {
                bFlyWingBuzzTaken.Add(false);
            }
            fLowestFlyPos = new List<float>(3);
            for (int i = 0; i < 3; i++)
            {
                fLowestFlyPos.Add(0);
            }
            sFlyBuzzVars = new List<string>(3);
            sFlyBuzzVars.Add("Fly1BuzzVolume");
            sFlyBuzzVars.Add("Fly2BuzzVolume");
            sFlyBuzzVars.Add("Fly3BuzzVolume");
            //dragonflies
            sfxDragonflyWingBuzz = new List<Cue>(3);
            sfxDragonflyWingBuzz.Add(sfxBank.GetCue("WingBuzzDragonfly1"));
            sfxDragonflyWingBuzz.Add(sfxBank.GetCue("WingBuzzDragonfly2"));
            sfxDragonflyWingBuzz.Add(sfxBank.GetCue("WingBuzzDragonfly3"));
            foreach (Cue cue in sfxDragonflyWingBuzz)
            {
                cue.Play();
            }
            bDragonflyWingBuzzTaken = new List<bool>(3);
            for (int i = 0; i < 3; i++)
            {
                bDragonflyWingBuzzTaken.Add(false);
            }
            fLowestDragonflyPos = new List<float>(3);
            for (int i = 0; i < 3; i++)
            {
                fLowestDragonflyPos.Add(0);
            }
            sDragonflyBuzzVars = new List<string>(3);
            sDragonflyBuzzVars.Add("Dragonfly1BuzzVolume");
            sDragonflyBuzzVars.Add("Dragonfly2BuzzVolume");
            sDragonflyBuzzVars.Add("Dragonfly3BuzzVolume");
            //moths
            sfxMothFlap = new List<Cue>(3);
            sfxMothFlap.Add(sfxBank.GetCue("Flap_slowloop"));
            sfxMothFlap.Add(sfxBank.GetCue("Flap_slowloop2"));
            sfxMothFlap.Add(sfxBank.GetCue("Flap_slowloop3"));
            foreach (Cue cue in sfxMothFlap)
            {
                cue.Play();
            }
            bMothFlapTaken = new List<bool>(3);
            for (int i = 0; i < 3; i++)
            {
                bMothFlapTaken.Add(false);
            }
            fLowestMothPos = new List<float>(3);
            for (int i = 0; i < 3; i++)
            {
                fLowestMothPos.Add(0);
            }
            sMothFlapVars = new List<string>(3);
            sMothFlapVars.Add("MothFlap1Volume");
            sMothFlapVars.Add("MothFlap2Volume");
            sMothFlapVars.Add("MothFlap3Volume");

            GC.Collect();

        }
        protected override void UnloadContent()
        {
            menuContent.Unload();
            level1Content.Unload();
        }
	}
}
