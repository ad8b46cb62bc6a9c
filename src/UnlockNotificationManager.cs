/*
 * Shows pop-up notification sprites for unlocked dress-up items, gardens, an end-game message and
 * a first-night message. Each one grows its scale from 0 to 1 and later shrinks back to 0. Outside
 * code raises the unlock and displaying flags, and UpdateUnlockNotificationManager, called once
 * per update, advances the scales. DrawUnlockNotifications draws whatever is flagged as
 * displaying, and HandleSelect or HandleCancel dismiss the notification in front.
 * LoadUnlockNotifications must run first because it creates every texture and resets the flags;
 * the garden notification waits for the dress-up one, and the other two messages wait for both.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace BumbleGame
{
    public class UnlockNotificationManager
    {
        public AnimatedTexture aDressUpItemUnlocked;
        public AnimatedTexture aDressUpItemUnlockedFirstTime; // The first time unlocking a dress up item
        public AnimatedTexture aDressUpItemUnlockedNight;
        public AnimatedTexture aBeat5_3;
        public AnimatedTexture aFirstTimeNightPressed;
        /// <summary>
        /// One garden notification per garden slot, four entries each, indexed by nGardenToUnlock;
        /// the night list always copies the day list's scale, so either can be drawn.
        /// </summary>
        public List<AnimatedTexture> aGardenUnlocks;
        public List<AnimatedTexture> aGardenUnlocksNight;
        
        /// <summary>
        /// Counts updates while the dress-up notification sits at full scale; it is reset to 120 on
        /// every growing step, so it only starts falling after the grow-in ends.
        /// </summary>
        public int nDisplayTimer; // 2 Seconds
        /// <summary>
        /// Delay before a newly raised notification starts animating; it starts at -1, so a flag
        /// raised before the first update animates at once.
        /// </summary>
        private int nStartTimer;

        public bool isDressUpDisplaying; // If any Dressup item notifications will ever be displayed
        public bool isGardenUnlockDisplaying; // If the garden unlock display is open or not
        public bool isFirstNightButtonPressedDisplaying; // if the aNight button is displaying or not
        public bool isBeat5_3Displaying;

        public bool isDressUpItemUnlocked; // DressUp item unlocked
        public bool isDressUpUnlockedFirstTime; // If this is the first time the dress up item is being displayed
        /// <summary>
        /// Chooses the generic first-time dress-up image in DrawUnlockNotifications; this class
        /// never sets it true, and it is cleared when the dress-up notification finishes shrinking.
        /// </summary>
        public bool isDressUpUnlockedFirstTimeDisplay;
        public bool isGardenUnlocked; // Garden Unlock for a secific daynight

        public bool bPlaySound;
        
        public bool isBeat5_3Growing;
        public bool isFirstNightPressedGrowing;

        /// <summary>
        /// Index into aGardenUnlocks and aGardenUnlocksNight, so it must stay between 0 and 3; it
        /// is read whenever the dress-up notification is not displaying, even with no garden
        /// pending.
        /// </summary>
        public int nGardenToUnlock;

        public void LoadUnlockNotifications(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            aDressUpItemUnlocked = new AnimatedTexture();
            aDressUpItemUnlocked.Load(graphics.GraphicsDevice, content, "Images/menu/message_unlockhat1", 1, 1, 1, 0, 0, false);
            // Every notification starts with scale 0, so it stays invisible until the update grows
            // it.
            aDressUpItemUnlocked.SpritePosition = new Vector2((float)(viewport.Width/2), (float)(viewport.Height/2));
            aDressUpItemUnlocked.SpriteScale = 0f;

            aDressUpItemUnlockedNight = new AnimatedTexture();
            aDressUpItemUnlockedNight.Load(graphics.GraphicsDevice, content, "Images/menu/message_unlockhat1night", 1, 1, 1, 0, 0, false);
            aDressUpItemUnlockedNight.SpritePosition = new Vector2((float)(viewport.Width / 2), (float)(viewport.Height / 2));
            aDressUpItemUnlockedNight.SpriteScale = 0f;
            
            aDressUpItemUnlockedFirstTime = new AnimatedTexture();
            aDressUpItemUnlockedFirstTime.Load(graphics.GraphicsDevice, content,  "Images/menu/message_unlockhat", 1, 1, 1, 0, 0, false);
            aDressUpItemUnlockedFirstTime.SpritePosition = new Vector2((float)(viewport.Width / 2), (float)(viewport.Height / 2));
            aDressUpItemUnlockedFirstTime.SpriteScale = 0f;

            aBeat5_3 = new AnimatedTexture();
            aBeat5_3.Load(graphics.GraphicsDevice, content, "Images/menu/message_endgame", 1, 1, 1, 0, 0, false);
            aBeat5_3.SpritePosition = new Vector2((float)(viewport.Width / 2), (float)(viewport.Height / 2));
            aBeat5_3.SpriteScale = 0f;

            aFirstTimeNightPressed = new AnimatedTexture();
            aFirstTimeNightPressed.Load(graphics.GraphicsDevice, content, "Images/menu/message_nighttime", 1, 1, 1, 0, 0, false);
            aFirstTimeNightPressed.SpritePosition = new Vector2((float)(viewport.Width / 2), (float)(viewport.Height / 2));
            aFirstTimeNightPressed.SpriteScale = 0f;

            aGardenUnlocks = new List<AnimatedTexture>();
            aGardenUnlocksNight = new List<AnimatedTexture>();
            // Four garden slots, each with a fixed screen position shared by its day and night
            // versions.
            for (int i = 0; i < 4; ++i)
            {
                aGardenUnlocks.Add(new AnimatedTexture());
                aGardenUnlocksNight.Add(new AnimatedTexture());
                aGardenUnlocks[i].Load(graphics.GraphicsDevice, content, "Images/menu/message_unlockgarden", 1, 1, 1, 0, 0, false);
                aGardenUnlocksNight[i].Load(graphics.GraphicsDevice, content, "Images/menu/message_unlockgardennight", 1, 1, 1, 0, 0, false);
                switch (i)
                {
                    case 0:
                        aGardenUnlocks[i].SpritePosition = new Vector2(421f, 127f);
                        aGardenUnlocksNight[i].SpritePosition = new Vector2(421f, 127f);
                        break;
                    case 1:
                        aGardenUnlocks[i].SpritePosition = new Vector2(1000f, 307f);
                        aGardenUnlocksNight[i].SpritePosition = new Vector2(1000f, 307f);
                        break;
                    case 2:
                        aGardenUnlocks[i].SpritePosition = new Vector2(969f, 569f);
                        aGardenUnlocksNight[i].SpritePosition = new Vector2(969f, 569f);
                        break;
                    case 3:
                        aGardenUnlocks[i].SpritePosition = new Vector2(381f, 593f);
                        aGardenUnlocksNight[i].SpritePosition = new Vector2(381f, 593f);
                        break;
                }
                aGardenUnlocks[i].SpriteScale = 0f;
                aGardenUnlocksNight[i].SpriteScale = 0f;
            }

            // Flags start cleared except isDressUpUnlockedFirstTime, so the first dress-up unlock
            // stays on screen until dismissed instead of timing out.
            nDisplayTimer = -1;

            isDressUpDisplaying = false;
            isGardenUnlockDisplaying = false;
            isFirstNightButtonPressedDisplaying = false;
            isBeat5_3Displaying = false;
            isDressUpItemUnlocked = false;
            isDressUpUnlockedFirstTime = true;
            isGardenUnlocked = false;

            isBeat5_3Growing = false;
            isFirstNightPressedGrowing = false;

            bPlaySound = false;

            nStartTimer = -1;
        }

        public void UpdateUnlockNotificationManager()
        {
            // With nothing pending or on screen the delay is held at 12 each update; once any flag
            // is raised this reset stops and the countdown runs, so the first animation step comes
            // about a dozen updates later.
            if (isDressUpItemUnlocked == false && isDressUpDisplaying == false && isGardenUnlocked == false && isGardenUnlockDisplaying == false
                && isFirstNightButtonPressedDisplaying == false && isBeat5_3Displaying == false)
                nStartTimer = 12;

            if (nStartTimer > 0)
                nStartTimer--;
            else
            {
                if (isDressUpItemUnlocked == true)
                {
                    // Marking the dress-up notification as displaying holds back the garden
                    // notification and the end-game and night messages until it has shrunk away.
                    isDressUpDisplaying = true;
                    if (aDressUpItemUnlocked.SpriteScale < 1.0f)
                    {
                        // Grows by 0.1 per update, about ten updates from 0 to full size; holding
                        // the timer at 120 here also overwrites a dismiss pressed during the
                        // grow-in.
                        aDressUpItemUnlocked.SpriteScale += .1f;
                        aDressUpItemUnlockedNight.SpriteScale = aDressUpItemUnlocked.SpriteScale;
                        nDisplayTimer = 120; // 2 seconds at 60 fps
                    }
                    else
                    {
                        aDressUpItemUnlocked.SpriteScale = 1.0f;
                        aDressUpItemUnlockedNight.SpriteScale = aDressUpItemUnlocked.SpriteScale;
                        // A first-time unlock stays at full size with its timer frozen until
                        // isDressUpUnlockedFirstTime is cleared; otherwise the timer counts down,
                        // e.g. from 120 it goes below zero on the 121st full-size update and the
                        // shrink begins.
                        if (isDressUpUnlockedFirstTime == false)
                        {
                            nDisplayTimer--;
                            if (nDisplayTimer < 0)
                            {
                                isDressUpItemUnlocked = false;
                            }
                        }
                    }
                }
                else
                {
                    if (aDressUpItemUnlocked.SpriteScale > 0f)
                    {
                        aDressUpItemUnlocked.SpriteScale -= .1f;
                        aDressUpItemUnlockedNight.SpriteScale = aDressUpItemUnlocked.SpriteScale;
                    }
                }
                // The notification counts as gone only once the scale passes below zero; it is
                // then clamped to 0 and the first-time image flag is cleared too.
                if (aDressUpItemUnlocked.SpriteScale < 0f)
                {
                    aDressUpItemUnlocked.SpriteScale = 0f;
                    aDressUpItemUnlockedNight.SpriteScale = aDressUpItemUnlocked.SpriteScale;
                    isDressUpDisplaying = false;
                    if (isDressUpUnlockedFirstTimeDisplay == true)
                        isDressUpUnlockedFirstTimeDisplay = false; // End Of Notification For First Time Dressup
                }
                // The first-time image shares the same scale, so whichever image
                // DrawUnlockNotifications picks animates identically.
                aDressUpItemUnlockedFirstTime.SpriteScale = aDressUpItemUnlocked.SpriteScale;

                if (isDressUpDisplaying == false)
                { // Have the garden anim play after the dressup item (or unlock) anim is finished
                    // The garden notification grows the same way but has no timer: it stays at
                    // full size until HandleSelect or HandleCancel clears isGardenUnlocked.
                    if (isGardenUnlocked == true)
                    {
                        isGardenUnlockDisplaying = true;
                        if (aGardenUnlocks[nGardenToUnlock].SpriteScale < 1.0f)
                        {
                            aGardenUnlocks[nGardenToUnlock].SpriteScale += .1f;
                            aGardenUnlocksNight[nGardenToUnlock].SpriteScale = aGardenUnlocks[nGardenToUnlock].SpriteScale;
                        }
                        else
                        {
                            aGardenUnlocks[nGardenToUnlock].SpriteScale = 1.0f;
                            aGardenUnlocksNight[nGardenToUnlock].SpriteScale = aGardenUnlocks[nGardenToUnlock].SpriteScale;
                        }
                    }
                    else
                    {
                        if (aGardenUnlocks[nGardenToUnlock].SpriteScale > 0f)
                        {
                            aGardenUnlocks[nGardenToUnlock].SpriteScale -= .1f;
                            aGardenUnlocksNight[nGardenToUnlock].SpriteScale = aGardenUnlocks[nGardenToUnlock].SpriteScale;
                        }
                    }
                    if (aGardenUnlocks[nGardenToUnlock].SpriteScale < 0f)
                    {
                        aGardenUnlocks[nGardenToUnlock].SpriteScale = 0f;
                        aGardenUnlocksNight[nGardenToUnlock].SpriteScale = aGardenUnlocks[nGardenToUnlock].SpriteScale;
                        isGardenUnlockDisplaying = false;
                    }
                }

                // Have the beat 5 and aNight button animations play after destroying all notification sprites
                if (isDressUpDisplaying == false && isGardenUnlockDisplaying == false && isBeat5_3Displaying == true)
                {
                    // The end-game message grows while isBeat5_3Growing is set and shrinks once it
                    // is cleared; it has no clamp at 1, so growth stops at the first step that
                    // reaches full size. It and the night message can animate in the same update.
                    if (isBeat5_3Growing == true && aBeat5_3.SpriteScale < 1.0f)
                    {
                        aBeat5_3.SpriteScale += .1f;
                    }
                    else if (isBeat5_3Growing == false && aBeat5_3.SpriteScale > 0f)
                    {
                        aBeat5_3.SpriteScale -= .1f;
                    }

                    if (aBeat5_3.SpriteScale < 0f)
                    {
                        aBeat5_3.SpriteScale = 0f;
                        isBeat5_3Displaying = false;
                    }
                }

                // Same grow and shrink cycle as the end-game message, driven by
                // isFirstNightPressedGrowing.
                if (isDressUpDisplaying == false && isGardenUnlockDisplaying == false && isFirstNightButtonPressedDisplaying == true)
                {
                    if (isFirstNightPressedGrowing == true && aFirstTimeNightPressed.SpriteScale < 1.0f)
                    {
                        aFirstTimeNightPressed.SpriteScale += .1f;
                    }
                    else if (isFirstNightPressedGrowing == false && aFirstTimeNightPressed.SpriteScale > 0f)
                    {
                        aFirstTimeNightPressed.SpriteScale -= .1f;
                    }

                    if (aFirstTimeNightPressed.SpriteScale < 0f)
                    {
                        aFirstTimeNightPressed.SpriteScale = 0f;
                        isFirstNightButtonPressedDisplaying = false;
                    }
                }
            }
        }

        /// <summary>
        /// Draws each notification whose displaying flag is set, in the order garden, dress-up,
        /// end-game, night message, picking the night texture when IsNight is true; the first-time
        /// dress-up image has no night version.
        /// </summary>
        public void DrawUnlockNotifications(SpriteBatch batch, bool IsNight)
        {
            if(isGardenUnlockDisplaying == true)
            {
                if (IsNight == false)
                {
                    aGardenUnlocks[nGardenToUnlock].DrawFrame(batch);
                }
                else
                    aGardenUnlocksNight[nGardenToUnlock].DrawFrame(batch);
            }
            if (isDressUpDisplaying == true)
            {
                if (isDressUpUnlockedFirstTimeDisplay == true)
                {
                    aDressUpItemUnlockedFirstTime.DrawFrame(batch);
                }
                else
                {
                    if (IsNight == false)
                    {
                        aDressUpItemUnlocked.DrawFrame(batch);
                    }
                    else
                        aDressUpItemUnlockedNight.DrawFrame(batch);
                }
            }
            if (isBeat5_3Displaying == true)
            {
                aBeat5_3.DrawFrame(batch);
            }
            if (isFirstNightButtonPressedDisplaying == true)
            {
                aFirstTimeNightPressed.DrawFrame(batch);
            }
        }

        /// <summary>
        /// Only the first displaying notification in the order dress-up, garden, end-game, night
        /// message reacts. For dress-up, a timer of 0 makes the next full-scale update push it
        /// below zero and start the shrink, and clearing the first-time flag lets that countdown
        /// run.
        /// </summary>
        public void HandleSelect()
        {
            if(isDressUpDisplaying == true)
            {
                nDisplayTimer = 0;
                if (isDressUpUnlockedFirstTime == true)
                    isDressUpUnlockedFirstTime = false;
            }
            else if (isGardenUnlockDisplaying == true)
            {
                // Clearing the unlock flag lets the following updates shrink the garden
                // notification away.
                isGardenUnlocked = false;

                // Spawn a rainbow cloud on top of the unlock image
                Game1.spawn_cloud_puff_rainbow(aGardenUnlocks[nGardenToUnlock].SpritePosition);
                Game1.sfxBank.PlayCue("PollenBoom");
            }
            else if (isBeat5_3Displaying == true)
            {
                // Clearing the growing flag reverses the animation; the update clears the
                // displaying flag once the scale drops below zero.
                isBeat5_3Growing = false;
            }
            else if (isFirstNightButtonPressedDisplaying == true)
            {
                isFirstNightPressedGrowing = false;
            }
        }

        /// <summary>
        /// Dismisses the same notification as HandleSelect, in the same priority order, but with no
        /// rainbow puff or sound for a garden.
        /// </summary>
        public void HandleCancel()
        {
            if (isDressUpDisplaying == true)
            {
                nDisplayTimer = 0;
                if (isDressUpUnlockedFirstTime == true)
                    isDressUpUnlockedFirstTime = false;
            }
            else if (isGardenUnlockDisplaying == true)
            {
                isGardenUnlocked = false;
            }
            else if (isBeat5_3Displaying == true)
            {
                isBeat5_3Growing = false;
            }
            else if (isFirstNightButtonPressedDisplaying == true)
            {
                isFirstNightPressedGrowing = false;
            }
        }
    }
}
