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
    /// Audio options menu with two rows: 0 is music and 1 is sound fx. Each volume runs from 0 to
    /// 10, and each slider's X follows its volume.
    /// </summary>
    public class SoundOptionsMenu
    {
        //Animated Textures
        
        //List of animated textures that cycle depending on the time of day
        private List<AnimatedTexture> m_lanmtexCycleBG;

        // the current member selected
        public int m_nMenuSelection;
        /// <summary>
        /// HandleLeft and HandleRight keep these within 0..10.
        /// </summary>
        public int m_nMusicVolume;
        public int m_nSFXVolume;

        //Texture for the music volume slider icon
        public AnimatedTexture texMusicSlider;

        //Texture for the sound fx volume slider icon
        public AnimatedTexture texFXSlider;

        /// <summary>
        /// Slider X is the base X plus the increment times the volume. At volume 10 that is 485.5 +
        /// 19.25 * 10 = 678, the starting X set in the load method. At 0 it is 485.5.
        /// </summary>
        public float fSliderIncrement;
        public float vMusicSliderPosX;
        public float vSFXSliderPosX;

        /// <summary>
        /// Constructor for Sound Options Menu.
        /// </summary>
        public SoundOptionsMenu()
        {
        }

        /// <summary>
        /// Loads the Sound Options Menu
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="viewport"></param>
        public void LoadSoundOptionsMenu(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            //size cycling background list
            m_lanmtexCycleBG = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            m_nMenuSelection = 0;

            m_nMusicVolume = 10;
            m_nSFXVolume = 10;

            vMusicSliderPosX = 485.5f;
            vSFXSliderPosX = 485.5f;

            fSliderIncrement = 19.25f;

            // One background per EDayCycle value, stored at the index of that value.
            // DrawSoundOptionsMenu indexes the list by TownBackground.DayCycle.
            for (int nItr = 0; nItr < (int)TownBackground.EDayCycle.eNumDayCycles; nItr++)
            {
                //add and initialize the uninitialize selected blank space background
                m_lanmtexCycleBG.Add(new AnimatedTexture());

                texMusicSlider = new AnimatedTexture();
                texFXSlider = new AnimatedTexture();

                if (nItr == (int)TownBackground.EDayCycle.eDay)
                {
                    m_lanmtexCycleBG[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_audio", 1, 1, 1, 0, 0, false);
                }
                else if (nItr == (int)TownBackground.EDayCycle.eNight)
                { 
                    m_lanmtexCycleBG[nItr].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_audio", 1, 1, 1, 0, 0, false);
                }
                texMusicSlider.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_audio_slider", 1, 1, 1, 0, 0, false);
                texFXSlider.Load(graphics.GraphicsDevice, content, "Images/menu/townmap_audio_slider", 1, 1, 1, 0, 0, false);

                m_lanmtexCycleBG[nItr].SpritePosition = new Vector2(640, 360);

                // An X of 678 is the volume-10 position, matching the starting volumes. The two
                // sliders sit 100 pixels apart, the same as the label rows.
                texMusicSlider.SpritePosition = new Vector2(678, 265);
                texFXSlider.SpritePosition = new Vector2(678, 365);
            }

        }

        /// <summary>
        /// Draws the elements within the Sound Options Menu.
        /// </summary>
        /// <param name="batch"></param>
        public void DrawSoundOptionsMenu(SpriteBatch batch)
        {
            //scale and draw the cycling animated texture within the determined time of day
            //decide which texture to manipulate depening on the time
            int nCycle = (int)TownBackground.DayCycle;

            // Call the load method first. TownBackground.DayCycle must also be below
            // eNumDayCycles, or this index is out of range.
            m_lanmtexCycleBG[nCycle].DrawFrame(batch);

            texMusicSlider.DrawFrame(batch);
            texFXSlider.DrawFrame(batch);

            // Until the font is loaded, only the background and the sliders are drawn.
            if (TownBackground.arialBlack != null)
            {

                Color colorSelected = TownBackground.g_colorHighlightedOptions;
                Color colorNotSelected = Color.Black;

                // Labels are placed from the background's position. At (640, 360) the first label
                // is at (475, 215).
                Vector2 vMenuItemPos = new Vector2(m_lanmtexCycleBG[nCycle].SpritePosition.X - 165, m_lanmtexCycleBG[nCycle].SpritePosition.Y - 145);

                Color colCurrent = colorNotSelected;

                if (m_nMenuSelection == 0) colCurrent = colorSelected;

                batch.DrawString(TownBackground.arialBlack, string.Format("  music volume", m_nMusicVolume), vMenuItemPos, colCurrent);

                vMenuItemPos.Y += 100;

                colCurrent = colorNotSelected;

                if (m_nMenuSelection == 1) colCurrent = colorSelected;

                batch.DrawString(TownBackground.arialBlack, string.Format("sound fx volume", m_nSFXVolume), vMenuItemPos, colCurrent);

                vMenuItemPos.Y += 100;

            }
        }

        /// <summary>
        /// Logic for pressing up in the Sound Options Menu
        /// </summary>
        public void HandleUp()
        {
            // The selection stops at row 0 and does not wrap.
            if (m_nMenuSelection > 0)
            {
                m_nMenuSelection--;
            }
        }

        /// <summary>
        /// Logic for pressing down in the Sound Options Menu
        /// </summary>
        public void HandleDown()
        {
            // Row 1 is the last row, so the selection stops here without wrapping.
            if (m_nMenuSelection < 1)
            {
                m_nMenuSelection++;
            }
        }

        /// <summary>
        /// Logic for pressing left on the Sound Options Menu
        /// </summary>
        public void HandleLeft()
        {
            switch (m_nMenuSelection)
            {
                case 0:
                    // Stop at 0. X is recomputed from the volume rather than stepped, so it cannot
                    // drift from the volume.
                    if (m_nMusicVolume > 0)
                    {
                        m_nMusicVolume--;
                        texMusicSlider.SpritePosition.X = vMusicSliderPosX + (fSliderIncrement * m_nMusicVolume);
                    }
                    break;
                case 1:
                    if (m_nSFXVolume > 0)
                    {
                        m_nSFXVolume--;
                        texFXSlider.SpritePosition.X = vSFXSliderPosX + (fSliderIncrement * m_nSFXVolume);
                    }
                    break;
            }
        }

        /// <summary>
        /// Generic logic for pressing right on the Sound Options Menu
        /// </summary>
        public void HandleRight()
        {
            switch (m_nMenuSelection)
            {
                case 0:
                    // Capped at 10. That puts the slider at X 678.
                    if (m_nMusicVolume < 10)
                    {
                        m_nMusicVolume++;
                        texMusicSlider.SpritePosition.X = vMusicSliderPosX + (fSliderIncrement * m_nMusicVolume);
                    }
                    break;
                case 1:
                    if (m_nSFXVolume < 10)
                    {
                        m_nSFXVolume++;
                        texFXSlider.SpritePosition.X = vSFXSliderPosX + (fSliderIncrement * m_nSFXVolume);
                    }
                    break;
            }
        }
    }
}
