using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BumbleGame
{
    class Menu
    {
        AnimatedTexture TitleTex, CopyrightTex, PressStartTex;
        AnimatedTexture DayNightButtonTex, RibbonCounterTex;
        AnimatedTexture Pig, PigWings;
        /// <summary>
        /// PressStartGrowingIn selects the first grow-in curve; after it, PressStartGrowing
        /// alternates between the growing and shrinking pulse curves.
        /// </summary>
        bool transitionOut, PressStartGrowing, PressStartGrowingIn;
        Vector2 TitleOffscreenPos, TitleOnscreenPos, TitleTangent;
        Vector2 CopyrightOffscreenPos, CopyrightOnscreenPos, CopyrightTangent;
        Vector2 PressStartPos, DayNightOffscreenPos, DayNightPos;
        Vector2 RibbonCounterOffscreenPos, RibbonCounterPos;
        Vector2 PigStartPos, PigEndPos, PigTangent;
        GameTimer TitleTransitionTimer, CopyrightTransitionTimer;
        GameTimer PressStartPulseTimer, PigFlyOutTimer;
        /// <summary>
        /// Scale of the press-start sprite when start was pressed, used as the start of its shrink
        /// curve.
        /// </summary>
        float PressStartTempScale;
        public bool waiting, transitionIn, transitionComplete;

        /// <summary>
        /// Sets the same flags as ResetStartScreen but does not call it, because that method writes
        /// to textures and timers that stay null until LoadMenu runs.
        /// </summary>
        public Menu()
        {
            transitionIn = true;
            transitionOut = false;
            transitionComplete = false;
            PressStartGrowing = true;
            PressStartGrowingIn = true;
            waiting = false;
        }

        public void LoadMenu(GraphicsDeviceManager graphics,
            ContentManager content, Viewport viewport)
        {
            TitleTex = new AnimatedTexture();
            CopyrightTex = new AnimatedTexture();
            PressStartTex = new AnimatedTexture();
            DayNightButtonTex = new AnimatedTexture();
            RibbonCounterTex = new AnimatedTexture();
            Pig = new AnimatedTexture();
            PigWings = new AnimatedTexture();
            TitleTex.Load(graphics.GraphicsDevice, content,
                "Images/townmap_title", 1, 1, 1, 0, 0, false);
            CopyrightTex.Load(graphics.GraphicsDevice, content,
                "Images/townmap_copyright", 1, 1, 1, 0, 0, false);
            PressStartTex.Load(graphics.GraphicsDevice, content,
                "Images/townmap_pressstart", 1, 1, 1, 0, 0, false);
            DayNightButtonTex.Load(graphics.GraphicsDevice, content,
                "Images/menu/townmap_daytime", 1, 1, 1, 0, 0, false);
            RibbonCounterTex.Load(graphics.GraphicsDevice, content,
                "Images/menu/townmap_dayribbons", 1, 1, 1, 0, 0, false);
            Pig.Load(graphics.GraphicsDevice, content,
                "Images/bp_avatar_yellow_5of8", 8, 1, 8, 0, 4, true);
            PigWings.Load(graphics.GraphicsDevice, content,
                "Images/bp_avatar_wing_5of8", 8, 1, 60, 0, 4, true);
            
            TitleOffscreenPos = new Vector2(640, -300);
            TitleOnscreenPos = new Vector2(640, 170);
            TitleTangent = new Vector2(0, 200);
            CopyrightOffscreenPos = new Vector2(640, 1020);
            CopyrightOnscreenPos = new Vector2(640, 570);
            CopyrightTangent = new Vector2(0, -200);
            PressStartPos = new Vector2(840, 360);
            DayNightOffscreenPos = new Vector2(162, -400);
            DayNightPos = new Vector2(162, 125);
            RibbonCounterOffscreenPos = new Vector2(945, -400);
            RibbonCounterPos = new Vector2(945, 93);
            PigStartPos = new Vector2(671, 381);
            PigEndPos = new Vector2(550, 381);
            // This tangent applies only at the end point, so the pig dips down mid-flight and
            // rises into PigEndPos; at halfway it sits at (610.5, 381 + 600 × 0.125 = 456).
            PigTangent = new Vector2(0, -600);

            TitleTransitionTimer = new GameTimer();
            TitleTransitionTimer.Duration = 1000;
            CopyrightTransitionTimer = new GameTimer();
            CopyrightTransitionTimer.Duration = 1200;
            PressStartPulseTimer = new GameTimer();
            PressStartPulseTimer.Duration = 500;
            PigFlyOutTimer = new GameTimer();
            PigFlyOutTimer.Duration = 2000;
            ResetStartScreen();
        }

        /// <summary>
        /// Returns every sprite to its hidden start and every flag to the entry phase, so the whole
        /// sequence can be replayed; LoadMenu must have run first.
        /// </summary>
        public void ResetStartScreen()
        {
            TitleTex.SpritePosition = TitleOffscreenPos;
            TitleTex.SpriteScale = 0;
            CopyrightTex.SpritePosition = CopyrightOffscreenPos;
            CopyrightTex.SpriteScale = 0;
            PressStartTex.SpritePosition = PressStartPos;
            PressStartTex.SpriteScale = 0;
            DayNightButtonTex.SpritePosition = DayNightOffscreenPos;
            DayNightButtonTex.SpriteScale = 0;
            RibbonCounterTex.SpritePosition = RibbonCounterOffscreenPos;
            RibbonCounterTex.SpriteScale = 0;
            Pig.SpritePosition = PigStartPos;
            Pig.SpriteScale = 0.0f;
            PigWings.SpritePosition = PigStartPos;
            PigWings.SpriteScale = 0.0f;
            TitleTransitionTimer.Reset();
            CopyrightTransitionTimer.Reset();
            PressStartPulseTimer.Reset();
            PigFlyOutTimer.Reset();
            waiting = false;
            transitionComplete = false;
            transitionOut = false;
            transitionIn = true;
            PressStartGrowing = true;
            PressStartGrowingIn = true;
        }

        public void UpdateMenu(float elapsed)
        {
            // Only one phase runs per call, tested in the order transitionIn, waiting,
            // transitionOut; once none is true, the sprites keep their last values.
            if (transitionIn)
            {
                TitleTransitionTimer.Update(elapsed);
                // 1 - Remaining / Duration rises from 0 to 1 as the timer runs. With tangents of
                // ±200, y is -15 at halfway and about 175 at 0.9, a small overshoot before
                // settling at 170.
                TitleTex.SpritePosition = Vector2.Hermite(TitleOffscreenPos,
                    TitleTangent, TitleOnscreenPos, -TitleTangent,
                    1 - TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                // Scale goes from 0 to 1 with tangent 1 at the start and -1 at the end: 0.75 at
                // halfway and about 1.06 at 0.9, so the sprite briefly grows past full size.
                TitleTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 1.0f,
                    -1.0f, 1 - TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                CopyrightTransitionTimer.Update(elapsed);
                CopyrightTex.SpritePosition = Vector2.Hermite(
                    CopyrightOffscreenPos, CopyrightTangent, CopyrightOnscreenPos,
                    -CopyrightTangent, 1 - CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);
                CopyrightTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 1.0f,
                    -1.0f, 1 - CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);
                if (TitleTransitionTimer.IsDone && CopyrightTransitionTimer.IsDone)
                {
                    transitionIn = false;
                    waiting = true;
                    TitleTransitionTimer.Reset();
                    CopyrightTransitionTimer.Reset();
                }
            }
            else if (waiting)
            {
                PressStartPulseTimer.Update(elapsed);
                // The first pulse grows from 0 to 0.8 (0.65 at halfway). Clearing both flags
                // afterwards sends the next cycle to the shrinking branch.
                if (PressStartGrowingIn)
                {
                    PressStartTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 0.8f,
                    -1.0f, 1 - PressStartPulseTimer.Remaining /
                    PressStartPulseTimer.Duration);
                    if (PressStartPulseTimer.IsDone)
                    {
                        PressStartGrowingIn = false;
                        PressStartGrowing = false;
                        PressStartPulseTimer.Reset();
                    }
                }
                else if (PressStartGrowing)
                {
                    // Grows from 0.6 back to 0.8, then hands over to the shrinking branch.
                    PressStartTex.SpriteScale = MathHelper.Hermite(0.6f, 0.3f, 0.8f,
                    -0.3f, 1 - PressStartPulseTimer.Remaining /
                    PressStartPulseTimer.Duration);
                    if (PressStartPulseTimer.IsDone)
                    {
                        PressStartGrowing = false;
                        PressStartPulseTimer.Reset();
                    }
                }
                else
                {
                    // Shrinks from 0.8 to 0.6; this branch and the growing one alternate, one
                    // timer duration each, for as long as waiting stays true.
                    PressStartTex.SpriteScale = MathHelper.Hermite(0.8f, 0.3f, 0.6f,
                    -0.3f, 1 - PressStartPulseTimer.Remaining /
                    PressStartPulseTimer.Duration);
                    if (PressStartPulseTimer.IsDone)
                    {
                        PressStartGrowing = true;
                        PressStartPulseTimer.Reset();
                    }
                }
            }
            else if (transitionOut)
            {
                // The fraction here is Remaining / Duration without the 1 -, so it falls from 1 to
                // 0 and the entry curves run backwards: the sprites go offscreen and down to scale
                // 0.
                TitleTransitionTimer.Update(elapsed);
                TitleTex.SpritePosition = Vector2.Hermite(TitleOffscreenPos,
                    TitleTangent, TitleOnscreenPos, -TitleTangent, 
                    TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                TitleTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 1.0f,
                    -1.0f, TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                CopyrightTransitionTimer.Update(elapsed);
                CopyrightTex.SpritePosition = Vector2.Hermite(
                    CopyrightOffscreenPos, CopyrightTangent, CopyrightOnscreenPos,
                    -CopyrightTangent, CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);
                CopyrightTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 1.0f,
                    -1.0f, CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);                
                DayNightButtonTex.SpritePosition = Vector2.Hermite(
                    DayNightOffscreenPos, -CopyrightTangent, DayNightPos,
                    CopyrightTangent, 1 - CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);
                DayNightButtonTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f,
                    1.0f, -1.0f, 1 - CopyrightTransitionTimer.Remaining /
                    CopyrightTransitionTimer.Duration);
                // Follows the title timer instead, so the ribbon counter arrives over 1000 rather
                // than 1200.
                RibbonCounterTex.SpritePosition = Vector2.Hermite(
                    RibbonCounterOffscreenPos, -CopyrightTangent, RibbonCounterPos,
                    CopyrightTangent, 1 - TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                RibbonCounterTex.SpriteScale = MathHelper.Hermite(0.0f, 1.0f, 
                    1.0f, -1.0f, 1 - TitleTransitionTimer.Remaining /
                    TitleTransitionTimer.Duration);
                PigFlyOutTimer.Update(elapsed);
                Pig.SpritePosition = Vector2.Hermite(PigStartPos,
                    Vector2.Zero, PigEndPos, PigTangent,
                    1 - PigFlyOutTimer.Remaining /
                    PigFlyOutTimer.Duration);
                // Both scale tangents are zero, giving an ease from 0 to 0.7 that is 0.35 at
                // halfway.
                Pig.SpriteScale = MathHelper.Hermite(0.0f, 0.0f, 0.7f, 0.0f,
                    1 - PigFlyOutTimer.Remaining /
                    PigFlyOutTimer.Duration);
                // Pig frames advance only during the exit. The wings copy the pig's position and
                // scale after it moves, so the two sprites stay aligned.
                Pig.UpdateFrame(elapsed);
                PigWings.UpdateFrame(elapsed);
                PigWings.SpritePosition = Pig.SpritePosition;
                PigWings.SpriteScale = Pig.SpriteScale;
                PressStartPulseTimer.Update(elapsed);
                // Shrinks press-start from the scale saved in StartWasPressed down to 0, so it
                // leaves from wherever the pulse stood, without a jump.
                PressStartTex.SpriteScale = MathHelper.Hermite(PressStartTempScale,
                    1.0f, 0.0f, -1.0f, 1 - PressStartPulseTimer.Remaining /
                    PressStartPulseTimer.Duration);
                // The pulse timer is not part of this test; the pig's 2000 outlasts its 500. After
                // this the menu stops changing until ResetStartScreen.
                if (TitleTransitionTimer.IsDone && 
                    CopyrightTransitionTimer.IsDone && PigFlyOutTimer.IsDone)
                {
                    transitionComplete = true;
                    transitionOut = false;
                }
            }
        }

        /// <summary>
        /// The pulse timer is reset because the exit reuses it for the press-start shrink.
        /// </summary>
        public void StartWasPressed()
        {
            waiting = false;
            transitionOut = true;
            PressStartTempScale = PressStartTex.SpriteScale;
            PressStartPulseTimer.Reset();
        }

        /// <summary>
        /// Draws all seven sprites on every call, whatever the phase. Sprites not yet animated keep
        /// the zero scale and offscreen position set by ResetStartScreen.
        /// </summary>
        public void DrawMenu(SpriteBatch batch)
        {
            TitleTex.DrawFrame(batch);
            CopyrightTex.DrawFrame(batch);
            PressStartTex.DrawFrame(batch);
            DayNightButtonTex.DrawFrame(batch);
            RibbonCounterTex.DrawFrame(batch);
            Pig.DrawFrame(batch);
            PigWings.DrawFrame(batch);
        }
    }
}
