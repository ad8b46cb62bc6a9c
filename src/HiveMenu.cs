/*
 * Draws the hive options menu and tracks which entry is selected: a day-cycle background, a
 * vertical list of text entries and a pulsing marker for new items. LoadHiveMenu must run before
 * DrawHiveMenu, because drawing indexes the background list by TownBackground.DayCycle. The caller
 * moves the cursor with HandleUp and HandleDown and commits with HandleSelect, which mostly
 * switches screens by writing TownBackground.MenuState. m_nMenuSelection is the state that the
 * handlers and the draw code share. Guide.IsTrialMode decides whether the list has five or six
 * entries, and index 4 means a different entry in each case.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace BumbleGame
{
    public class HiveMenu
    {
        /// <summary>
        /// Holds one background per day cycle, indexed by the integer value of
        /// TownBackground.EDayCycle.
        /// </summary>
        List<AnimatedTexture>               m_lanmtexCycleBG;

        AnimatedTexture   newNotify;
        /// <summary>
        /// Sets the direction of the new-items pulse; it flips once the scale passes 0.8 going up
        /// or 0.5 going down.
        /// </summary>
        bool              newScalingUp = false;

        //*********** MENU STUFF ************
        public int          m_nMenuSelection;   //menu control...
                                                //0 = dress up
                                                //1 = audio
                                                //2 = how to play
                                                //3 = credits
                                                //4 = buy full version (trial) / return to arcade
                                                //5 = return to arcade (trial)

        public HiveMenu()
        {

        }

        public void LoadHiveMenu(GraphicsDeviceManager graphics,
                                    ContentManager content, Viewport viewport)
        {
            // Selection restarts at the top entry each time the menu is loaded.
            m_nMenuSelection = 0;

            // Reserves room for one entry per cycle; the loop below adds the actual elements in
            // enum order, so list index i matches cycle i.
            m_lanmtexCycleBG = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            for( int i=0;i<(int)TownBackground.EDayCycle.eNumDayCycles;i++)
            {
                m_lanmtexCycleBG.Add( new AnimatedTexture());

                //load and scale "new" icon
                newNotify = new AnimatedTexture();
                newNotify.Load(graphics.GraphicsDevice, content, "Images/NewNotify", 1, 1, 1, 0, 0, false);
                // This position is overwritten in DrawHiveMenu, which places the icon beside the
                // dress up entry before drawing it.
                newNotify.SpritePosition = new Vector2(700, 380);

                // Only eDay and eNight load a texture here; any other cycle keeps an
                // AnimatedTexture that is positioned but not loaded.
                if( i == (int)TownBackground.EDayCycle.eDay)  //day
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_options", 1, 1, 1, 0, 0, false);
                }
                else if( i == (int)TownBackground.EDayCycle.eNight) //night
                {
                    m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_options", 1, 1, 1, 0, 0, false);
                }

                // The text layout in DrawHiveMenu is computed from this point, so moving the
                // background moves the whole menu with it.
                m_lanmtexCycleBG[i].SpritePosition = new Vector2(640, 360);
             }
        }


        public void DrawHiveMenu(SpriteBatch batch, bool isAnyNewItems)
        {
            //draw background
            int nDayCycle = (int)TownBackground.DayCycle;

            // Throws if DayCycle is outside the list built in LoadHiveMenu.
            m_lanmtexCycleBG[nDayCycle].DrawFrame(batch);


            //draw menu
            if (TownBackground.arialBlack != null)         //SpriteFont is a reference type...
            {
                Color colNormal = Color.Black;
                Color colHighlight = TownBackground.g_colorHighlightedOptions;

                // With the background at (640, 360), the first entry starts at (470, 200).
                Vector2 vOriginOffset = new Vector2(m_lanmtexCycleBG[nDayCycle].SpritePosition.X - 170,
                                                    m_lanmtexCycleBG[nDayCycle].SpritePosition.Y - 160);
                Vector2 vInitialOrigin = Vector2.Zero;

                // Only the entry whose index equals m_nMenuSelection gets the highlight colour and
                // the 1.15 scale; all others use black at 1.0.
                Color textColor = (m_nMenuSelection == 0) ? colHighlight : colNormal;
                float fScale = (m_nMenuSelection == 0) ? 1.15f : 1.0f;

                batch.DrawString(TownBackground.arialBlack,
                                    "dress up",
                                    vOriginOffset,
                                    textColor,
                                    0.0f,
                                    vInitialOrigin,
                                    fScale,
                                    SpriteEffects.None,
                                    0.0f);

                if (isAnyNewItems)
                {
                    // Anchors the icon relative to the dress up text, so with the default layout
                    // it sits at (650, 220).
                    newNotify.SpritePosition.X = vOriginOffset.X + 180;
                    newNotify.SpritePosition.Y = vOriginOffset.Y + 20;
                    // The pulse advances one step per draw call, so its speed follows the draw
                    // rate; going from 0.8 down to 0.5 at 0.02 per call takes about 15 calls.
                    if(newScalingUp)
                    {
                        newNotify.SpriteScale += 0.02f;
                        if (newNotify.SpriteScale > 0.8f)
                            newScalingUp = false;
                    }
                    else
                    {
                        newNotify.SpriteScale -= 0.02f;
                        if (newNotify.SpriteScale < 0.5f)
                            newScalingUp = true;
                    }

                    newNotify.DrawFrame(batch);
                }
                // Entries are spaced 35 pixels apart, so with the default layout the rows fall at
                // y = 200, 235, 270, 305, 340 and, in trial mode, 375.
                vOriginOffset.Y += 35;





                textColor = (m_nMenuSelection == 1) ? colHighlight : colNormal;
                fScale = (m_nMenuSelection == 1) ? 1.15f : 1.0f;

                batch.DrawString(TownBackground.arialBlack,
                                    "audio",
                                    vOriginOffset,
                                    textColor,
                                    0.0f,
                                    vInitialOrigin,
                                    fScale,
                                    SpriteEffects.None,
                                    0.0f);

                vOriginOffset.Y += 35;




                textColor = (m_nMenuSelection == 2) ? colHighlight : colNormal;
                fScale = (m_nMenuSelection == 2) ? 1.15f : 1.0f;

                batch.DrawString(TownBackground.arialBlack,
                                    "how to play",
                                    vOriginOffset,
                                    textColor,
                                    0.0f,
                                    vInitialOrigin,
                                    fScale,
                                    SpriteEffects.None,
                                    0.0f);

                vOriginOffset.Y += 35;







                textColor = (m_nMenuSelection == 3) ? colHighlight : colNormal;
                fScale = (m_nMenuSelection == 3) ? 1.15f : 1.0f;

                batch.DrawString(TownBackground.arialBlack,
                                    "credits",
                                    vOriginOffset,
                                    textColor,
                                    0.0f,
                                    vInitialOrigin,
                                    fScale,
                                    SpriteEffects.None,
                                    0.0f);
                vOriginOffset.Y += 35;





                // In trial mode the list has six entries and "buy full version" takes index 4. In
                // full mode "return to arcade" moves up to index 4. HandleDown and HandleSelect
                // use the same numbering.
                if (Guide.IsTrialMode)
                {
                    textColor = (m_nMenuSelection == 4) ? colHighlight : colNormal;
                    fScale = (m_nMenuSelection == 4) ? 1.15f : 1.0f;

                    batch.DrawString(TownBackground.arialBlack,
                                        "buy full version",
                                        vOriginOffset,
                                        textColor,
                                        0.0f,
                                        vInitialOrigin,
                                        fScale,
                                        SpriteEffects.None,
                                        0.0f);
                    vOriginOffset.Y += 35;




                    textColor = (m_nMenuSelection == 5) ? colHighlight : colNormal;
                    fScale = (m_nMenuSelection == 5) ? 1.15f : 1.0f;

                    batch.DrawString(TownBackground.arialBlack,
                                        "return to arcade",
                                        vOriginOffset,
                                        textColor,
                                        0.0f,
                                        vInitialOrigin,
                                        fScale,
                                        SpriteEffects.None,
                                        0.0f);

                    vOriginOffset.Y += 35;
                }
                else
                {
                    // If trial mode ends while m_nMenuSelection is 5, no entry in this branch
                    // matches, so nothing is highlighted until the cursor moves.
                    textColor = (m_nMenuSelection == 4) ? colHighlight : colNormal;
                    fScale = (m_nMenuSelection == 4) ? 1.15f : 1.0f;

                    batch.DrawString(TownBackground.arialBlack,
                                        "return to arcade",
                                        vOriginOffset,
                                        textColor,
                                        0.0f,
                                        vInitialOrigin,
                                        fScale,
                                        SpriteEffects.None,
                                        0.0f);

                    vOriginOffset.Y += 35;
                }
            }
        }


        

        public void HandleUp()
        {
            // Clamps at the top entry; pressing up on index 0 does nothing.
            if (m_nMenuSelection > 0)
            {
                m_nMenuSelection--;
            }
        }

        public void HandleDown()
        {
            // The lower bound matches the number of drawn entries: the last index is 4 in full
            // mode and 5 in trial mode.
            if (!Guide.IsTrialMode)
            {
                if (m_nMenuSelection < 4)
                {
                    m_nMenuSelection++;
                }
            }
            else
            {
                if (m_nMenuSelection < 5)
                {
                    m_nMenuSelection++;
                }
            }
        }

        public void HandleSelect()
        {
            // Index values follow the order in which DrawHiveMenu lists the entries for the
            // current trial state.
            switch (m_nMenuSelection)
            {
                //dress up
                case 0:
                    {
                        TownBackground.MenuState = TownBackground.EMenuState.eDressUpMenu;
                        break;
                    }



                //audio
                case 1:
                    {
                        TownBackground.MenuState = TownBackground.EMenuState.eSoundOptionsMenu;
                        break;
                    }



                //how to play
                case 2:
                    {
                        TownBackground.MenuState = TownBackground.EMenuState.eControlScreen;
                        break;
                    }





                //credits
                case 3:
                    {   
                        TownBackground.MenuState = TownBackground.EMenuState.eCreditsScreen;
                        break;
                    }
                
               

                    //buy full version
                case 4:
                    {
                        // Outside trial mode index 4 is "return to arcade", and selecting it
                        // changes no state here.
                        if (Guide.IsTrialMode)
                        {
                            Game1.OpenPurchaseScreen();
                        }
                        break;
                    }

                // Index 5, "return to arcade" in trial mode, lands here and also changes no state
                // in this method.
                default:
                    {
                        break;
                    }
            }
        }
    }
}
