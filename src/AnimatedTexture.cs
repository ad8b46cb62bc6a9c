using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BumbleGame
{
    /// <summary>
    /// Plays a sprite sheet cut into framesWide by framesTall equal cells, numbered row by row from
    /// 0. It steps from firstFrame to lastFrame either as a loop or back and forth, and keeps a
    /// hitbox centred on SpritePosition.
    /// </summary>
    public class AnimatedTexture
    {
        public int framesWide; //How many frames are on the row 
        public int framesTall; //How many frames are on the column
        private int FrameHeight = 0; //From the image, how high is one frame
        private int FrameWidth = 0; //From the image, how wide is one frame
        public int FrameRight; //When drawn, what are the INDICES of the row and column, respectively
        public int FrameDown;
        public int firstFrame; //Animation is played from this frame to lastFrame.
        public int lastFrame;
        public int currentFrame;
        public bool Paused; //Paused=1 pauses the animation
        public bool symmetricTexture; //Some animations loop as 1,2,3,4 -> 4,3,2,1 -> 1,2,3,4. Some just go 5 -> 6 -> 7 ->.. -> lastFrame. Use this bool to declare which one the animation uses.
        /// <summary>
        /// True while a back-and-forth animation steps upward; UpdateFrame flips it at either end
        /// of the range.
        /// </summary>
        public bool increasingFrames; //IGNORE THIS! This is used in synchronization to symmetric animations.
        public Texture2D aTexture; //Texture and spritesheet
        private Vector2 SpriteOrigin; //Center of sprite. Will be rotated and scaled around this point.
        public Vector2 SpritePosition; //screen coordinate for sprite
        public float SpriteRotation; //Current rotation angle, from the center of the sprite
        public float SpriteScale; //Current scale, centered on the sprite origin
        public float SpriteLayer; //Layer to be drawn on, ranged between 0 and 1. This is offset from the "painter's algorithm", that is, drawing things in the order you want them to layer, semi arbitrary.
        public float TimePerFrame; //One divided by the frames per second at which the animation should run. Update() accepts the elapsed time and takes from this var the time elapsed frame by frame.
        /// <summary>
        /// Seconds gathered toward the next frame step; the time left over after a step is kept,
        /// not dropped.
        /// </summary>
        public float TotalElapsed; 
        /// <summary>
        /// Pixel size of the source rectangle. Load sets them to one whole cell, and only the float
        /// DrawFrame overload changes them afterwards.
        /// </summary>
        public float recHeight; //Size of visible section in pixels
        public float recWidth;
        public float fHitBoxWidthScale; //Scales the hitbox based on the sprite dimensions and a percentage, 1=100% of width, 5/6 = 83% of width, etc.
        public float fHitBoxHeightScale;
        public HitBox2D HitBox2; //Box formed from two 2d vectors, representing the bottom left and upper right corners of the box formed by the top 2 verts of the hitbox..
        public Color tint; //Colors and spriteFX for drawing
        public SpriteEffects spriteFX;

        private Rectangle sourcerect;
        private int rectStartY;
        private int rectStartX;

        #region Methods

        public AnimatedTexture()
        {
            fHitBoxWidthScale = 1f;
            fHitBoxHeightScale = 1f;
            SpriteRotation = 0;
            SpriteScale = 1;
            SpriteLayer = 1;
            tint = Color.White;
            symmetricTexture = false;
            increasingFrames = true;
            spriteFX = SpriteEffects.None;
        }

        /// <summary>
        /// framesWide and framesTall must be nonzero, since the cell size comes from integer
        /// division. A sheet 256 pixels wide with 8 frames gives cells 32 wide; a width that
        /// doesn't divide evenly drops the remainder.
        /// </summary>
        public void Load(GraphicsDevice device, ContentManager content, string asset, int FramesWide, int FramesTall, int FramesPerSec, int FirstFrame, int LastFrame, bool symmetric) //Load a sprite using an asset
        {
            framesWide = FramesWide;
            framesTall = FramesTall;
            firstFrame = FirstFrame;
            currentFrame = firstFrame; //Start current frame at first
            symmetricTexture = symmetric; 
            lastFrame = LastFrame;

            aTexture = content.Load<Texture2D>(asset);

            // Float division: 8 frames per second gives 0.125 s per frame, while 0 gives infinity,
            // so the animation never steps.
            TimePerFrame = (float)1 / FramesPerSec; //If you want 1 frame per second, then the animation will take 1 second to play, so it will last TimePerFrame from Update() method

            FrameRight = 0;
            FrameDown = 0;
            TotalElapsed = 0; //Nothing has been played yet
            Paused = false; //start unpaused

            // Half a cell, so rotation and scale pivot on the cell's centre: 256 / 8 / 2 = 16.
            SpriteOrigin.X = aTexture.Width / framesWide / 2; // <Texture pixel width>/<frames wide>/2
            SpriteOrigin.Y = aTexture.Height / framesTall / 2;
            FrameWidth = aTexture.Width / framesWide;
            FrameHeight = aTexture.Height / framesTall;
            recHeight = FrameHeight;
            recWidth = FrameWidth;
            // Built from SpritePosition as it is now; a position set after Load reaches the hitbox
            // only on the next UpdateFrame. The scales multiply the half cell, so 1 covers the
            // whole cell.
            HitBox2 = new HitBox2D(new Vector2(SpritePosition.X - SpriteOrigin.X * fHitBoxWidthScale, SpritePosition.Y - SpriteOrigin.Y * fHitBoxHeightScale), new Vector2(SpritePosition.X + SpriteOrigin.X * fHitBoxWidthScale, SpritePosition.Y + SpriteOrigin.Y * fHitBoxHeightScale));

            rectStartY = FrameHeight * FrameDown;
            rectStartX = FrameWidth * FrameRight;
            sourcerect = new Rectangle(rectStartX, rectStartY, (int)recWidth, (int)recHeight);
        }
        /// <summary>
        /// Same as the other Load but takes a texture already loaded; aTexture then refers to that
        /// same Texture2D, so both sprites share it.
        /// </summary>
        public void Load(GraphicsDevice device, ContentManager content, Texture2D asset, int FramesWide, int FramesTall, int FramesPerSec, int FirstFrame, int LastFrame, bool symmetric) //Load a sprite using an asset
        {
            framesWide = FramesWide;
            framesTall = FramesTall;
            firstFrame = FirstFrame;
            currentFrame = firstFrame; //Start current frame at first
            symmetricTexture = symmetric;
            lastFrame = LastFrame;

            aTexture = asset;

            TimePerFrame = (float)1 / FramesPerSec; //If you want 1 frame per second, then the animation will take 1 second to play, so it will last TimePerFrame from Update() method

            FrameRight = 0;
            FrameDown = 0;
            TotalElapsed = 0; //Nothing has been played yet
            Paused = false; //start unpaused

            SpriteOrigin.X = aTexture.Width / framesWide / 2; // <Texture pixel width>/<frames wide>/2
            SpriteOrigin.Y = aTexture.Height / framesTall / 2;
            FrameWidth = aTexture.Width / framesWide;
            FrameHeight = aTexture.Height / framesTall;
            recHeight = FrameHeight;
            recWidth = FrameWidth;
            HitBox2 = new HitBox2D(new Vector2(SpritePosition.X - SpriteOrigin.X * fHitBoxWidthScale, SpritePosition.Y - SpriteOrigin.Y * fHitBoxHeightScale), new Vector2(SpritePosition.X + SpriteOrigin.X * fHitBoxWidthScale, SpritePosition.Y + SpriteOrigin.Y * fHitBoxHeightScale));

            rectStartY = FrameHeight * FrameDown;
            rectStartX = FrameWidth * FrameRight;
            sourcerect = new Rectangle(rectStartX, rectStartY, (int)recWidth, (int)recHeight);
        }
        /// <summary>
        /// Recomputes cell size and origin after aTexture, framesWide or framesTall change. It
        /// leaves currentFrame, the frame range, TimePerFrame, the hitbox and sourcerect as they
        /// are, and the drawn cell goes back to (0,0) until the next frame step.
        /// </summary>
        public void ResetTextureProperties() //Runs when called, syncs the rest of the components of the animation to the call. To be used after changing some things and replacing others, for example, after switching textures!
        {
            FrameRight = 0;
            FrameDown = 0;
            TotalElapsed = 0; //Nothing has been played yet
            Paused = false; //start unpaused

            SpriteOrigin.X = aTexture.Width / framesWide / 2; // <Texture pixel width>/<frames wide>/2
            SpriteOrigin.Y = aTexture.Height / framesTall / 2;
            FrameWidth = aTexture.Width / framesWide;
            FrameHeight = aTexture.Height / framesTall;
            recHeight = FrameHeight;
            recWidth = FrameWidth;

            rectStartY = FrameHeight * FrameDown;
            rectStartX = FrameWidth * FrameRight;
        }

        /// <summary>
        /// Set SpritePosition before calling. The hitbox is moved first, even while paused, so
        /// collision keeps following a paused sprite.
        /// </summary>
        public void UpdateFrame(float elapsed) //Run first in update method. NOTE!
        {
            //Move the hitbox to the graphic sprite
            HitBox2.Min.X = SpritePosition.X - SpriteOrigin.X * fHitBoxWidthScale;
            HitBox2.Min.Y = SpritePosition.Y - SpriteOrigin.Y * fHitBoxHeightScale;
            HitBox2.Max.X = SpritePosition.X + SpriteOrigin.X * fHitBoxWidthScale;
            HitBox2.Max.Y = SpritePosition.Y + SpriteOrigin.Y * fHitBoxHeightScale;

            if (Paused) return; //break if the animation is paused, no need to keep moving on; don't change frames.

            TotalElapsed += elapsed; //Add the total elapsed time. If 60 60fps cycles, this would be the same as elapsed*60, so it compares to TimePerFrame and if totalElapsed < TimePerFrame then...

            // Strictly greater, and at most one step per call. If elapsed spans several frames,
            // the extra time stays in TotalElapsed and is worked off in later calls.
            if (TotalElapsed > TimePerFrame) //If it has been more than a frame, then go to the next frame, take away TimePerFrame from total and accumulate again. Ensures the same animation speed on all machines.
            {
                if (increasingFrames) currentFrame++;   //Go to next frame normally
                else currentFrame--; //Go to prev frame normally

                if (!symmetricTexture && currentFrame > lastFrame) currentFrame = firstFrame; //If not symmetric and if its last frame, reset.
                // With firstFrame 0 and lastFrame 4 this plays 0,1,2,3,4,3,2,1,0,1..., showing
                // each end once per turn.
                if (symmetricTexture && currentFrame > lastFrame) //If symmetric, however, go to second to last frame and start backwards.
                {
                    currentFrame = lastFrame - 1;
                    increasingFrames = false;
                }

                if (symmetricTexture && currentFrame < firstFrame)//etc.
                {
                    currentFrame = firstFrame + 1;
                    increasingFrames = true;
                }

                // Row of the cell: with framesWide 8, frame 10 is in row 1.
                FrameDown = currentFrame / framesWide; //Set down offset amount

                // Column of the cell: frame 10 with framesWide 8 is column 2. For frames in the
                // first row, both branches give currentFrame.
                if (currentFrame > framesWide - 1) //If its outside the row, wrap around.
                    FrameRight = currentFrame % framesWide;
                else
                    FrameRight = currentFrame;

                // Subtracting instead of zeroing keeps the average rate tied to real time.
                TotalElapsed -= TimePerFrame;
            }
        }

        public void DrawFrame(SpriteBatch Batch) //MAIN DRAW METHOD: makes sourcerect on the appropriate spritesheet section and draws this obj around spriteposition
        {
            // Both arguments are int, so this resolves to the (int, int) overload, which takes
            // them as cell indices. It does not reach the (float, float) one, which takes a pixel
            // size.
            DrawFrame(Batch, FrameRight, FrameDown); //Send index of the frame ((0,0) to (framesWide,framesTall)), which runs a src rect draw
        }
        /// <summary>
        /// The arguments are a pixel size, stored in recWidth and recHeight so later draws keep the
        /// same crop. The crop keeps the cell's top-left corner, and the cell comes from the
        /// FrameRight and FrameDown fields.
        /// </summary>
        public void DrawFrame(SpriteBatch Batch, float fRecWidth, float fRecHeight) //DRAW METHOD SECOND PART: changes the draw window into srcrect
        {
            int dFrameRectStepDown = FrameHeight * FrameDown; //Current position in texture height position is the overall height (in a sheet of 6x6, FrameWidth is the literal: <texture width>/6, or 50). AN OFFSET
            int dFrameRectStepRight = FrameWidth * FrameRight; //Get perspective w/ h.
            recWidth = fRecWidth;
            recHeight = fRecHeight;

            sourcerect.X = dFrameRectStepRight;
            sourcerect.Y = dFrameRectStepDown;
            sourcerect.Width = (int)recWidth;
            sourcerect.Height = (int)recHeight;

            // Alpha is replaced from Game1.gSaturate on every draw, so any alpha the caller put on
            // tint is lost; DrawFrameIgnoreSaturationShader keeps it.
            tint.A = (byte)Game1.gSaturate;
            Batch.Draw(aTexture, SpritePosition, sourcerect, tint, SpriteRotation, SpriteOrigin, SpriteScale, spriteFX, SpriteLayer);
        }
        /// <summary>
        /// The parameters hide the fields of the same names, so any cell can be drawn without
        /// touching animation state. A crop smaller than the cell keeps its bottom-right corner:
        /// FrameWidth 32, column 2 and recWidth 20 give X = 64 + 32 - 20 = 76.
        /// </summary>
        internal void DrawFrame(SpriteBatch Batch, int FrameRight, int FrameDown) //DRAW METHOD THIRD PART, THE ACTUAL THIRD PART: takes the indices and draws a sourcerect out of them
        {
            int dFrameRectStepDown = FrameHeight * FrameDown; //Current position in sheet
            // The exact comparison holds after Load, since recHeight is set from the int
            // FrameHeight.
            if (recHeight != FrameHeight)
                dFrameRectStepDown = (int)(FrameHeight * FrameDown + FrameHeight - recHeight); //recalc using rec dimensions
            int dFrameRectStepRight = FrameWidth * FrameRight; //Get persp of w/ h
            if (recWidth != FrameWidth)
                dFrameRectStepRight = (int)(FrameWidth * FrameRight + FrameWidth - recWidth); //recalc using rec dimensions
            sourcerect.X = dFrameRectStepRight;
            sourcerect.Y = dFrameRectStepDown;
            sourcerect.Width = (int)recWidth;
            sourcerect.Height = (int)recHeight;

            tint.A = (byte)Game1.gSaturate;
            Batch.Draw(aTexture, SpritePosition, sourcerect, tint, SpriteRotation, SpriteOrigin, SpriteScale, spriteFX, SpriteLayer);
        }

        public void DrawFrameIgnoreSaturationShader(SpriteBatch Batch) //See docs for DrawFrame; same thing but doesn't apply a shader to it
        {
            DrawFrameIgnoreSaturationShader(Batch, FrameRight, FrameDown);
        }
        /// <summary>
        /// Same as the int DrawFrame overload but leaves tint.A as the caller set it.
        /// </summary>
        internal void DrawFrameIgnoreSaturationShader(SpriteBatch Batch, int FrameRight, int FrameDown) //See docs for DrawFrame; same thing but doesn't apply a shader to it
        {
            int dFrameRectStepDown = FrameHeight * FrameDown; //Current position in texture height position is the overall height (in a sheet of 6x6, FrameWidth is the literal: <texture width>/6, or 50). AN OFFSET
            if (recHeight != FrameHeight)
                dFrameRectStepDown = (int)(FrameHeight * FrameDown + FrameHeight - recHeight);
            int dFrameRectStepRight = FrameWidth * FrameRight; //Get persp of w/ h
            if (recWidth != FrameWidth)
                dFrameRectStepRight = (int)(FrameWidth * FrameRight + FrameWidth - recWidth);
            sourcerect.X = dFrameRectStepRight;
            sourcerect.Y = dFrameRectStepDown;
            sourcerect.Width = (int)recWidth;
            sourcerect.Height = (int)recHeight;

            Batch.Draw(aTexture, SpritePosition, sourcerect, tint, SpriteRotation, SpriteOrigin, SpriteScale, spriteFX, SpriteLayer);
        }

        public bool IsPaused //Paused getter
        {
            get
            {
                return Paused;
            }
        }
        /// <summary>
        /// Leaves Paused and increasingFrames alone; a back-and-forth animation caught moving down
        /// turns round on its next step. The cell goes to (0,0), which matches firstFrame only when
        /// firstFrame is 0.
        /// </summary>
        public void Reset() //Don't use, mostly
        {
            FrameRight = 0;
            FrameDown = 0;
            TotalElapsed = 0;
            currentFrame = firstFrame;
        }
        /// <summary>
        /// Playing again starts from firstFrame.
        /// </summary>
        public void Stop() //Don't use, mostly
        {
            Pause();
            Reset();
        }
        public void Play() //Unpause animation and set went to unpaused.
        {
            Paused = false;
        }
        public void Pause()
        {
            Paused = true;
        }
        /// <summary>
        /// Values multiply the half cell on each side, so 0.8 gives a box 80% of the cell.
        /// Negatives become 0, shrinking that axis to a line through SpritePosition. The box
        /// changes on the next UpdateFrame.
        /// </summary>
        public void SetHitBoxOffset(float fWidthScale, float fHeightScale) //Call to adjust size of hitbox. 1f = 100%, 0.8f = 80%...
        {
            if (fWidthScale >= 0) fHitBoxWidthScale = fWidthScale;
            else fHitBoxWidthScale = 0;
            if (fHeightScale >= 0) fHitBoxHeightScale = fHeightScale;
            else fHitBoxHeightScale = 0;
        }
        #endregion
    }
}
