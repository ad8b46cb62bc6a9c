/*
 * Moves one pollen ball through a small state machine. It sways on a flower, is claimed when the
 * Bumblepig body's hitbox overlaps its own while the pig is on the top layer, then rides the left
 * or right particle emitter until its scale falls below 0.3, after which it leaves play. A loose
 * ball (state 3) either dashes diagonally for 20 updates or wanders with randomly chosen pixel
 * steps. Two Update overloads share this flow: one for scrolling flower play that can push a
 * same-coloured ball out of an occupied slot, and one that respawns the ball at a fixed start
 * point. Each call reads every ball in the shared pollenList to learn which emitter slots are
 * taken, and the emitter holding this ball is switched on and off through DischargeQuantity and
 * given a Frame index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using MercuryParticleEngine.Emitters;


namespace BumbleGame
{
    public class PollenBall : AnimatedTexture
    {
        /// <summary>
        /// 0 sits on the flower, 1 holds the left emitter slot, 2 holds the right emitter slot, and
        /// 3 is loose and moving down the screen. Both Update methods branch on this value, and
        /// other balls read it to see which slots are taken.
        /// </summary>
        public int pollenState;
        /// <summary>
        /// Colour 0 to 2 selects the sprite sheet column drawn and the emitter Frame. In the first
        /// Update, a claim replaces a ball already in a slot only when the colours match. Other
        /// values leave the column UpdateFrame picked and the emitter frames untouched.
        /// </summary>
        public int color;
        /// <summary>
        /// The claim and movement logic runs only for balls in play. The final scale check in each
        /// Update clears this whenever the scale is below 0.3.
        /// </summary>
        public bool isInPlay;
        /// <summary>
        /// Once set, it stops further overlap tests. The claim step clears it again when no slot
        /// can be had, so the ball is tested on a later update.
        /// </summary>
        public bool isOnFoot;
        /// <summary>
        /// While either transition flag is set in state 3, the ball dashes two pixels sideways and
        /// two down per update instead of wandering, and no claim is tested.
        /// </summary>
        public bool transitionLeft;
        public bool transitionRight;
        /// <summary>
        /// Raised when the ball leaves an emitter slot because its scale shrank. Only
        /// ResetBossPollen lowers it again.
        /// </summary>
        public bool justRanOut;
        /// <summary>
        /// Direction of the sway; RotatePollenOnFlower flips it at the ends of its range.
        /// </summary>
        public bool isRotatingRight;
        /// <summary>
        /// Sway value that oscillates between about -0.1 and 0.1 in steps of 0.005. It is this
        /// ball's own counter and is not read from any flower.
        /// </summary>
        public float fRotationOfFlower;
        /// <summary>
        /// The anchor the sway position is measured from. In state 0 it scrolls with the world, so
        /// the ball follows its flower.
        /// </summary>
        public Vector2 vPositionOfFlower;
        /// <summary>
        /// Counts dash steps; the dash ends once it reaches 20.
        /// </summary>
        private int transitionFrames;
        /// <summary>
        /// Counts wander steps. A new vertical step is drawn at 15, and both steps are drawn at 30,
        /// when the counter restarts.
        /// </summary>
        private int randomCounter;
        /// <summary>
        /// Pixel steps added to X and Y on each wander update. They start at 2, so a fresh ball
        /// drifts 2 right and 2 down until the first redraw.
        /// </summary>
        private int xAdd;
        private int yAdd;
        /// <summary>
        /// Fixed seeds give every PollenBall the same random sequence for each axis, so the
        /// wandering repeats identically from run to run.
        /// </summary>
        public Random xRand;
        public Random yRand;

        /// <summary>
        /// The base constructor has already set scale 1, a white tint and forward animation. Load
        /// must still be called before ResetPollenBall or drawing, since both use the texture.
        /// </summary>
        public PollenBall()
        {
            pollenState = 0;
            isInPlay = false;
            isOnFoot = false;
            transitionRight = false;
            transitionLeft = false;
            transitionFrames = 0;
            color = 0;
            fRotationOfFlower = 0;
            isRotatingRight = true;
            vPositionOfFlower = new Vector2();

            yRand = new Random(0);
            xRand = new Random(1);
            xAdd = 2;
            yAdd = 2;
        }
        /// <summary>
        /// Returns the ball to its flower state at full scale. ResetTextureProperties recomputes
        /// frame size and origin from aTexture, framesWide and framesTall, so a texture must be
        /// loaded and both counts must be nonzero. SpritePosition, vPositionOfFlower, justRanOut
        /// and the wander counters are kept, so the caller places the flower.
        /// </summary>
        public void ResetPollenBall()
        {
            this.SpriteScale = 1f;
            pollenState = 0;
            isInPlay = false;
            isOnFoot = false;
            transitionRight = false;
            transitionLeft = false;
            transitionFrames = 0;
            color = 0;
            fRotationOfFlower = 0;
            isRotatingRight = true;

            ResetTextureProperties();
        }
        /// <summary>
        /// Call once per frame during flower play. scrollY is added to the ball and its flower
        /// while in state 0, and elapsed drives the animation timer. The left emitter pair serves
        /// slot 1 and the right pair serves slot 2. pollenList must hold every ball so slot
        /// occupancy can be read from their states.
        /// </summary>
        public void Update(float scrollY, float elapsed, Emitter emitterLeft, Emitter emitterRight, Emitter emitterLeftConstant, Emitter emitterRightConstant, Bumblepig bumblepig, List<PollenBall> pollenList) //Update method. Takes scroll from the world
        {
            // Moves the hitbox to the current SpritePosition first, so the overlap test below uses
            // this frame's position.
            UpdateFrame(elapsed); //Updates the frame num

            if (isInPlay) //Run check only if it is in play, so this only runs when it is needed.
            {
                if (!isOnFoot && !transitionLeft && !transitionRight) //Look for the bee if it isnt claimed already.
                {
                    // Intersects uses strict comparisons, so boxes that only share an edge do not
                    // count as a touch.
                    if ((bumblepig.BumbleBody.HitBox2.Intersects(HitBox2) && bumblepig.onTopLayer)) //if stinger is in g source and onTopLayer
                    {
                        isOnFoot = true; //If the bee touches the pollenpack, it is claimed.
                        bool bLeftDash = false;
                        bool bRightDash = false;
                        int indexLeftDash = -1;
                        int indexRightDash = -1;
                        // bLeftDash and bRightDash become true for any ball in state 1 or 2,
                        // whatever its colour. indexLeftDash and indexRightDash keep the last
                        // index of a same-coloured holder, or -1 when none matches.
                        for (int i = 0; i < pollenList.Count; i++) //check to see if there is a dashing pollen ball to snatch up
                        {
                            if (pollenList[i].pollenState == 1) //If its staring from the left
                            {
                                if (pollenList[i].color == this.color)
                                {
                                    indexLeftDash = i;
                                    bLeftDash = true;
                                }
                                else
                                    bLeftDash = true;
                            }
                            if (pollenList[i].pollenState == 2) //if its starting from the right
                            {
                                if (pollenList[i].color == this.color)
                                {
                                    indexRightDash = i;
                                    bRightDash = true;
                                }
                                else
                                    bRightDash = true;
                            }
                        }
                        // The ball prefers the slot on its own side of the pig. Left of the pig's
                        // X it takes slot 1 when that is free and otherwise slot 2. At or right of
                        // the pig's X it tries slot 2 first.
                        if (this.SpritePosition.X < bumblepig.spritePosition.X) //If sprite is left of the pigs x:
                        {
                            if (bLeftDash) //If theres a dashing ball from the left
                            {
                                // The left slot is taken but the right slot is free, so the ball
                                // goes to the right emitter. A ball picked up from state 3 raises
                                // TownBackground.bJuggle.
                                if (!bRightDash) //if theres not a dashing ball from the right to hit it
                                {
                                    if (this.pollenState == 3)
                                        TownBackground.bJuggle = true;
                                    this.pollenState = 2; //set right dash
                                    emitterRight.DischargeQuantity = 5;
                                    emitterRightConstant.DischargeQuantity = 2;
                                    Game1.sfxBank.PlayCue("PollenPickUp");
                                }
                                else
                                {
                                    // Both slots are taken. With no same-coloured holder, the
                                    // claim is undone and retried later. Otherwise that holder is
                                    // set to scale 0, taken out of play in state 3 and moved to Y
                                    // 900, and this ball takes its slot. The left holder is
                                    // checked first here.
                                    if (indexLeftDash == -1 && indexRightDash == -1)
                                    {
                                        this.isOnFoot = false;
                                    }
                                    else if (indexLeftDash != -1)
                                    {
                                        pollenList[indexLeftDash].SpriteScale = 0f;
                                        pollenList[indexLeftDash].isInPlay = false;
                                        pollenList[indexLeftDash].pollenState = 3;
                                        pollenList[indexLeftDash].SpritePosition.Y = 900;
                                        this.pollenState = 1; //this gets the ball one
                                        // Full scale restarts the slot's run, which ends once the
                                        // scale falls below 0.3.
                                        this.SpriteScale = 1; //this hog it all
                                        emitterLeft.DischargeQuantity = 5;
                                        emitterLeftConstant.DischargeQuantity = 2;
                                        Game1.sfxBank.PlayCue("PollenPickUp");
                                    }
                                    else if (indexRightDash != -1)
                                    {
                                        pollenList[indexRightDash].SpriteScale = 0f;
                                        pollenList[indexRightDash].isInPlay = false;
                                        pollenList[indexRightDash].pollenState = 3;
                                        pollenList[indexRightDash].SpritePosition.Y = 900;
                                        this.pollenState = 2; //this hog it all
                                        this.SpriteScale = 1;
                                        emitterRight.DischargeQuantity = 5;
                                        emitterRightConstant.DischargeQuantity = 2;
                                        Game1.sfxBank.PlayCue("PollenPickUp");
                                    }
                                }
                            }
                            else
                            {
                                // No ball is in the left slot, so this ball takes it directly.
                                if (this.pollenState == 3)
                                    TownBackground.bJuggle = true;
                                this.pollenState = 1;
                                emitterLeft.DischargeQuantity = 5;
                                emitterLeftConstant.DischargeQuantity = 2;
                                Game1.sfxBank.PlayCue("PollenPickUp"); //since the pollen ball just comes from left
                            }
                        }
                        else //if pollen.x >= bumblepig.x
                        {
                            if (bRightDash) //and bRightDash
                            {
                                if (!bLeftDash) //then
                                {
                                    if (this.pollenState == 3)
                                        TownBackground.bJuggle = true;
                                    this.pollenState = 1;
                                    emitterLeft.DischargeQuantity = 5;
                                    emitterLeftConstant.DischargeQuantity = 2;
                                    Game1.sfxBank.PlayCue("PollenPickUp");
                                }
                                else
                                {
                                    // Same as the left side's full-slot case, but the right holder
                                    // is checked first. A ball at or right of the pig therefore
                                    // replaces a same-coloured right holder before a left one.
                                    if (indexLeftDash == -1 && indexRightDash == -1)
                                    {
                                        this.isOnFoot = false;
                                    }
                                    else if (indexRightDash != -1)
                                    {
                                        pollenList[indexRightDash].SpriteScale = 0f;
                                        pollenList[indexRightDash].isInPlay = false;
                                        pollenList[indexRightDash].pollenState = 3;
                                        pollenList[indexRightDash].SpritePosition.Y = 900;
                                        this.pollenState = 2;
                                        this.SpriteScale = 1;
                                        emitterRight.DischargeQuantity = 5;
                                        emitterRightConstant.DischargeQuantity = 2;
                                        Game1.sfxBank.PlayCue("PollenPickUp");
                                    }
                                    else if (indexLeftDash != -1)
                                    {
                                        pollenList[indexLeftDash].SpriteScale = 0f;
                                        pollenList[indexLeftDash].isInPlay = false;
                                        pollenList[indexLeftDash].pollenState = 3;
                                        pollenList[indexLeftDash].SpritePosition.Y = 900;
                                        this.pollenState = 1;
                                        this.SpriteScale = 1;
                                        emitterLeft.DischargeQuantity = 5;
                                        emitterLeftConstant.DischargeQuantity = 2;
                                        Game1.sfxBank.PlayCue("PollenPickUp");
                                    }
                                }
                            }
                            else
                            {
                                // The right slot is free, so it is taken directly.
                                if (this.pollenState == 3)
                                    TownBackground.bJuggle = true;
                                this.pollenState = 2;
                                emitterRight.DischargeQuantity = 5;
                                emitterRightConstant.DischargeQuantity = 2;
                                Game1.sfxBank.PlayCue("PollenPickUp");
                            }
                        }
                    }
                }
                // This runs in the same update as a claim, so a ball claimed just now already
                // snaps to its emitter.
                switch (pollenState)
                {
                    case 0: //Sitting on the flower: scroll with it and rotate around it
                        // RotatePollenOnFlower overwrites the SpritePosition shift by recomputing
                        // the position from vPositionOfFlower. It is the anchor's shift that keeps
                        // the ball with the scrolling flower.
                        this.SpritePosition.Y += scrollY;
                        this.vPositionOfFlower.Y += scrollY;
                        RotatePollenOnFlower();

                        break;
                    case 1://Emitter left...
                        this.SpritePosition = emitterLeft.Position; //Keep the ball over the emitter

                        // The scale is not shrunk in this method. Once it is below 0.3, the slot
                        // is released: both left emitters stop, the ball goes loose and out of
                        // play, and justRanOut tells the caller it happened.
                        if (this.SpriteScale < 0.3f) //begins pollen gfx deterioration
                        {
                            emitterLeft.DischargeQuantity = 0; //stop emitting particles
                            emitterLeftConstant.DischargeQuantity = 0;
                            this.SpriteScale = 0; //and reset drawn balls
                            this.pollenState = 3;
                            this.isInPlay = false;
                            this.isOnFoot = false;

                            this.justRanOut = true;
                        }
                        break;
                    case 2://Emitter right
                        this.SpritePosition = emitterRight.Position; //Keep the ball centered over the emitter

                        // Mirror of the left slot's release, for the right emitter pair.
                        if (this.SpriteScale < 0.3f) //begins pollen gfx deterioration
                        {
                            emitterRight.DischargeQuantity = 0; //stop emitting particles
                            emitterRightConstant.DischargeQuantity = 0;
                            this.SpriteScale = 0; //and reset drawn balls
                            this.pollenState = 3;
                            this.isInPlay = false;
                            this.isOnFoot = false;

                            this.justRanOut = true;
                        }
                        break;
                    case 3:
                        // This is checked before stepping, so a dash started at zero runs 20
                        // updates. On the 21st the flags clear and wandering starts in that same
                        // update. If both flags are set, the X steps cancel, Y moves 4 and the
                        // counter rises by 2, so the dash ends after 10 updates.
                        if (this.transitionFrames == 20)
                        {
                            this.transitionLeft = false;
                            this.transitionRight = false;
                            this.transitionFrames = 0;
                        }

                        if (this.transitionLeft)
                        {
                            /////Dash downwards
                            this.SpritePosition.X -= 2;
                            this.SpritePosition.Y += 2;
                            this.transitionFrames++;
                        }

                        if (this.transitionRight)
                        {
                            /////Dash downwards
                            this.SpritePosition.X += 2;
                            this.SpritePosition.Y += 2;
                            this.transitionFrames++;
                        }

                        // Next(1, 4) gives a downward step of 1 to 3 pixels. Next(-2, 3) gives -2
                        // to 2, and 0 becomes -1, so the ball never drifts straight down and moves
                        // left three times in five. After the reset at 30 the counter is
                        // incremented to 1, so later cycles last 30 updates while the first, from
                        // 0, lasts 31.
                        if (!this.transitionLeft && !this.transitionRight)
                        {
                            if (this.randomCounter == 15)
                            {
                                this.yAdd = this.yRand.Next(1, 4);
                            }
                            if (this.randomCounter == 30)
                            {
                                this.yAdd = this.yRand.Next(1, 4);
                                this.xAdd = this.xRand.Next(-2, 3);
                                if (this.xAdd == 0)
                                    this.xAdd = -1;

                                this.randomCounter = 0;
                            }

                            // Steps are whole pixels per call and are not scaled by elapsed.
                            this.SpritePosition.Y += yAdd;
                            this.SpritePosition.X += xAdd;
                            this.randomCounter++;
                        }
                        break;
                }

                // This runs after UpdateFrame, so FrameRight is forced to the colour's column
                // every update and only the row UpdateFrame chose affects the drawn frame. The
                // emitter pair of the slot this ball holds gets the Frame paired with its colour.
                // Balls in state 0 or 3 only set the column.
                switch (this.color) //Get POLLEN COLOR gfx
                {
                    case 0:
                        this.FrameRight = 0;
                        
                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 1;
                            emitterLeftConstant.Frame = 1;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 1;
                            emitterRightConstant.Frame = 1;
                        }
                        break;
                    case 1:
                        this.FrameRight = 1;

                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 6;
                            emitterLeftConstant.Frame = 6;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 6;
                            emitterRightConstant.Frame = 6;
                        }
                        break;
                    case 2:
                        this.FrameRight = 2;

                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 7;
                            emitterLeftConstant.Frame = 7;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 7;
                            emitterRightConstant.Frame = 7;
                        }
                        break;
                }
            }
            // This applies in every state and even out of play, so a ball shrunk below 0.3 on the
            // flower or while loose is also removed. For slot holders, the switch above has
            // already done this and stopped their emitters.
            if (this.SpriteScale < 0.3f)
            {
                this.SpriteScale = 0;
                this.isInPlay = false;
            }
        }
        /// <summary>
        /// Variant that keeps one ball cycling from startingPosition. It is respawned first
        /// whenever it is out of play or past Y 800, so after this call it stays in play unless its
        /// scale ends below 0.3. Claiming here never swaps balls, sets no juggle flag and plays no
        /// sound.
        /// </summary>
        public void Update(float elapsed, Emitter emitterLeft, Emitter emitterRight, Emitter emitterLeftConstant, Emitter emitterRightConstant, Bumblepig bumblepig, List<PollenBall> pollenList, Vector2 startingPosition)
        {
            // ResetBossPollen restores scale 1, so a ball removed by the scale check on one update
            // is back at full size at startingPosition on the next.
            if (!this.isInPlay || this.SpritePosition.Y > 800)
                ResetBossPollen(startingPosition);

            UpdateFrame(elapsed); //Updates the frame num

            if (isInPlay) //Run check only if it is in play, so this only runs when it is needed.
            {
                if (!isOnFoot && !transitionLeft && !transitionRight) //Look for the bee if it isnt claimed already.
                {
                    if ((bumblepig.BumbleBody.HitBox2.Intersects(HitBox2) && bumblepig.onTopLayer)) //if stinger is in g source and onTopLayer
                    {
                        isOnFoot = true; //If the bee touches the pollenpack, it is claimed.
                        // A ball left of the pig wants slot 1. If any ball of any colour already
                        // has state 1, the claim is withdrawn and retried on a later overlap. The
                        // right branch does the same for slot 2, so a ball here never crosses to
                        // the other side's slot.
                        if (this.SpritePosition.X < bumblepig.spritePosition.X) //If sprite is left of the pigs x:
                        {
                            int i = 0;
                            for (i = 0; i < pollenList.Count; i++) //check to see if there is a dashing pollen ball to snatch up
                            {
                                if (pollenList[i].pollenState == 1) //If its staring from the left
                                {
                                    this.isOnFoot = false;
                                }
                            }
                            if (this.isOnFoot)
                            {
                                this.pollenState = 1;
                                emitterLeft.DischargeQuantity = 5;
                                emitterLeftConstant.DischargeQuantity = 2;
                            }
                        }
                        else //if pollen.x >= bumblepig.x
                        {
                            int i = 0;
                            for (i = 0; i < pollenList.Count; i++) //check to see if there is a dashing pollen ball to snatch up
                            {
                                if (pollenList[i].pollenState == 2) //If its starting from the right
                                {
                                    this.isOnFoot = false;
                                }
                            }
                            if (this.isOnFoot)
                            {
                                this.pollenState = 2;
                                emitterRight.DischargeQuantity = 5;
                                emitterRightConstant.DischargeQuantity = 2;
                            }
                        }
                    }
                }

                switch (pollenState)
                {
                    // State 0 has no movement in this variant; ResetBossPollen starts balls in
                    // state 3.
                    case 0:
                        break;
                    case 1://Emitter left...
                        this.SpritePosition = emitterLeft.Position; //Keep the ball over the emitter

                        if (this.SpriteScale < 0.3f) //begins pollen gfx deterioration
                        {
                            emitterLeft.DischargeQuantity = 0; //stop emitting particles
                            emitterLeftConstant.DischargeQuantity = 0;
                            this.SpriteScale = 0; //and reset drawn balls
                            this.pollenState = 3;
                            this.isInPlay = false;
                            this.isOnFoot = false;

                            this.justRanOut = true;
                        }
                        break;
                    case 2://Emitter right
                        this.SpritePosition = emitterRight.Position; //Keep the ball centered over the emitter

                        if (this.SpriteScale < 0.3f) //begins pollen gfx deterioration
                        {
                            emitterRight.DischargeQuantity = 0; //stop emitting particles
                            emitterRightConstant.DischargeQuantity = 0;
                            this.SpriteScale = 0; //and reset drawn balls
                            this.pollenState = 3;
                            this.isInPlay = false;
                            this.isOnFoot = false;

                            this.justRanOut = true;
                        }
                        break;
                    case 3:
                        if (this.transitionFrames == 20)
                        {
                            this.transitionLeft = false;
                            this.transitionRight = false;
                            this.transitionFrames = 0;
                        }

                        if (this.transitionLeft)
                        {
                            /////Dash downwards
                            this.SpritePosition.X -= 2;
                            this.SpritePosition.Y += 2;
                            this.transitionFrames++;
                        }

                        if (this.transitionRight)
                        {
                            /////Dash downwards
                            this.SpritePosition.X += 2;
                            this.SpritePosition.Y += 2;
                            this.transitionFrames++;
                        }

                        if (!this.transitionLeft && !this.transitionRight)
                        {
                            if (this.randomCounter == 15)
                            {
                                this.yAdd = this.yRand.Next(1, 4);
                            }
                            if (this.randomCounter == 30)
                            {
                                this.yAdd = this.yRand.Next(1, 4);
                                this.xAdd = this.xRand.Next(-2, 3);
                                if (this.xAdd == 0)
                                    this.xAdd = -1;

                                this.randomCounter = 0;
                            }

                            this.SpritePosition.Y += yAdd;
                            this.SpritePosition.X += xAdd;
                            this.randomCounter++;
                        }
                        break;
                }

                // Same colour mapping as the first Update: the column comes from the colour, and
                // the held slot's emitters get Frame 1, 6 or 7.
                switch (this.color) //Get POLLEN COLOR gfx
                {
                    case 0:
                        this.FrameRight = 0;
                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 1;
                            emitterLeftConstant.Frame = 1;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 1;
                            emitterRightConstant.Frame = 1;
                        }
                        break;
                    case 1:
                        this.FrameRight = 1;
                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 6;
                            emitterLeftConstant.Frame = 6;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 6;
                            emitterRightConstant.Frame = 6;
                        }
                        break;
                    case 2:
                        this.FrameRight = 2;
                        if (this.pollenState == 1) //Left/right dash logic
                        {
                            emitterLeft.Frame = 7;
                            emitterLeftConstant.Frame = 7;
                        }
                        if (this.pollenState == 2)
                        {
                            emitterRight.Frame = 7;
                            emitterRightConstant.Frame = 7;
                        }
                        break;
                }
            }
            // Same catch-all as the flower variant. The respawn check at the start of the next
            // call then brings the ball back.
            if (this.SpriteScale < 0.3f)
            {
                this.SpriteScale = 0;
                this.isInPlay = false;
            }
        }

        /// <summary>
        /// Puts the ball back at startingPosition as a loose, full-size ball with no dash, and
        /// clears justRanOut. Colour, isOnFoot, the wander counter and the current steps are kept,
        /// so the random walk resumes where the counter left off.
        /// </summary>
        public void ResetBossPollen(Vector2 startingPosition)
        {
            this.SpriteScale = 1;
            this.pollenState = 3;
            this.isInPlay = true;
            this.transitionRight = false;
            this.transitionLeft = false;
            this.transitionFrames = 0;
            this.SpritePosition = startingPosition;

            this.justRanOut = false;
        }
        /// <summary>
        /// Called once per update in state 0, so the swing speed follows the update rate. The value
        /// moves 0.005 per call and turns once it passes 0.1 or -0.1. Starting at 0, it turns after
        /// about 20 calls and swings roughly between -0.1 and 0.1.
        /// </summary>
        public void RotatePollenOnFlower() //Takes the flower's rotation and moves itself along a rotating arc corresponding to the flower's rot
        {
            if (this.isRotatingRight)
                this.fRotationOfFlower += 0.005f;
            else
                this.fRotationOfFlower -= 0.005f;

            if (this.fRotationOfFlower > 0.1f)
                this.isRotatingRight = false;
            else if (this.fRotationOfFlower < -0.1f)
                this.isRotatingRight = true;

            // The position follows a straight line, not a circle. At 0 the ball is 83 pixels right
            // of and 72 above the anchor. At 0.1 it is about 91.3 right and 63.6 above.
            SpritePosition.X = vPositionOfFlower.X + 83 * (fRotationOfFlower + 1);
            SpritePosition.Y = vPositionOfFlower.Y - 84 * (-(fRotationOfFlower + 1)) - 156;
        }
    }
}
