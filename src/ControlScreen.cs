using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace BumbleGame
{
    /// <summary>
    /// Tutorial pages, one still image each, shown one at a time by nPage.
    /// </summary>
    public class ControlScreen
    {
        //Animated Textures
        
        //List of animated textures, one per tutorial page
        private List<AnimatedTexture> m_lanmtexPages;

        //Integer representing the current page
        public int nPage;

        /// <summary>
        /// Constructor for ControlScreen
        /// </summary>
        public ControlScreen()
        {
        }

        /// <summary>
        /// Loads the Control Screen
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="viewport"></param>
        public void LoadControlScreen(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            // Loading always starts back at the first page.
            nPage = 0;
            
            m_lanmtexPages = new List<AnimatedTexture>(6);

            // Six pages at indices 0 to 5; DrawPage1 to DrawPage6 and nPage rely on this order.
            for (int nItr = 0; nItr < 6; nItr++)
            {
                //add and initialize the page texture
                m_lanmtexPages.Add(new AnimatedTexture());

                switch(nItr)
                {
                    case 0:
                      // A 1 by 1 sheet with frames 0 to 0, so the page never animates.
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page1", 1, 1, 1, 0, 0, false);
                      break;
                    case 1:
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page2", 1, 1, 1, 0, 0, false);
                      break;
                    case 2:
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page3", 1, 1, 1, 0, 0, false);
                      break;
                    case 3:
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page4", 1, 1, 1, 0, 0, false);
                      break;
                    case 4:
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page5", 1, 1, 1, 0, 0, false);
                      break;
                    case 5:
                      m_lanmtexPages[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/tutorial_page6", 1, 1, 1, 0, 0, false);
                      break;
                }

                m_lanmtexPages[nItr].SpritePosition = new Vector2(650, 360);
            }

        }

        /// <summary>
        /// DRaw the current page of the Control Screen
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawControlScreen(SpriteBatch batch)
        {
            // nPage must be 0 to 5 here; the list holds only six pages.
            m_lanmtexPages[nPage].DrawFrame(batch);
        }

        /// <summary>
        /// Draws the first page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage1(SpriteBatch batch)
        {
            // Fixed index, independent of nPage.
            m_lanmtexPages[0].DrawFrame(batch);
        }
        /// <summary>
        /// Draws the second page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage2(SpriteBatch batch)
        {
            m_lanmtexPages[1].DrawFrame(batch);
        }
        /// <summary>
        /// Draws the third page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage3(SpriteBatch batch)
        {
            m_lanmtexPages[2].DrawFrame(batch);
        }
        /// <summary>
        /// Draws the fourth page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage4(SpriteBatch batch)
        {
            m_lanmtexPages[3].DrawFrame(batch);
        }
        /// <summary>
        /// Draws the fifth page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage5(SpriteBatch batch)
        {
            m_lanmtexPages[4].DrawFrame(batch);
        }
        /// <summary>
        /// Draws the sixth page of the Control Screen.
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawPage6(SpriteBatch batch)
        {
            m_lanmtexPages[5].DrawFrame(batch);
        }

        /// <summary>
        /// Handles the processes for pressing (A) to continue on the control
        /// Screen.
        /// </summary>
        public void HandleSelect()
        {
            // nPage stops at 6, one past the last page index 5.
            if (nPage < 6)
                nPage++;
        }
    }
}
