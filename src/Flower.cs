/*
 * Models one flower in a world that scrolls down the screen. A male flower only sways and scrolls.
 * A female flower is pollinated when left or right particle positions hit its head; it then mixes
 * a cloud color, launches a coin that flies to a random spot near the top and is pulled into the
 * bumblepig body, and updates the shared rainbow and streak counters. The constructor builds
 * sprites and timers, Load must run next to attach textures and place the stem above the screen,
 * and the Reset method matching the flower's color reinitializes a used flower. Each frame a
 * caller runs the male or female UpdateFlower overload, and the flower draws itself through
 * DrawStem, DrawFlower and DrawCoins. Flower, pollen and cloud colors are small integer codes
 * shared by the update, scaling and drawing code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Mouse = Microsoft.Xna.Framework.Input.Mouse;

namespace BumbleGame
{
    /// <summary>
    /// The female path needs Load to have run while isFemale was true, because only then are the
    /// coin textures loaded and BigHitBox created; the male path uses only the head and stem.
    /// </summary>
    public class Flower
    {
        /// <summary>
        /// Screen height in pixels, used as the bottom edge: a head or stem counts as off screen
        /// once its Y passes this plus half a frame height, and a coin once it passes this plus a
        /// whole frame height.
        /// </summary>
        int screenheight;
        /// <summary>
        /// Score added to bumblepig.score when a coin is collected; the constructor and Reset
        /// methods only ever set it to 100.
        /// </summary>
        int points;
        /// <summary>
        /// Coin value passed to AddCoins, set from the confidence mode at pollination to 1, 5, 10
        /// or 25.
        /// </summary>
        int coins;
        /// <summary>
        /// Cloud color after mixing, in the codes of the DrawFlower switch: 0 blue, 1 red, 2
        /// yellow, 3 purple, 4 green, 5 orange.
        /// </summary>
        int pollenCloudColor;
        /// <summary>
        /// Pollen code taken from whichever side's particles hit the head; the mixing table reads
        /// it as 0 blue, 1 red, 2 yellow, since each flower color mixed with its own code gives its
        /// own cloud.
        /// </summary>
        int pollenColor;

        /// <summary>
        /// Flower color code, 0 blue, 1 red or 2 yellow; it decides which three cloud overlays the
        /// constructor creates and which Reset method fits this flower.
        /// </summary>
        public int color;

        /// <summary>
        /// Set on the frame of pollination and cleared once the switch on nConfidenceMode picks a
        /// coin and starts its flight.
        /// </summary>
        bool transition;
        bool isFemale;
        /// <summary>
        /// Direction flag shared by both sway methods: the male one flips it at the rotation
        /// limits, the female one each time RotationTimer finishes.
        /// </summary>
        bool isRotatingRight;

        /// <summary>
        /// Tint passed to Game1.spawn_cloud_puff, chosen to match the mixed cloud color; it stays
        /// white until a pollination sets it.
        /// </summary>
        Color PoofColor = Color.White;

        /// <summary>
        /// Which coin sprite is active. The switch on nConfidenceMode sets at most one of these per
        /// pollination, and the Reset methods clear all of them.
        /// </summary>
        bool isPenny;
        bool isNickel;
        bool isDime;
        bool isQuarter;

        /// <summary>
        /// Set on the first particle hit and kept until a Reset method runs; it gates hit testing,
        /// the coin logic, overlay scaling and drawing, and coin drawing.
        /// </summary>
        public bool pollenated;
        public bool pollenGone;
        public bool occupied;
        /// <summary>
        /// Cleared when the flower leaves the bottom or its coin is missed; DrawFlower then skips
        /// both head and overlay.
        /// </summary>
        public bool isVisible;

        /// <summary>
        /// Set once the coin is collected or scrolls off the bottom; it stops all coin movement,
        /// pickup checks and coin drawing.
        /// </summary>
        public bool isDepositFinished;

        /// <summary>
        /// Coin sprites for 1, 5, 10 and 25. Every flower creates them, but Load loads them only
        /// for females; they start at scale 0 and ScaleUpPollenatedFX grows them.
        /// </summary>
        public AnimatedTexture plusOne;
        public AnimatedTexture plusFive;
        public AnimatedTexture plusTen;
        public AnimatedTexture plusTwentyfive;

        //male
        public AnimatedTexture flower;
        /// <summary>
        /// The stem carries the scroll: each update adds scrollY to the stem and the head, and the
        /// head copies the stem's X, so the two stay aligned.
        /// </summary>
        public AnimatedTexture stem;

        //female
        public AnimatedTexture pollenatedFlowerRed;
        /// <summary>
        /// Cloud overlays drawn under the head after pollination; only the three a flower's color
        /// can produce are created, and the others stay null.
        /// </summary>
        public AnimatedTexture pollenatedFlowerBlue;
        public AnimatedTexture pollenatedFlowerYellow;
        public AnimatedTexture pollenatedFlowerPurple;
        public AnimatedTexture pollenatedFlowerGreen;
        public AnimatedTexture pollenatedFlowerOrange;

        /// <summary>
        /// Female-only box reaching one eighth of a frame's width and height on each side of the
        /// head position, e.g. a 256 by 256 frame gives a 64 by 64 box; the female update
        /// recomputes it every call.
        /// </summary>
        public HitBox2D BigHitBox;

        /// <summary>Create the flower</summary>        
        public Flower(int height, int nColor, bool female)
        {
            //allow catch
            RotationTimer = new GameTimer();
            // Length of one female sway swing; RotateFlowerFemale reverses the swing direction
            // each time this runs out.
            RotationTimer.Duration = 700;
            //coin collect
            CollectionTimer = new GameTimer();
            // Length of the pull that draws a coin into the bumblepig body once the coin comes
            // within range.
            CollectionTimer.Duration = 500;

            //positioning
            screenheight = height;
            
            //states
            pollenated = false;                    
            // Defaults of a penny worth 100 points; coins is overwritten from the confidence mode
            // at pollination.
            coins = 1;
            points = 100;
            occupied = false;
            pollenGone = false;
            isVisible = true;            
            isFemale = female;
            transition = false;
            isRotatingRight = true; //male only


            #region animatedTexture
            // Cloud and pollen codes start at 0, but they are only read for scaling and drawing
            // after a pollination has set them.
            color = nColor;
            pollenCloudColor = 0;
            pollenColor = 0;

            //don't need this for males
            if (nColor == 0) //blue
            {
                // Blue mixes into blue, purple or green, so only those overlays exist. Scale 0
                // hides them until ScaleUpPollenatedFX grows the one in use. A color outside 0 to
                // 2 creates no overlays.
                pollenatedFlowerBlue = new AnimatedTexture();
                pollenatedFlowerBlue.SpriteScale = 0f;
                pollenatedFlowerPurple = new AnimatedTexture();
                pollenatedFlowerPurple.SpriteScale = 0f;
                pollenatedFlowerGreen = new AnimatedTexture();
                pollenatedFlowerGreen.SpriteScale = 0f;
            }
            if (nColor == 1) //red
            {
                // Red mixes into red, orange or purple.
                pollenatedFlowerRed = new AnimatedTexture();
                pollenatedFlowerRed.SpriteScale = 0f;
                pollenatedFlowerOrange = new AnimatedTexture();
                pollenatedFlowerOrange.SpriteScale = 0f;
                pollenatedFlowerPurple = new AnimatedTexture();
                pollenatedFlowerPurple.SpriteScale = 0f;
            }
            if (nColor == 2) //yellow
            {
                // Yellow mixes into yellow, orange or green.
                pollenatedFlowerYellow = new AnimatedTexture();
                pollenatedFlowerYellow.SpriteScale = 0f;
                pollenatedFlowerOrange = new AnimatedTexture();
                pollenatedFlowerOrange.SpriteScale = 0f;
                pollenatedFlowerGreen = new AnimatedTexture();
                pollenatedFlowerGreen.SpriteScale = 0f;
            }

            plusOne = new AnimatedTexture();
            plusFive = new AnimatedTexture();
            plusTen = new AnimatedTexture();
            plusTwentyfive = new AnimatedTexture();

            flower = new AnimatedTexture();
            stem = new AnimatedTexture();                                   

            isPenny = false;
            isNickel = false;
            isDime = false;
            isQuarter = false;

            isDepositFinished = false;
            #endregion
            _respawning = false;
            // Each tangent component is randomly +1 or -1 and fixed for this flower's lifetime, so
            // every coin flight from this flower bends the same way along its Hermite curve.
            _src_tangent = new Vector2(Game1.rand.NextDouble() > 0.5 ? 1 : -1, Game1.rand.NextDouble() > 0.5 ? 1 : -1);
            _dst_tangent = new Vector2(Game1.rand.NextDouble() > 0.5 ? 1 : -1, Game1.rand.NextDouble() > 0.5 ? 1 : -1);
            // These endpoints only hold a value until respawn_at sets the real ones; Load has not
            // run yet, so the head's position is still its initial one.
            _source = flower.SpritePosition;
            _destination = flower.SpritePosition;
            _getting_collected = false;
            _collection_speed = 1;
        }

        /// <summary>Load the sprites</summary>        
        public void Load(GraphicsDeviceManager graphics, ContentManager content, Texture2D flowerImage, Texture2D stemImage, Texture2D oneCent, Texture2D fiveCents, Texture2D tenCents, Texture2D twentyfiveCents)
        {
            // Must run after the constructor and before any update, because the off-screen tests,
            // hitboxes and coin positions read the textures and frame counts set here.
            flower.Load(graphics.GraphicsDevice, content, flowerImage, 1, 1, 1, 0, 0, false);            
            stem.Load(graphics.GraphicsDevice, content, stemImage, 1, 1, 1, 0, 0, false);

            //load new values            
            stem.SpritePosition.Y = -(stem.aTexture.Height / stem.framesTall / 2);            
            // The stem's Y was just set to minus half its frame height, so a 200 pixel tall frame
            // starts at -100, just above the top edge; the head is then put on the same point.
            flower.SpritePosition.X = stem.SpritePosition.X;
            flower.SpritePosition.Y = stem.SpritePosition.Y;

            // Females get a smaller head, the four coin textures and BigHitBox; male heads keep
            // their scale and get none of these.
            if (isFemale)
            {
                flower.SpritePosition.Y = stem.SpritePosition.Y;
                flower.SpriteScale = 0.9f;

                //coin stuff
                plusOne.Load(graphics.GraphicsDevice, content, oneCent, 1, 1, 1, 0, 0, false);
                plusFive.Load(graphics.GraphicsDevice, content, fiveCents, 1, 1, 1, 0, 0, false);
                plusTen.Load(graphics.GraphicsDevice, content, tenCents, 1, 1, 1, 0, 0, false);
                plusTwentyfive.Load(graphics.GraphicsDevice, content, twentyfiveCents, 1, 1, 1, 0, 0, false);                     

                //set the offset because the flower shrinks a little
                flower.SetHitBoxOffset(0.6f,0.6f);                

                // Coins start invisible at scale 0 and grow only after pollination.
                plusOne.SpriteScale = 0f;
                plusOne.SetHitBoxOffset(0.2f, 0.2f);
                plusFive.SpriteScale = 0f;
                plusFive.SetHitBoxOffset(0.2f, 0.2f);
                plusTen.SpriteScale = 0f;
                plusTen.SetHitBoxOffset(0.2f, 0.2f);
                plusTwentyfive.SpriteScale = 0f;
                plusTwentyfive.SetHitBoxOffset(0.2f, 0.2f);

                //make a giant hitbox
                BigHitBox = new HitBox2D(new Vector2(flower.SpritePosition.X - flower.aTexture.Width / flower.framesWide / 8, flower.SpritePosition.Y - flower.aTexture.Height / flower.framesTall / 8),
                                          new Vector2(flower.SpritePosition.X + flower.aTexture.Width / flower.framesWide / 8, flower.SpritePosition.Y + flower.aTexture.Height / flower.framesTall / 8));
            }                        

        }

        /// <summary>First way to make more of the same object</summary>
        public void ResetBlue(bool female)
        {
            // Reinitializes a reused flower built with color 0. It touches the blue, purple and
            // green overlays, which exist only for that color, so the Reset method called must
            // match the color given to the constructor.
            isFemale = female;
            pollenated = false;            
            coins = 1;
            points = 100;
            occupied = false;
            pollenGone = false;
            isVisible = true;            
            transition = false;
            isRotatingRight = true; //male only
            
            pollenCloudColor = 0;
            pollenColor = 0;

            pollenatedFlowerBlue.SpriteScale = 0f;
            pollenatedFlowerPurple.SpriteScale = 0f;
            pollenatedFlowerGreen.SpriteScale = 0f;

            flower.ResetTextureProperties();

            isPenny = false;
            isNickel = false;
            isDime = false;
            isQuarter = false;

            isDepositFinished = false;

            //load new values            
            stem.SpritePosition.Y = -(stem.aTexture.Height / stem.framesTall / 2);
            // Puts the stem back just above the top edge and the head on it, as Load does; the
            // stem's X is left where it was.
            flower.SpritePosition.X = stem.SpritePosition.X;
            flower.SpritePosition.Y = stem.SpritePosition.Y;
            // The head gets the female scale 0.9 whatever the female argument is.
            flower.SpriteScale = 0.9f;

            plusOne.SpriteScale = 0f;
            plusFive.SpriteScale = 0f;
            plusTen.SpriteScale = 0f;
            plusTwentyfive.SpriteScale = 0f;

            CollectionTimer.Reset();
        }
        /// <summary>
        /// Same reset for a flower built with color 1; it touches the red, orange and purple
        /// overlays.
        /// </summary>
        public void ResetRed(bool female)
        {
            isFemale = female;
            pollenated = false;            
            coins = 1;
            points = 100;
            occupied = false;
            pollenGone = false;
            isVisible = true;            
            transition = false;
            isRotatingRight = true; //male only
            
            pollenCloudColor = 0;
            pollenColor = 0;

            pollenatedFlowerRed.SpriteScale = 0f;
            pollenatedFlowerOrange.SpriteScale = 0f;
            pollenatedFlowerPurple.SpriteScale = 0f;

            flower.ResetTextureProperties();

            isPenny = false;
            isNickel = false;
            isDime = false;
            isQuarter = false;

            isDepositFinished = false;

            //load new values            
            stem.SpritePosition.Y = -(stem.aTexture.Height / stem.framesTall / 2);
            flower.SpritePosition.X = stem.SpritePosition.X;
            flower.SpritePosition.Y = stem.SpritePosition.Y;
            flower.SpriteScale = 0.9f;

            plusOne.SpriteScale = 0f;
            plusFive.SpriteScale = 0f;
            plusTen.SpriteScale = 0f;
            plusTwentyfive.SpriteScale = 0f;

            CollectionTimer.Reset();
        }
        /// <summary>
        /// Same reset for a flower built with color 2; it touches the yellow, orange and green
        /// overlays.
        /// </summary>
        public void ResetYellow(bool female)
        {
            isFemale = female;
            pollenated = false;            
            coins = 1;
            points = 100;
            occupied = false;
            pollenGone = false;
            isVisible = true;            
            transition = false;
            isRotatingRight = true; //male only
            
            pollenCloudColor = 0;
            pollenColor = 0;

            pollenatedFlowerYellow.SpriteScale = 0f;
            pollenatedFlowerOrange.SpriteScale = 0f;
            pollenatedFlowerGreen.SpriteScale = 0f;

            flower.ResetTextureProperties();

            isPenny = false;
            isNickel = false;
            isDime = false;
            isQuarter = false;

            isDepositFinished = false;

            //load new values            
            stem.SpritePosition.Y = -(stem.aTexture.Height / stem.framesTall / 2);
            flower.SpritePosition.X = stem.SpritePosition.X;
            flower.SpritePosition.Y = stem.SpritePosition.Y;
            flower.SpriteScale = 0.9f;

            plusOne.SpriteScale = 0f;
            plusFive.SpriteScale = 0f;
            plusTen.SpriteScale = 0f;
            plusTwentyfive.SpriteScale = 0f;

            CollectionTimer.Reset();
        }       

        /// <summary>Update the male flower (just a placeholder)</summary>        
        public void UpdateFlower(float scrollY, float elapsed)
        {            
            //update based on environment scroll
            if (flower.SpritePosition.Y >= screenheight + flower.aTexture.Height / flower.framesTall / 2 && stem.SpritePosition.Y >= screenheight + stem.aTexture.Height / stem.framesTall / 2)
            {
                // Both head and stem must be past the bottom, e.g. with screenheight 720 and a 200
                // tall frame, Y must be at least 820. Once the flower is hidden this branch stops
                // moving it, so it stays hidden.
                isVisible = false;
            }
            else
            {                                
                //update frame
                flower.UpdateFrame(elapsed);
                // UpdateFrame still runs its timing, but the head is pinned to its first frame.
                flower.currentFrame = 0;

                //update animation
                stem.UpdateFrame(elapsed);
                // Positive scrollY moves the flower down the screen toward the off-screen test
                // above.
                stem.SpritePosition.Y += scrollY;

                flower.SpritePosition.X = stem.SpritePosition.X;
                flower.SpritePosition.Y += scrollY;                

                //apply relative rotation
                RotateFlowerMale(elapsed);                
            }
            
        }

        /// <summary>Update the female flower (also update the coins)</summary>        
        public void UpdateFlower(float scrollY, float elapsed, List<Vector2> leftParticlePositions, List<Vector2> rightParticlePositions, SoundBank sfxBank, Bumblepig bumblepig, int pollenColorRight, int pollenColorLeft, ref int nStreakCount, ref bool justPollenated, int nConfidenceMode, ref int nLastPollenCloudColor, ref FlowerTotals totalFlowers, List<Bug> bugList)
        {
            // BigHitBox is recomputed from the head's position before this call's scroll is added.
            BigHitBox.Min.X = flower.SpritePosition.X - flower.aTexture.Width / flower.framesWide / 8;
            BigHitBox.Min.Y = flower.SpritePosition.Y - flower.aTexture.Height / flower.framesTall / 8;
            BigHitBox.Max.X = flower.SpritePosition.X + flower.aTexture.Width / flower.framesWide / 8;
            BigHitBox.Max.Y = flower.SpritePosition.Y + flower.aTexture.Height / flower.framesTall / 8;

            //should be stem, not flower, but just in case they are different sizes
            if (!pollenated && flower.SpritePosition.Y >= screenheight + flower.aTexture.Height / flower.framesTall / 2 && stem.SpritePosition.Y >= screenheight + stem.aTexture.Height / stem.framesTall / 2)
            {
                // Only unpollinated flowers are hidden and counted in
                // TownBackground.nNotPollenated here; pollinated ones wait for their coin to
                // finish first.
                isVisible = false;
                TownBackground.nNotPollenated++;
            }
            else
            {                    
                //update frame
                flower.UpdateFrame(elapsed);

                //apply relative rotation
                RotateFlowerFemale(elapsed);

                //update animation
                stem.UpdateFrame(elapsed);
                // RotateFlowerFemale has already run, so the overlays it positioned hold the
                // head's position from before this scroll.
                stem.SpritePosition.Y += scrollY;

                flower.SpritePosition.X = stem.SpritePosition.X;                    
                flower.SpritePosition.Y += scrollY;
            }
            // Hit testing and coin placement run only until pollination; after that the coin moves
            // on its own path.
            if (isVisible && !pollenated)
            {
                //coin positioning
                plusOne.SpritePosition.X = flower.SpritePosition.X;
                // Coins rest 30 pixels below the head until launched, and respawn_at starts the
                // flight from that spot.
                plusOne.SpritePosition.Y = flower.SpritePosition.Y + 30;
                plusFive.SpritePosition.X = flower.SpritePosition.X;
                plusFive.SpritePosition.Y = flower.SpritePosition.Y + 30;
                plusTen.SpritePosition.X = flower.SpritePosition.X;
                plusTen.SpritePosition.Y = flower.SpritePosition.Y + 30;
                plusTwentyfive.SpritePosition.X = flower.SpritePosition.X;
                plusTwentyfive.SpritePosition.Y = flower.SpritePosition.Y + 30;

                //check if right bee hit flower hitbox (but only check points on the list)
                for (int i = 0; i < rightParticlePositions.Count; i++)
                {
                    // Right particles are tested first, so if both sides hit in the same call the
                    // right side's pollen color wins; the first hit ends the loop.
                    if (flower.HitBox2.Contains(rightParticlePositions[i]))
                    {
                        pollenated = true;
                        transition = true;
                        pollenColor = pollenColorRight;
                        break; //no need to check other points once we've determined it's pollenated
                    }                    
                }
                // The left list is only checked when no right particle hit.
                if (!pollenated)
                {
                    //check if left bee hit flower hitbox (but only check points on the list)
                    for (int i = 0; i < leftParticlePositions.Count; i++)
                    {
                        if (flower.HitBox2.Contains(leftParticlePositions[i]))
                        {
                            pollenated = true;
                            transition = true;
                            pollenColor = pollenColorLeft;
                            break; //no need to check other points once we've determined it's pollenated
                        }
                    }
                }

                //show colors (blue is default), and update totalFlowers while you're at it
                if (pollenated)
                {
                    //blue is the primary color right now
                    if (color == 0) //blue flower
                    {
                        // The cloud code depends on both flower color and pollen color, e.g. a
                        // blue flower with red pollen (1) gives purple (3). Every result names one
                        // of the three overlays the constructor created for that flower color.
                        if (pollenColor == 0)
                        {
                            pollenCloudColor = 0;
                            totalFlowers.blue++;
                            // The rainbow order is red, orange, yellow, green, blue, purple. A
                            // color moves progress forward only from the step just before it, here
                            // blue from 4 to 5; Complete is kept; any other step resets progress
                            // to 0.
                            if(TownBackground.nRainbowProgress == 4) TownBackground.nRainbowProgress = 5;
                            else if(TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Blue;
                        }
                        if (pollenColor == 1)
                        {
                            pollenCloudColor = 3;
                            totalFlowers.purple++;
                            // Purple finishes the rainbow from step 5: red, orange, yellow, green,
                            // blue, then purple takes progress from 0 to Complete.
                            if (TownBackground.nRainbowProgress == 5) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Purple;
                        }
                        if (pollenColor == 2)
                        {
                            pollenCloudColor = 4;
                            totalFlowers.green++;
                            // Green moves progress from 3 to 4; a green at any other step, such as
                            // 2, drops progress back to 0.
                            if (TownBackground.nRainbowProgress == 3) TownBackground.nRainbowProgress = 4;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Green;
                        }                        
                    }

                    //red is the primary color now
                    if (color == 1) //red flower
                    {
                        if (pollenColor == 0)
                        {
                            pollenCloudColor = 3;
                            totalFlowers.purple++;
                            if (TownBackground.nRainbowProgress == 5) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Purple;
                        }
                        if (pollenColor == 1)
                        {
                            pollenCloudColor = 1;
                            totalFlowers.red++;
                            // Red is the first step, so it only advances from 0; a red at progress
                            // 1 or higher resets progress to 0 instead of restarting at 1.
                            if (TownBackground.nRainbowProgress == 0) TownBackground.nRainbowProgress = 1;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Red;
                        }
                        if (pollenColor == 2)
                        {
                            pollenCloudColor = 5;
                            totalFlowers.orange++;
                            // Orange moves progress from 1 to 2.
                            if (TownBackground.nRainbowProgress == 1) TownBackground.nRainbowProgress = 2;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Orange;
                        }                        
                    }

                    //yellow is the primary color for now  
                    if (color == 2) //yellow flower
                    {
                        if (pollenColor == 0)
                        {
                            pollenCloudColor = 4;
                            totalFlowers.green++;
                            if (TownBackground.nRainbowProgress == 3) TownBackground.nRainbowProgress = 4;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Green;
                        }
                        if (pollenColor == 1)
                        {
                            pollenCloudColor = 5;
                            totalFlowers.orange++;
                            if (TownBackground.nRainbowProgress == 1) TownBackground.nRainbowProgress = 2;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Orange;
                        }
                        if (pollenColor == 2)
                        {
                            pollenCloudColor = 2;
                            totalFlowers.yellow++;
                            // Yellow moves progress from 2 to 3.
                            if (TownBackground.nRainbowProgress == 2) TownBackground.nRainbowProgress = 3;
                            else if (TownBackground.nRainbowProgress == TownBackground.EMaxRainbowProgress.Complete) TownBackground.nRainbowProgress = TownBackground.EMaxRainbowProgress.Complete; //already done; don't reset
                            else TownBackground.nRainbowProgress = 0;
                            PoofColor = Color.Yellow;
                        }                        
                    }

                    //streak check - update streak count
                    if (pollenCloudColor == nLastPollenCloudColor)
                    {
                        // Counts consecutive pollinations with the same cloud code across flowers
                        // through the ref arguments, e.g. with the last code 3 and this code 3 a
                        // streak of 2 becomes 3, while code 5 restarts it at 1.
                        nStreakCount++;
                    }
                    else
                    {
                        nStreakCount = 1;
                    }
                    //update last color
                    nLastPollenCloudColor = pollenCloudColor;
                    

                    // Tells the caller through the ref flag that a pollination happened in this
                    // call; this method only ever sets it true.
                    justPollenated = true;
                    //update confidence mode coin counts
                    if (nConfidenceMode == 0)
                    {
                        // The confidence mode sets the coin value: mode 0 gives 1, 1 gives 5, 2
                        // gives 10, 3 gives 25; any other mode keeps the earlier value.
                        coins = 1;
                    }
                    if (nConfidenceMode == 1)
                    {
                        coins = 5;
                    }
                    if (nConfidenceMode == 2)
                    {
                        coins = 10;
                    }
                    if (nConfidenceMode == 3)
                    {
                        coins = 25;
                    }

                    //sfx
                    sfxBank.PlayCue("PennyPollenation");
                    Game1.SetRumbleFlowerBoom(210, 1f, 0f);
                    Game1.bPollenatedRumbleActive = true;
                    // Mode 3 gets a rainbow puff; the other modes get a puff tinted with
                    // PoofColor.
                    if (nConfidenceMode == 3)
                    {
                        Game1.spawn_cloud_puff_rainbow(flower.SpritePosition);
                    }
                    else
                    {
                        Game1.spawn_cloud_puff(flower.SpritePosition, PoofColor);
                    }                    
                    sfxBank.PlayCue("PollenBoom");
                }
            }

            //calculate the pollenation colors and list count                                                         
            if (pollenated)
            {
                //check if they are done transitioning; if so, mark off visible
                if (isDepositFinished)
                {
                    // After its coin is finished, a pollinated flower keeps scrolling until head
                    // and stem pass the bottom, and is then hidden.
                    if (flower.SpritePosition.Y >= screenheight + flower.aTexture.Height / flower.framesTall / 2 && stem.SpritePosition.Y >= screenheight + stem.aTexture.Height / stem.framesTall / 2)
                    {
                        isVisible = false;
                    }
                }
                

                if (transition)
                {
                    // Random.Next excludes its upper bound, so the coin heads for an X from 100 to
                    // 1179 at Y 30, near the top.
                    _destination.X = Game1.rand.Next(100, 1180);
                    _destination.Y = 30;
                    
                    // Only modes 0 to 3 pick a coin and clear transition; any other mode leaves
                    // transition set, so no coin launches and this switch runs again on the next
                    // call.
                    switch (nConfidenceMode)
                    {
                        case 0:
                            isPenny = true;
                            // The flight starts from the coin's resting spot 30 pixels below the
                            // head.
                            respawn_at(_destination, plusOne.SpritePosition);
                            transition = false;
                            break;
                        case 1:
                            isNickel = true;
                            respawn_at(_destination, plusFive.SpritePosition);
                            transition = false;
                            break;
                        case 2:
                            isDime = true;
                            respawn_at(_destination, plusTen.SpritePosition);
                            transition = false;
                            break;
                        case 3:
                            isQuarter = true;
                            respawn_at(_destination, plusTwentyfive.SpritePosition);
                            transition = false;
                            break;
                    }                        
                }
                
                // Each branch below handles one coin kind in the same three phases: fly to the
                // spot near the top, scroll with the world, then get pulled in and collected.
                if (!isDepositFinished)
                {
                    float distance;
                    if (isPenny)
                    {
                        plusOne.UpdateFrame(elapsed);
                        if (_respawning)
                        {
                            // Elapsed seconds become whole milliseconds, truncated: at 60 frames
                            // per second 0.0167 s removes 16, so the 1000 ms flight lasts about 63
                            // calls.
                            _respawn_timer -= (int)(elapsed * 1000);
                            // The Hermite amount runs from 0 to 1 as the timer drains, e.g. 500
                            // left gives 0.5. On the last step the timer is slightly negative, so
                            // the amount is slightly above 1, e.g. 1.008 at -8.
                            Vector2.Hermite(ref _source, ref _src_tangent, ref _destination, ref _dst_tangent,
                                              1f - 1.0f * _respawn_timer / RESPAWN_TIME, out plusOne.SpritePosition);
                            // Pickup checks and scrolling begin only on calls after the flight has
                            // ended.
                            if (_respawn_timer < 0)
                            {
                                _respawning = false;
                            }
                        }
                        else
                        {
                            // After its flight the coin scrolls with the world, like the flower.
                            plusOne.SpritePosition.Y += scrollY;

                            // A coin whose Y passes screenheight plus a whole frame height is
                            // missed: no score or coins are given, and the flower is hidden with
                            // it.
                            if (plusOne.SpritePosition.Y >= screenheight + plusOne.aTexture.Height / plusOne.framesTall)
                            {
                                isDepositFinished = true;
                                isVisible = false;
                            }                           

                            distance = Vector2.Distance(plusOne.SpritePosition, bumblepig.BumbleBody.SpritePosition);

                            // Within 200 pixels of the bumblepig body the pull latches on and
                            // stays on even if the body moves away; only respawn_at clears it.
                            if (distance < 200)
                            {
                                _getting_collected = true;
                            }

                            if (_getting_collected)
                            {
                                // With zero tangents the Hermite blends from the body position at
                                // amount 0 to the coin's own current position at amount 1, so the
                                // smaller Remaining is next to Duration, the closer the coin is
                                // drawn to the body on each call.
                                CollectionTimer.Update(elapsed);
                                // Use Hermite for a curved trajectory toward the bee
                                plusOne.SpritePosition = Vector2.Hermite(
                                    bumblepig.BumbleBody.SpritePosition, // Toward bee
                                    Vector2.Zero, // Tangent1
                                    plusOne.SpritePosition,         // From flower
                                    Vector2.Zero, // Tangent2
                                    CollectionTimer.Remaining / CollectionTimer.Duration                                 
                                    );
                            }

                            // The coin is collected when the body position lies inside its hitbox.
                            // That sets isDepositFinished, which stops these checks, so score and
                            // coins are added once.
                            if (plusOne.HitBox2.Contains(bumblepig.BumbleBody.SpritePosition))
                            {
                                sfxBank.PlayCue("CoinDrop1");

                                isDepositFinished = true;
                                                             
                                // points is 100 for every coin kind; only the amount passed to
                                // AddCoins differs.
                                bumblepig.score += points;

                                //update the real life wallet
                                bumblepig.AddCoins(coins);                                
                            }                                                                                                                                       
                        }
                    }
                    // Same flight, scroll, pull and pickup as the penny, using the 5 coin sprite.
                    if (isNickel)
                    {
                        plusFive.UpdateFrame(elapsed);
                        if (_respawning)
                        {
                            _respawn_timer -= (int)(elapsed * 1000);
                            Vector2.Hermite(ref _source, ref _src_tangent, ref _destination, ref _dst_tangent,
                                              1f - 1.0f * _respawn_timer / RESPAWN_TIME, out plusFive.SpritePosition);
                            if (_respawn_timer < 0)
                            {
                                _respawning = false;
                            }
                        }
                        else
                        {
                            plusFive.SpritePosition.Y += scrollY;
                            if (plusFive.SpritePosition.Y >= screenheight + plusFive.aTexture.Height / plusFive.framesTall)
                            {
                                isDepositFinished = true;
                                isVisible = false;
                            }

                            distance = Vector2.Distance(plusFive.SpritePosition, bumblepig.BumbleBody.SpritePosition);

                            if (distance < 200)
                            {
                                _getting_collected = true;
                            }

                            if (_getting_collected)
                            {
                                CollectionTimer.Update(elapsed);
                                // Use Hermite for a curved trajectory toward the bee
                                plusFive.SpritePosition = Vector2.Hermite(
                                    bumblepig.BumbleBody.SpritePosition, // Toward bee
                                    Vector2.Zero, // Tangent1
                                    plusFive.SpritePosition,         // From flower
                                    Vector2.Zero, // Tangent2
                                    CollectionTimer.Remaining / CollectionTimer.Duration
                                    );
                            }

                            if (plusFive.HitBox2.Contains(bumblepig.BumbleBody.SpritePosition))
                            {
                                sfxBank.PlayCue("CoinDrop1");

                                isDepositFinished = true;                                
                                
                                bumblepig.score += points;

                                //update the real life wallet
                                bumblepig.AddCoins(coins);                                
                            }
                        }
                    }
                    // Same phases again, using the 10 coin sprite.
                    if (isDime)
                    {
                        plusTen.UpdateFrame(elapsed);
                        if (_respawning)
                        {
                            _respawn_timer -= (int)(elapsed * 1000);
                            Vector2.Hermite(ref _source, ref _src_tangent, ref _destination, ref _dst_tangent,
                                              1f - 1.0f * _respawn_timer / RESPAWN_TIME, out plusTen.SpritePosition);
                            if (_respawn_timer < 0)
                            {
                                _respawning = false;
                            }
                        }
                        else
                        {
                            plusTen.SpritePosition.Y += scrollY;
                            if (plusTen.SpritePosition.Y >= screenheight + plusTen.aTexture.Height / plusTen.framesTall)
                            {
                                isDepositFinished = true;
                                isVisible = false;
                            }

                            distance = Vector2.Distance(plusTen.SpritePosition, bumblepig.BumbleBody.SpritePosition);

                            if (distance < 200)
                            {
                                _getting_collected = true;
                            }

                            if (_getting_collected)
                            {
                                CollectionTimer.Update(elapsed);
                                // Use Hermite for a curved trajectory toward the bee
                                plusTen.SpritePosition = Vector2.Hermite(
                                    bumblepig.BumbleBody.SpritePosition, // Toward bee
                                    Vector2.Zero, // Tangent1
                                    plusTen.SpritePosition,         // From flower
                                    Vector2.Zero, // Tangent2
                                    CollectionTimer.Remaining / CollectionTimer.Duration
                                    );
                            }
                            
                            if (plusTen.HitBox2.Contains(bumblepig.BumbleBody.SpritePosition))
                            {
                                sfxBank.PlayCue("CoinDrop1");

                                isDepositFinished = true;                                
                                
                                bumblepig.score += points;

                                //update the real life wallet
                                bumblepig.AddCoins(coins);                                
                            }
                        }
                    }
                    // Same phases again, using the 25 coin sprite.
                    if (isQuarter)
                    {
                        plusTwentyfive.UpdateFrame(elapsed);
                        if (_respawning)
                        {
                            _respawn_timer -= (int)(elapsed * 1000);
                            Vector2.Hermite(ref _source, ref _src_tangent, ref _destination, ref _dst_tangent,
                                              1f - 1.0f * _respawn_timer / RESPAWN_TIME, out plusTwentyfive.SpritePosition);
                            if (_respawn_timer < 0)
                            {
                                _respawning = false;
                            }
                        }
                        else
                        {
                            plusTwentyfive.SpritePosition.Y += scrollY;
                            if (plusTwentyfive.SpritePosition.Y >= screenheight + plusTwentyfive.aTexture.Height / plusTwentyfive.framesTall)
                            {
                                isDepositFinished = true;
                                isVisible = false;
                            }

                            distance = Vector2.Distance(plusTwentyfive.SpritePosition, bumblepig.BumbleBody.SpritePosition);

                            if (distance < 200)
                            {
                                _getting_collected = true;
                            }

                            if (_getting_collected)
                            {
                                CollectionTimer.Update(elapsed);
                                // Use Hermite for a curved trajectory toward the bee
                                plusTwentyfive.SpritePosition = Vector2.Hermite(
                                    bumblepig.BumbleBody.SpritePosition, // Toward bee
                                    Vector2.Zero, // Tangent1
                                    plusTwentyfive.SpritePosition,         // From flower
                                    Vector2.Zero, // Tangent2
                                    CollectionTimer.Remaining / CollectionTimer.Duration
                                    );
                            }

                            if (plusTwentyfive.HitBox2.Contains(bumblepig.BumbleBody.SpritePosition))
                            {
                                sfxBank.PlayCue("CoinDrop1");

                                isDepositFinished = true;                                
                                
                                bumblepig.score += points;

                                //update the real life wallet
                                bumblepig.AddCoins(coins);                                
                            }
                        }
                    }
                }

                // Runs on every update once the flower is pollinated, even after the coin is gone;
                // the growth and shrink are clamped, so repeated calls settle at their limits.
                ScaleUpPollenatedFX();
            }
        }

        /// <summary>Draw the flower (headless) (male and female)</summary>
        public void DrawFlower(SpriteBatch Batch)
        {
            // A hidden flower draws neither head nor overlay; DrawStem draws the stem separately
            // either way.
            if (isVisible)
            {
                if (pollenated)
                {
                    // The overlay is drawn first, so the head lands on top of it.
                    switch (pollenCloudColor)
                    {
                        case 0:
                            pollenatedFlowerBlue.DrawFrame(Batch);
                            break;
                        case 1:
                            pollenatedFlowerRed.DrawFrame(Batch);
                            break;
                        case 2:
                            pollenatedFlowerYellow.DrawFrame(Batch);
                            break;
                        case 3:
                            pollenatedFlowerPurple.DrawFrame(Batch);
                            break;
                        case 4:
                            pollenatedFlowerGreen.DrawFrame(Batch);
                            break;
                        case 5:
                            pollenatedFlowerOrange.DrawFrame(Batch);
                            break;
                    }
                }
                flower.DrawFrame(Batch);
            }
        }

        /// <summary>Draw the stem (look at this stem!)</summary>
        public void DrawStem(SpriteBatch Batch)
        {
            // The stem is drawn even after isVisible is cleared.
            stem.DrawFrame(Batch);
        }

        /// <summary>Draw the coins (if passed in)</summary>
        public void DrawCoins(SpriteBatch Batch)
        {
            // Only the coin kind chosen at pollination is drawn, and none once it is collected or
            // missed; its position during flight and pull comes from the female UpdateFlower.
            if (pollenated)
            {
                if (!isDepositFinished)
                {
                    if (isPenny)
                    {
                        plusOne.DrawFrame(Batch);                        
                    }
                    if (isNickel)
                    {
                        plusFive.DrawFrame(Batch);                        
                    }
                    if (isDime)
                    {
                        plusTen.DrawFrame(Batch);                        
                    }
                    if (isQuarter)
                    {
                        plusTwentyfive.DrawFrame(Batch);
                    }
                }
            }
        }

        /// <summary>Make a pulsing effect</summary>
        public void ScaleUpPollenatedFX()
        {
            //coin scale animation button centered
            plusOne.SpriteScale += 0.01f;
            // From 0, the coins grow 0.01 per call up to 0.6, about 60 calls. All four grow,
            // though DrawCoins shows only the active one.
            if (plusOne.SpriteScale > 0.6)
                plusOne.SpriteScale = 0.6f;

            plusFive.SpriteScale += 0.01f;
            if (plusFive.SpriteScale > 0.6)
                plusFive.SpriteScale = 0.6f;

            plusTen.SpriteScale += 0.01f;
            if (plusTen.SpriteScale > 0.6)
                plusTen.SpriteScale = 0.6f;

            plusTwentyfive.SpriteScale += 0.01f;
            if (plusTwentyfive.SpriteScale > 0.6)
                plusTwentyfive.SpriteScale = 0.6f;

            //cloud scale
            switch (pollenCloudColor)
            {
                // The overlay for the current cloud code grows 0.02 per call from 0 up to 0.9,
                // which takes 45 calls.
                case 0:
                    pollenatedFlowerBlue.SpriteScale += 0.02f;
                    if (pollenatedFlowerBlue.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerBlue.SpriteScale = 0.9f;
                    }
                    break;
                case 1:
                    pollenatedFlowerRed.SpriteScale += 0.02f;
                    if (pollenatedFlowerRed.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerRed.SpriteScale = 0.9f;
                    }
                    break;
                case 2:
                    pollenatedFlowerYellow.SpriteScale += 0.02f;
                    if (pollenatedFlowerYellow.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerYellow.SpriteScale = 0.9f;
                    }
                    break;
                case 3:
                    pollenatedFlowerPurple.SpriteScale += 0.02f;
                    if (pollenatedFlowerPurple.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerPurple.SpriteScale = 0.9f;
                    }
                    break;
                case 4:
                    pollenatedFlowerGreen.SpriteScale += 0.02f;
                    if (pollenatedFlowerGreen.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerGreen.SpriteScale = 0.9f;
                    }
                    break;
                case 5:
                    pollenatedFlowerOrange.SpriteScale += 0.02f;
                    if (pollenatedFlowerOrange.SpriteScale > 0.9f)
                    {
                        pollenatedFlowerOrange.SpriteScale = 0.9f;
                    }
                    break;
            }

            //taper down the female flower
            flower.SpriteScale -= 0.005f;
            // The head shrinks 0.005 per call from 0.9 down to 0.675, also 45 calls, so it stops
            // together with the overlay.
            if (flower.SpriteScale < 0.675f)
            {
                flower.SpriteScale = 0.675f;
            }
        }

        /// <summary>Relative female flower rotation movement</summary>
        public void RotateFlowerFemale(float elapsed)
        {
            // The timer measures one swing, and 1 minus its remaining fraction is the Hermite
            // amount that sets the head's rotation.
            RotationTimer.Update(elapsed);

            // On the call where the timer finishes, the rotation is left unchanged; the timer
            // restarts and the next swing goes the other way.
            if (RotationTimer.IsDone)
            {
                RotationTimer.Reset();
                isRotatingRight = !isRotatingRight;
            }
            else
            {
                if (isRotatingRight)
                {
                    // The swing right starts at -0.2 and ends at 0.2. The end tangent of -0.5
                    // carries it past 0.2 before it settles back, e.g. about 0.23 at amount 0.9.
                    // The left branch mirrors this.
                    flower.SpriteRotation =
                        MathHelper.Hermite(-0.2f, 0.5f, 0.2f, -0.5f, 1f - RotationTimer.Remaining / RotationTimer.Duration);
                }
                else
                {
                    flower.SpriteRotation =
                        MathHelper.Hermite(0.2f, -0.5f, -0.2f, 0.5f, 1f - RotationTimer.Remaining / RotationTimer.Duration);
                }
            }

            // The overlays copy the head's position and rotation so the cloud sways with it; only
            // the three overlays this color created are touched.
            if (color == 0)
            {
                pollenatedFlowerBlue.SpritePosition = flower.SpritePosition;
                pollenatedFlowerBlue.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerPurple.SpritePosition = flower.SpritePosition;
                pollenatedFlowerPurple.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerGreen.SpritePosition = flower.SpritePosition;
                pollenatedFlowerGreen.SpriteRotation = flower.SpriteRotation;
            }
            if(color == 1)
            {
                pollenatedFlowerRed.SpritePosition = flower.SpritePosition;
                pollenatedFlowerRed.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerOrange.SpritePosition = flower.SpritePosition;
                pollenatedFlowerOrange.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerPurple.SpritePosition = flower.SpritePosition;
                pollenatedFlowerPurple.SpriteRotation = flower.SpriteRotation;
            }
            if(color == 2)
            {
                pollenatedFlowerYellow.SpritePosition = flower.SpritePosition;
                pollenatedFlowerYellow.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerOrange.SpritePosition = flower.SpritePosition;
                pollenatedFlowerOrange.SpriteRotation = flower.SpriteRotation;
                pollenatedFlowerGreen.SpritePosition = flower.SpritePosition;
                pollenatedFlowerGreen.SpriteRotation = flower.SpriteRotation;
            }
        }

        /// <summary>Relative male flower rotation movement</summary>
        public void RotateFlowerMale(float elapsed)
        {
            // The male sway ignores elapsed and moves 0.005 per call, reversing once past 0.1
            // either way, so the rotation stays within about -0.105 to 0.105.
            if (isRotatingRight)
                flower.SpriteRotation += 0.005f;
            else
                flower.SpriteRotation -= 0.005f;

            if (flower.SpriteRotation > 0.1f)
                isRotatingRight = false;
            else if (flower.SpriteRotation < -0.1f)
                isRotatingRight = true;
        }

        /// <summary>Hermitian relative coordinate movement for the babies</summary>
        /// <param name="destination">Where to send it (relative position)</param>
        /// <param name="source">Where it i starting from (current position)</param>        
        public void respawn_at(Vector2 destination, Vector2 source)
        {
            // Starts a coin flight: the female update sees _respawning and follows the Hermite
            // path for RESPAWN_TIME. The pull state is cleared so the new coin does not start
            // partway into a pickup.
            _respawning = true;
            _source = source;
            _destination = destination;
            _respawn_timer = RESPAWN_TIME;
            _getting_collected = false;
            _collection_speed = 1;
        }

        /// <summary>Starting position (after popping off the flower)</summary>
        Vector2 _source;
        /// <summary>Ending position (the first screen toward position)</summary>
        Vector2 _destination;
        /// <summary>Curvature vector 1</summary>
        Vector2 _src_tangent;
        /// <summary>Curvature vector 2</summary>
        Vector2 _dst_tangent;

        /// <summary>
        /// Coin flight length in milliseconds, counted down by elapsed seconds times 1000.
        /// </summary>
        static int RESPAWN_TIME = 1000;

        /// <summary>Are they currently rolling into the world?</summary>
        bool _respawning;
        /// <summary>
        /// Flight time left in milliseconds; it ends slightly below zero on the last flight step.
        /// </summary>
        int _respawn_timer;

        /// <summary>
        /// Set when the coin comes near the bumblepig body; only respawn_at clears it.
        /// </summary>
        bool _getting_collected;
        /// <summary>
        /// Measures the pull of a coin into the bumblepig body; the constructor sets its Duration,
        /// and the Reset methods reset it for the next coin.
        /// </summary>
        GameTimer CollectionTimer;
        int _collection_speed;

        /// <summary>
        /// Drives the female sway; the constructor sets its Duration, which is one swing.
        /// </summary>
        GameTimer RotationTimer;
    }
}
