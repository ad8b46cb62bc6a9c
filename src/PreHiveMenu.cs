/*
 * Draws one centred image, with the day and night entries loading the same asset, and shakes it
 * briefly each time it becomes active. ShakeTimer bounds the whole shake, and each run of
 * ShakeTimerSmall drives one Hermite wobble whose amplitude, tangent, drops by 0.15 afterwards.
 * SetActive(false) resets both timers and tangent so the next activation shakes again.
 * LoadPreHiveMenu must run before drawing or deactivating, because it creates the list and the
 * timers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    public class PreHiveMenu
    {
        List<AnimatedTexture> m_lanmtexCycleBG;
        bool m_bIsActive;     

        public GameTimer ShakeTimer;
        public GameTimer ShakeTimerSmall;
        float tangent;

        public PreHiveMenu()
        {
            m_bIsActive = false;
        }

        public void LoadPreHiveMenu(GraphicsDeviceManager graphics, ContentManager content, Viewport viewport)
        {
            m_lanmtexCycleBG = new List<AnimatedTexture>((int)TownBackground.EDayCycle.eNumDayCycles);

            for (int i = 0; i < (int)TownBackground.EDayCycle.eNumDayCycles; i++)
            {
                m_lanmtexCycleBG.Add(new AnimatedTexture());
                m_lanmtexCycleBG[i].Load(graphics.GraphicsDevice, content, "Images/menu/townmap_home", 1, 1, 1, 0, 0, false);

                // (640, 360) is the middle of a 1280 by 720 area.
                m_lanmtexCycleBG[i].SpritePosition = new Vector2(640f, 360f); //we want this centered
            }

            ShakeTimer = new GameTimer();
            ShakeTimer.Duration = 300;
            ShakeTimer.Reset();

            ShakeTimerSmall = new GameTimer();
            ShakeTimerSmall.Duration = 100;
            ShakeTimerSmall.Reset();

            tangent = 0.5f;
        }
       
        /// <summary>
        /// Does nothing while inactive. The timers advance only here, so the shake runs only while
        /// the menu is active and drawn.
        /// </summary>
        public void DrawPreHiveMenu(SpriteBatch batch, float elapsed) //day or night
        {
            if (m_bIsActive)
            {
                int nCycle = (int)TownBackground.DayCycle;

                ShakeTimer.Update(elapsed);
                ShakeTimerSmall.Update(elapsed);

                if (!ShakeTimer.IsDone)
                {
                    // The angle is 0 at the start, middle and end of each wobble and peaks near
                    // ±0.047 radians at the quarter points when tangent is 0.5.
                    m_lanmtexCycleBG[nCycle].SpriteRotation =
                        MathHelper.Hermite(0, tangent, 0, tangent, 1 - (ShakeTimerSmall.Remaining / ShakeTimerSmall.Duration));

                    // Each finished wobble restarts the small timer with a smaller amplitude: 0.5,
                    // then 0.35, then 0.2.
                    if (ShakeTimerSmall.IsDone)
                    {
                        ShakeTimerSmall.Reset();
                        tangent -= 0.15f;
                    }
                }
                else
                {
                    m_lanmtexCycleBG[nCycle].SpriteRotation = 0.0f;
                }

                m_lanmtexCycleBG[nCycle].DrawFrame(batch);
            }
        }

        public bool GetActive() { return m_bIsActive; }
        /// <summary>
        /// Activating does not touch the timers. The reset on deactivation is what rearms the shake
        /// for next time.
        /// </summary>
        public void SetActive(bool bIsActive)
        {
            m_bIsActive = bIsActive;
            if (m_bIsActive)
            {
                int nCycle = (int)TownBackground.DayCycle;
                
            }

            if (!bIsActive)
            {
                //resetting the timers when we deactivate
                //the menu will restart them every draw if active
                ShakeTimerSmall.Reset();
                ShakeTimer.Reset();
                tangent = 0.5f;
            }
        }       
    }
}
