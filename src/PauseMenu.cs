/*
 * Runs the pause screen and its two sub-screens (sound options and the control pages). The static
 * MenuState chooses which screen is drawn and which one gets the input. The base menu lists four
 * items, or five in trial mode; m_nMenuSelection indexes them, HandleUp and HandleDown keep it in
 * range, and the draw code highlights the matching item. HandleSelect only opens a sub-screen or
 * the purchase screen, and HandleCancel goes back to the base menu and resets the sub-screen it
 * leaves. LoadPauseMenu creates the sub-menus and background, so it has to run before any draw or
 * input call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace BumbleGame
{
    public class PauseMenu
    {
        AnimatedTexture     m_anmtexBG;

        public SoundOptionsMenu m_SoundOptionsMenu;
        public ControlScreen    m_ControlScreen;

        public enum EMenuState { eBasePause, eSoundOptionsMenu, eControlScreen };
        /// <summary>
        /// Static, so it is shared by every PauseMenu and outlives a reload; LoadPauseMenu resets
        /// the selection but not this state.
        /// </summary>
        public static EMenuState MenuState = EMenuState.eBasePause;

        //*********** MENU STUFF ************
        public int          m_nMenuSelection;   //menu control...
                                                //0 = resume
                                                //1 = audio
                                                //2 = how to play
                                                //3 = buy full version (trial) / return to town
                                                //4 = return to town (trial)

        public PauseMenu()
        {

        }

        public void LoadPauseMenu(GraphicsDeviceManager graphics,
                                    ContentManager content, Viewport viewport)
        {
            // Each load starts the cursor on "resume".
            m_nMenuSelection = 0;

            m_anmtexBG = new AnimatedTexture();
            m_anmtexBG.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_options", 1, 1, 1, 0, 0, false);
            m_anmtexBG.SpritePosition = new Vector2(640, 360);

            m_SoundOptionsMenu = new SoundOptionsMenu();
            m_SoundOptionsMenu.LoadSoundOptionsMenu(graphics, content, viewport);
            m_ControlScreen = new ControlScreen();
            m_ControlScreen.LoadControlScreen(graphics, content, viewport);
        }


        public void DrawPauseMenu(SpriteBatch batch)
        {
            // A sub-screen replaces the whole base menu, background included, by returning before
            // anything else is drawn.
            switch (MenuState)
            {
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.DrawSoundOptionsMenu(batch);
                    return;
                case EMenuState.eControlScreen:
                    m_ControlScreen.DrawControlScreen(batch);
                    return;
            }

            //draw background
            m_anmtexBG.DrawFrame(batch);


            //draw menu
            if (TownBackground.arialBlack != null)         //SpriteFont is a reference type...
            {
                Color colNormal = Color.Black;
                Color colHighlight = TownBackground.g_colorHighlightedOptions;

                // The first item goes 170 px left of and 160 px above the background's position,
                // which is (470, 200) for the position set in LoadPauseMenu. Each DrawMenuItem
                // moves this down 35 px, so the items land at y 200, 235, 270, 305 and 340.
                Vector2 vOriginOffset = new Vector2(m_anmtexBG.SpritePosition.X - 170,
                                                    m_anmtexBG.SpritePosition.Y - 160);

                DrawMenuItem(batch, "resume", 0, ref vOriginOffset, colNormal, colHighlight);
                DrawMenuItem(batch, "audio", 1, ref vOriginOffset, colNormal, colHighlight);
                DrawMenuItem(batch, "how to play", 2, ref vOriginOffset, colNormal, colHighlight);

                // Trial mode puts "buy full version" at index 3 and moves "return to town" to 4.
                // These indices have to agree with HandleDown's upper bound and with
                // HandleSelect's case 3.
                if (Guide.IsTrialMode)
                {
                    DrawMenuItem(batch, "buy full version", 3, ref vOriginOffset, colNormal, colHighlight);
                    DrawMenuItem(batch, "return to town", 4, ref vOriginOffset, colNormal, colHighlight);
                }
                else
                {
                    DrawMenuItem(batch, "return to town", 3, ref vOriginOffset, colNormal, colHighlight);
                }
            }
        }

        void DrawMenuItem(SpriteBatch batch, string strText, int nItem, ref Vector2 vOriginOffset,
                            Color colNormal, Color colHighlight)
        {
            // The selected item gets the highlight colour and a 15% larger scale. With a zero
            // origin it grows to the right and down from its top-left corner.
            Color textColor = (m_nMenuSelection == nItem) ? colHighlight : colNormal;
            float fScale = (m_nMenuSelection == nItem) ? 1.15f : 1.0f;

            batch.DrawString(TownBackground.arialBlack,
                                strText,
                                vOriginOffset,
                                textColor,
                                0.0f,
                                Vector2.Zero,
                                fScale,
                                SpriteEffects.None,
                                0.0f);

            // The offset is passed by ref, so this advance carries over to the caller's next
            // DrawMenuItem call.
            vOriginOffset.Y += 35;
        }




        public void HandleUp()
        {
            // The control screen takes no up or down input, and neither does the sound screen's
            // left/right here; only the base menu and the sound options move a cursor.
            switch (MenuState)
            {
                case EMenuState.eBasePause:
                    if (m_nMenuSelection > 0)
                    {
                        m_nMenuSelection--;
                    }
                    break;
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleUp();
                    break;
            }
        }

        public void HandleDown()
        {
            switch (MenuState)
            {
                case EMenuState.eBasePause:
                    // The upper bound is the index of the last drawn item: 4 in trial mode and 3
                    // otherwise, so the cursor can't pass "return to town".
                    if (m_nMenuSelection < (Guide.IsTrialMode ? 4 : 3))
                    {
                        m_nMenuSelection++;
                    }
                    break;
                case EMenuState.eSoundOptionsMenu:
                    m_SoundOptionsMenu.HandleDown();
                    break;
            }
        }

        public void HandleLeft()
        {
            if (MenuState == EMenuState.eSoundOptionsMenu)
            {
                m_SoundOptionsMenu.HandleLeft();
            }
        }

        public void HandleRight()
        {
            if (MenuState == EMenuState.eSoundOptionsMenu)
            {
                m_SoundOptionsMenu.HandleRight();
            }
        }

        //resume (0) and return to town (last item) are done by the caller
        public void HandleSelect()
        {
            switch (m_nMenuSelection)
            {
                //audio
                case 1:
                    {
                        MenuState = EMenuState.eSoundOptionsMenu;
                        break;
                    }



                //how to play
                case 2:
                    {
                        MenuState = EMenuState.eControlScreen;
                        break;
                    }



                //buy full version
                case 3:
                    {
                        // In the full version, index 3 is "return to town", which the caller
                        // handles, so nothing happens here.
                        if (Guide.IsTrialMode)
                        {
                            Game1.OpenPurchaseScreen();
                        }
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        //leaving the pause menu itself is done by the caller
        public void HandleCancel()
        {
            switch (MenuState)
            {
                case EMenuState.eSoundOptionsMenu:
                    MenuState = EMenuState.eBasePause;
                    // Resetting here makes the sound options open on their first row next time.
                    m_SoundOptionsMenu.m_nMenuSelection = 0;
                    break;

                case EMenuState.eControlScreen:
                    MenuState = EMenuState.eBasePause;
                    // Likewise, the control screen reopens on its first page.
                    m_ControlScreen.nPage = 0;
                    break;
            }
        }
    }
}
