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
    /// Credits background, one entry per day cycle, picked by TownBackground.DayCycle.
    /// </summary>
    public class CreditsScreen
    {
        //Animated Textures
        
        //List of animated textures that cycle depending on the time of day
        private List<AnimatedTexture> m_lanmtexCycleBG;
        
        /// <summary>
        /// Constructor for the Credits Screen.
        /// </summary>
        public CreditsScreen()
        {
        }

        /// <summary>
        /// Loads the Credits Screen
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="viewport"></param>
        public void LoadCreditsScreen(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            //size cycling background list

            m_lanmtexCycleBG = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            // Only day and night get a texture, both the same asset; the entries for any other
            // cycle are left unloaded.
            for (int nItr = 0; nItr < (int)TownBackground.EDayCycle.eNumDayCycles; nItr++)
            {
                //add and initialize the uninitialize selected blank space background
                m_lanmtexCycleBG.Add(new AnimatedTexture());

                if (nItr == (int)TownBackground.EDayCycle.eDay)
                {
                    m_lanmtexCycleBG[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_credits", 1, 1, 1, 0, 0, false);
                }
                else if (nItr == (int)TownBackground.EDayCycle.eNight)
                {
                    m_lanmtexCycleBG[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_credits", 1, 1, 1, 0, 0, false);
                }

                m_lanmtexCycleBG[nItr].SpritePosition = new Vector2(640, 360);
            }

        }

        /// <summary>
        /// Draws the Credits Screen
        /// </summary>
        /// <param name="batch">The sprite batch</param>
        public void DrawCreditsScreen(SpriteBatch batch)
        {
            //scale and draw the cycling animated texture within the determined time of day
            //decide which texture to manipulate depening on the time
            m_lanmtexCycleBG[(int)TownBackground.DayCycle].DrawFrame(batch);
        }
    }
}
