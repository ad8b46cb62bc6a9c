/*
 * Runs every creature that can hurt the Bumblepig through one class. A type string sets flags, hit
 * box offsets and danger-glow limits. UpdateBug then scrolls the bug down the screen, runs the
 * movement for its type, pulses a warning glow when the Bumblepig is near, and keeps the wing,
 * tongue and firefly overlay sprites aligned with the body. The CheckDamage overloads read the
 * state UpdateBug leaves behind (glow scale, visibility, dying) to hurt the Bumblepig, run the
 * shrinking or tongue-pulled death, and play the danger cue. Buzzing and flapping bugs compete for
 * small shared sound-slot pools held in static lists on Game1, which they claim, steal and release
 * by index, and ResetBug reuses one object for a new type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    /// <summary>
    /// Inherits position, scale, rotation, frame animation and HitBox2 from AnimatedTexture, so the
    /// bug body is this object itself; the glow, wings, tongue and firefly parts are separate
    /// AnimatedTexture members copied onto the body each update.
    /// </summary>
    public class Bug : AnimatedTexture
    {
        //Bug Parent Class:
        private float fTime;
        /// <summary>
        /// Vertical pixels added per visible update before the scroll multiplier is applied; set
        /// from scrollSpeed by both the constructor and ResetBug.
        /// </summary>
        private float scrollY;
        /// <summary>
        /// Position at the end of the previous living update; the difference to the current
        /// position gives the heading written to SpriteRotation.
        /// </summary>
        private float oldXpos;
        private float oldYpos;
        /// <summary>
        /// Bottom limit: once the bug's Y passes this value plus half a frame height, it is marked
        /// dead and invisible.
        /// </summary>
        private int screenheight;
        /// <summary>
        /// Set to 1 on setup and respawn and to 0 on any fatal hit, which starts dying at once.
        /// </summary>
        private int bugLife;
        /// <summary>
        /// Type flags. The constructor and ResetBug leave exactly one of them set, and an
        /// unrecognised type string falls back to isFly.
        /// </summary>
        public bool isFly, isDragonfly, isGrasshopper, isButterfly, isPacer, isFrog, isFireFly;
        /// <summary>
        /// True from the fatal hit until the death animation ends; it stops the type movement,
        /// hides and parks the danger glow, and blocks further contact hits.
        /// </summary>
        public bool dying;
        /// <summary>
        /// Set when the death animation finishes or the bug leaves the bottom of the screen; Draw
        /// skips dead bugs, and the two-argument UpdateBug respawns them.
        /// </summary>
        public bool dead;
        /// <summary>
        /// Set on a victim by a licking frog, so CheckDamage runs the pull-toward-the-frog death
        /// instead of shrinking and spinning in place.
        /// </summary>
        public bool frogDeath;
        /// <summary>
        /// Copied from whether the catching frog is drawn flipped horizontally; it picks which way
        /// the victim is dragged in each phase and which screen edge ends the death early.
        /// </summary>
        public bool frogSideR;
        /// <summary>
        /// Becomes true once the bug scrolls near the top of the screen; it gates CheckDamage and
        /// Draw, and it is cleared when the bug dies or leaves the bottom.
        /// </summary>
        public bool isVisible;
        /// <summary>
        /// Direction of the glow pulse; it flips only when the glow scale leaves the range
        /// fDangerGlowMin to fDangerGlowMax.
        /// </summary>
        public bool isDangerGlowGrowing;
        /// <summary>
        /// Recomputed on every visible update: true when the Bumblepig is within 350 pixels on both
        /// axes, and for grasshoppers true exactly while damage checking is on.
        /// </summary>
        public bool isInGlowingDistance;
        /// <summary>
        /// The victim's own clock for a tongue death. It is seeded with the frog's fTime at contact
        /// and advanced by unscaled elapsed time.
        /// </summary>
        public float frogTongueTime;
        /// <summary>
        /// Remaining vertical gap from the victim to the frog; each update of the tongue death
        /// closes 5% of it.
        /// </summary>
        public float frogTongueHeight;

        /// <summary>
        /// True while this bug owns a slot in one of Game1's shared sound pools, and BuzzSoundIndex
        /// names that slot. Flies and fireflies share the fly pool, butterflies use the moth pool,
        /// and dragonflies use their own pool.
        /// </summary>
        public bool bHasBuzzSound;
        public int BuzzSoundIndex;

        public Texture2D whitepixel;
        /// <summary>
        /// Wing overlay drawn above a fly's body; each visible update copies the body's position,
        /// rotation and scale onto it.
        /// </summary>
        private AnimatedTexture flyWings;
        /// <summary>
        /// Firefly parts: the twinkle and wings are drawn above the body and the glowing butt below
        /// it. The butt outlives the firefly as the pickup that CheckPowerUp moves and Draw keeps
        /// drawing.
        /// </summary>
        private AnimatedTexture fireflyButtTwinkle;
        private AnimatedTexture FFWings;
        public AnimatedTexture fireflyButt;
        /// <summary>
        /// Update counter for CheckPowerUp: new drift steps are drawn at 15 and 30, and the counter
        /// wraps to 0 at 30.
        /// </summary>
        private int randomCounter;
        /// <summary>
        /// Pixels the firefly pickup drifts per CheckPowerUp call on each axis.
        /// </summary>
        private int xAdd, yAdd;
        /// <summary>
        /// Fixed seeds, so every Bug instance draws the same drift sequence for its pickup.
        /// </summary>
        private Random xRand, yRand;
        /// <summary>
        /// Per-type glow pulse limits and the scale step applied each update; the pulse turns
        /// around after crossing either limit.
        /// </summary>
        private float fDangerGlowMin, fDangerGlowMax, fDangerGlowScaleFactor;
        /// <summary>
        /// Set when a firefly finishes dying; it enables CheckPowerUp's drift and keeps the butt
        /// drawn after the body is gone.
        /// </summary>
        public bool isPickUpActive;
        /// <summary>
        /// Grasshopper jump phase: false while growing toward 1.5, true while shrinking back toward
        /// 0.5.
        /// </summary>
        private bool isFallingDown;
        /// <summary>
        /// Makes the grasshopper jump cue play once per jump; the flag is cleared again whenever a
        /// jump ends.
        /// </summary>
        private bool bJumpSoundPlayed, bLickingSoundPlayed;
        /// <summary>
        /// Gate for every CheckDamage overload. Grasshoppers turn it on only while their scale is 1
        /// or more, and the lighter and hitbox overloads turn it off once the bug is dead.
        /// </summary>
        private bool isCheckingDamage;
        /// <summary>
        /// Butterfly flight direction, reversed each time the butterfly leaves a flower.
        /// </summary>
        public bool isLefttoRight;
        /// <summary>
        /// True while a butterfly rests on a flower with its animation paused.
        /// </summary>
        public bool isOnFlower;
        //Pacer control variables
        private bool seekingFlowerMode, homingMode, patrolMode;
        /// <summary>
        /// Pacer velocity added to its position each update, together with the vector from the
        /// pacer to its target flower.
        /// </summary>
        private Vector2 pacingSpeed, radialDistanceVector;
        /// <summary>
        /// pacingTopSpeed of 1.41 is about the length of the starting velocity (1,1), so homing and
        /// patrol keep the same speed as seeking; patrolBoundryRadius is the distance that
        /// separates homing from patrol.
        /// </summary>
        private float pacingTopSpeed, radialDistanceScalar, patrolBoundryRadius, radialDistanceDirection;
        /// <summary>
        /// Y this bug wrote into its sound pool on its last update; the bug keeps a slot only while
        /// the pool's stored Y still equals this value.
        /// </summary>
        private float lastFrameYPos;
        /// <summary>
        /// Index into femaleFlowers of the pacer's target flower; it is valid only while the list
        /// still has more entries than this value.
        /// </summary>
        private int flowerIndex, angleVariation;
        /// <summary>
        /// Pulsing warning sprite centred on the bug, using the circle or oval texture chosen by
        /// type.
        /// </summary>
        private AnimatedTexture dangerGlow;
        private Texture2D dangerGlowCircle, dangerGlowOval;
        /// <summary>
        /// Unseeded generator used for the pacer's patrol angle jitter.
        /// </summary>
        private Random autoRandom;
        /// <summary>
        /// Frog tongue sprite. While licking, its recWidth and the tongue hit box width grow and
        /// shrink together.
        /// </summary>
        private AnimatedTexture tongue;
        private bool isLicking;
        /// <summary>
        /// Tongue hit box, rebuilt on every licking update from the tongue position and the current
        /// width.
        /// </summary>
        private HitBox2D tongueBox;
        private float tongueBoxWidth;
        //Bug Constructor:
        public Bug(int height,
            string BugType, 
            float scrollSpeed,
            GraphicsDeviceManager graphics, 
            ContentManager content,
            Texture2D DangerGlowCircle,
            Texture2D DangerGlowOval,
            Texture2D FlyWings,
            Texture2D ffWings,
            Texture2D FrogTongue,
            Texture2D FFButtstrip,
            Texture2D FFTwinkleStrip)
        {

            // The constructor loads every overlay sprite whatever the type, so ResetBug can later
            // switch this object to any type without loading anything.
            screenheight = height;
            // fTime is the per-type clock: grasshoppers use it to time jumps, butterflies to time
            // rests and flight, and frogs to time licks, and each of these resets it.
            fTime = 0f;
            isVisible = false;
            isFallingDown = false;
            scrollY = scrollSpeed;

            // Separate from the fixed-seed generators below, so pacer jitter differs between runs.
            autoRandom = new Random();

            frogDeath = false;

            dangerGlow = new AnimatedTexture();
            // The glow starts with the circle texture; the type switch below swaps in the oval for
            // dragonflies and grasshoppers.
            dangerGlow.Load(graphics.GraphicsDevice, content, DangerGlowCircle, 1, 1, 1, 0, 0, false);
            dangerGlowOval = DangerGlowOval;
            dangerGlowCircle = DangerGlowCircle;
            isDangerGlowGrowing = false;
            fDangerGlowMin = 0f;

            //Loaded everything with dummy variables; will set spritepositions later, also will load type-specific textures later

            flyWings = new AnimatedTexture();
            flyWings.Load(graphics.GraphicsDevice, content, FlyWings, 8, 1, 30, 0, 2, true);

            FFWings = new AnimatedTexture();
            FFWings.Load(graphics.GraphicsDevice, content, ffWings, 4, 1, 60, 0, 3, true);

            fireflyButt = new AnimatedTexture();
            fireflyButt.Load(graphics.GraphicsDevice, content, FFButtstrip, 4, 1, 8, 0, 3, true);

            fireflyButtTwinkle = new AnimatedTexture();
            fireflyButtTwinkle.Load(graphics.GraphicsDevice, content, FFTwinkleStrip, 4, 1, 14, 0, 3, false);

            tongue = new AnimatedTexture();
            tongue.Load(graphics.GraphicsDevice, content, FrogTongue, 1, 1, 1, 0, 0, true);

            // Built from the tongue's starting position and texture size while tongueBoxWidth is
            // still 0, so the first box has no width; UpdateBug rebuilds it on every licking
            // update.
            tongueBox = new HitBox2D(new Vector2(tongue.SpritePosition.X - tongue.aTexture.Width / 2,tongue.SpritePosition.Y - tongue.aTexture.Height/2),new Vector2(tongue.SpritePosition.X - tongue.aTexture.Width / 2 + tongueBoxWidth, tongue.SpritePosition.Y + tongue.aTexture.Height/2));

            whitepixel = content.Load<Texture2D>("WhitePixel");

            yRand = new Random(0);
            xRand = new Random(1);


            // Per-type setup, where each case sets life, damage gating, hit box offsets, glow
            // shape and glow limits. The default case repeats the fly settings, so any other
            // string gives a fly.
            switch (BugType)
            {
                case "fly":
                    isFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.2f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    // A fly built here peaks its glow at 0.75, while ResetBug uses 0.9 for the
                    // same type.
                    fDangerGlowMax = 0.75f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;

                case "dragonfly":
                    isDragonfly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.6f);
                    dangerGlow.aTexture = dangerGlowOval;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 2f;
                    fDangerGlowScaleFactor = 0.125f;
                    break;

                case "grasshopper":
                    isGrasshopper = true;
                    // Grasshoppers start small at 0.2 with damage off; UpdateBug's jump turns
                    // damage on only once their scale reaches 1.
                    SpriteScale = 0.2f;
                    bugLife = 1;
                    isCheckingDamage = false;
                    SetHitBoxOffset(0.35f, 0.5f);
                    dangerGlow.aTexture = dangerGlowOval;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1.7f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "butterfly":
                    isButterfly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.5f, 0.4f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 2.5f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "pacer":
                    isPacer = true;
                    bugLife = 1;
                    // Pacers start by seeking a flower, drifting diagonally at (1,1) per update
                    // until their hit box touches one.
                    seekingFlowerMode = true;
                    homingMode = false;
                    patrolMode = false;
                    patrolBoundryRadius = 100;
                    pacingSpeed.X = 1;
                    pacingSpeed.Y = 1;
                    pacingTopSpeed = 1.41f;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.25f, 0.25f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1.2f;
                    fDangerGlowScaleFactor = 0.07f;
                    break;

                case "frog":
                    isFrog = true;
                    bugLife = 1;
                    // The tongue's recWidth starts at 0; UpdateBug grows it toward the texture
                    // width only during a lick.
                    tongue.recWidth = 0;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.6f, 0.5f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 3f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "firefly":
                    isFireFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    // Fireflies are drawn at 0.85 scale. Their pickup starts with a drift of 2
                    // pixels right and 2 down and stays inactive until the firefly dies.
                    SpriteScale = 0.85f;
                    SetHitBoxOffset(0.3f, 0.3f);
                    fireflyButt.SetHitBoxOffset(0.33f, 0.4f);
                    xAdd = 2;
                    yAdd = 2;
                    randomCounter = 0;
                    isPickUpActive = false;
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;

                default:
                    isFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.2f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 0.75f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;
            }
            dying = false;
            dead = false;
        }

        //Bug Reset Method
        public void ResetBug(
            string BugType, 
            float scrollSpeed
            , Texture2D BugAsset, int FWide, int FTall, int FPS, int FFrame, int LFrame, bool sym)
        {

            // Reuses this object for a new bug: it replaces the body sheet and animation settings
            // and restores transform and state defaults before the type switch applies its own
            // values.
            aTexture = BugAsset;
            framesWide = FWide;
            framesTall = FTall;
            // An FPS of 30 gives about 0.033 seconds per frame; an FPS of 0 gives infinity in
            // float division rather than an exception.
            TimePerFrame = 1f / FPS;
            firstFrame = FFrame;
            lastFrame = LFrame;
            symmetricTexture = sym;
            SpriteRotation = 0f;
            // Scale goes back to 1 before the switch, so only grasshoppers (0.2) and fireflies
            // (0.85) end up at another scale.
            SpriteScale = 1f;
            SpriteLayer = 1f;
            tint = Color.White;
            spriteFX = SpriteEffects.None;


            // Fields not assigned in this method keep what the previous use left, among them
            // frogDeath, frogTongueTime, bHasBuzzSound, BuzzSoundIndex and the pacer's
            // flowerIndex.
            fTime = 0f;
            isVisible = false;
            isFallingDown = false;
            scrollY = scrollSpeed;

            isDangerGlowGrowing = false;
            fDangerGlowMin = 0f;
            
            

            // Every type flag is cleared because this object may have held another type; without
            // this, a reused bug could run two types' behaviour and drawing.
            isFly = false;
            isDragonfly = false;
            isGrasshopper = false;
            isButterfly = false;
            isPacer = false;
            isFrog = false;
            isFireFly = false;

            // Same per-type values as the constructor, except that a fly's glow peaks at 0.9.
            switch (BugType)
            {
                case "fly":
                    isFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.2f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 0.9f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;

                case "dragonfly":
                    isDragonfly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.6f);
                    dangerGlow.aTexture = dangerGlowOval;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 2f;
                    fDangerGlowScaleFactor = 0.125f;
                    break;

                case "grasshopper":
                    isGrasshopper = true;
                    SpriteScale = 0.2f;
                    bugLife = 1;
                    isCheckingDamage = false;
                    SetHitBoxOffset(0.35f, 0.5f);
                    dangerGlow.aTexture = dangerGlowOval;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1.7f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "butterfly":
                    isButterfly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.5f, 0.4f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 2.5f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "pacer":
                    isPacer = true;
                    bugLife = 1;
                    seekingFlowerMode = true;
                    homingMode = false;
                    patrolMode = false;
                    patrolBoundryRadius = 100;
                    pacingSpeed.X = 1;
                    pacingSpeed.Y = 1;
                    pacingTopSpeed = 1.41f;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.25f, 0.25f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1.2f;
                    fDangerGlowScaleFactor = 0.07f;
                    break;

                case "frog":
                    isFrog = true;
                    bugLife = 1;
                    tongue.recWidth = 0;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.6f, 0.5f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 3f;
                    fDangerGlowScaleFactor = 0.15f;
                    break;

                case "firefly":
                    isFireFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SpriteScale = 0.85f;
                    SetHitBoxOffset(0.3f, 0.3f);
                    fireflyButt.SetHitBoxOffset(0.33f, 0.4f);
                    xAdd = 2;
                    yAdd = 2;
                    randomCounter = 0;
                    isPickUpActive = false;
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 1f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;

                default:
                    isFly = true;
                    bugLife = 1;
                    isCheckingDamage = true;
                    SetHitBoxOffset(0.2f, 0.2f);
                    dangerGlow.aTexture = dangerGlowCircle;
                    dangerGlow.SpriteScale = 0f;
                    fDangerGlowMax = 0.9f;
                    fDangerGlowScaleFactor = 0.06f;
                    break;
            }

            dying = false;
            dead = false;

            // Called after every field above is set, for both the body and the glow.
            ResetTextureProperties();
            dangerGlow.ResetTextureProperties();
        }

        //BUG MOVEMENT
        public void UpdateBug(float elapsed,Bumblepig bumblepig, List<Flower> femaleFlowers, float fScrollMultiplier)
        {
            // Update starts once the bug's centre is no more than half a frame height above the
            // top edge. For a sheet 256 pixels tall with 2 rows, the frame is 128 and the test
            // passes at Y of -64 or more; until then the bug neither moves nor animates.
            if (SpritePosition.Y >= -(aTexture.Height / framesTall / 2))
            {
                isVisible = true;
                if (isVisible)
                {
                    // The body animation advances with real elapsed time, while scrolling and
                    // fTime are scaled by fScrollMultiplier; a multiplier of 2 doubles both the
                    // fall speed and how fast the type timers run.
                    UpdateFrame(elapsed);
                    SpritePosition.Y += scrollY * fScrollMultiplier;
                    fTime += elapsed*fScrollMultiplier;

                    // A tongue-caught victim advances its pull timer with unscaled time, and
                    // CheckDamage reads it to choose the pull phase.
                    if (dying && !dead && frogDeath)
                        frogTongueTime += elapsed;

                    // The glow follows the body's position and rotation, so the oval glow turns
                    // with the bug.
                    dangerGlow.SpritePosition = SpritePosition;
                    dangerGlow.SpriteRotation = SpriteRotation;
                    float fDistancetoBumbleX = bumblepig.spritePosition.X - SpritePosition.X;
                    float fDistancetoBumbleY = bumblepig.spritePosition.Y - SpritePosition.Y;
                    isInGlowingDistance = false;

                    // The range test is a square, not a circle: a Bumblepig 300 pixels away on
                    // both axes, about 424 pixels in a straight line, still counts as in range.
                    if (fDistancetoBumbleX <= 350f
                        && fDistancetoBumbleX >= -350f
                        && fDistancetoBumbleY <= 350f
                        && fDistancetoBumbleY >= -350f)
                    {
                       
                        isInGlowingDistance = true;
                    }


                    // Grasshoppers ignore distance, so their glow shows exactly while a jump has
                    // them at scale 1 or more and able to hurt.
                    if (isGrasshopper)
                        if (isCheckingDamage)
                            isInGlowingDistance = true;
                        else isInGlowingDistance = false;

                    // Example for a fly starting at scale 0 with the flag false: the scale steps
                    // to -0.06, which is below fDangerGlowMin of 0, so it turns and climbs in 0.06
                    // steps until it passes 0.75, then falls again. Each cycle dips below zero for
                    // one update, and that is when CheckDamage plays the danger cue.
                    if (isInGlowingDistance
                        && !dying )
                    {
                        if (dangerGlow.SpriteScale > fDangerGlowMax)
                            isDangerGlowGrowing = false;
                        else if (dangerGlow.SpriteScale < fDangerGlowMin)
                            isDangerGlowGrowing = true;

                        if (isDangerGlowGrowing)
                            dangerGlow.SpriteScale += fDangerGlowScaleFactor;
                        else
                            dangerGlow.SpriteScale -= fDangerGlowScaleFactor;
                    }

                    else
                    {
                        // When out of range or dying, the glow is parked at 0.35 and set to
                        // shrink, so on re-entry a fly's glow first takes about six 0.06 steps
                        // down below zero before it pulses.
                        dangerGlow.SpriteScale = 0.35f;
                        isDangerGlowGrowing = false;
                    }

                    // Type behaviour runs only while alive; a dying bug keeps scrolling, but its
                    // own movement, sound-slot upkeep and heading updates stop.
                    if (!dying)
                    {
                        //SPECIFIC BUG UPDATE BEHAVIORS


                        int n, h;
                        // Scratch values for the sound-slot search: h ends as the chosen slot and
                        // highestPos as its stored Y.
                        float highestPos;
                        if (isFly)
                        {

                            flyWings.UpdateFrame(elapsed);
                            // A fly homes sideways only while it is above the Bumblepig and the
                            // Bumblepig's body is on layer 1. Each step is a fraction of the gap,
                            // 1/50 within 200 pixels and 1/75 beyond: a 100-pixel gap moves it 2
                            // pixels and a 300-pixel gap 4, so it eases in without overshooting.
                            if (SpritePosition.Y < bumblepig.spritePosition.Y && bumblepig.BumbleBody.SpriteLayer == 1f)
                            {
                                if (SpritePosition.X > bumblepig.spritePosition.X)
                                {
                                    if (SpritePosition.X - bumblepig.spritePosition.X < 200f)
                                        SpritePosition.X -= (SpritePosition.X - bumblepig.spritePosition.X) / 50;
                                    else
                                        SpritePosition.X -= (SpritePosition.X - bumblepig.spritePosition.X) / 75;
                                }

                                if (SpritePosition.X < bumblepig.spritePosition.X)
                                {
                                    if (bumblepig.spritePosition.X - SpritePosition.X < 200f)
                                        SpritePosition.X += (bumblepig.spritePosition.X - SpritePosition.X) / 50;
                                    else
                                        SpritePosition.X += (bumblepig.spritePosition.X - SpritePosition.X) / 75;
                                }
                            }
                            else
                            {
                                // Otherwise the rotation is nudged 0.1 toward zero; SpriteRotation
                                // is recomputed from displacement at the end of the living-bug
                                // block either way.
                                if (SpriteRotation <= 0)
                                {
                                    SpriteRotation += 0.1f;
                                }
                                if (SpriteRotation >= 0)
                                {
                                    SpriteRotation -= 0.1f;
                                }
                            }

                            if (SpriteRotation < 0.01f && SpriteRotation > -0.01f)
                            {
                                SpriteRotation = 0f;
                            }

                            // Claiming a slot: take the first free slot in
                            // Game1.bFlyWingBuzzTaken, write 500 minus the distance to the
                            // Bumblepig into that slot's audio global variable, and record this
                            // bug's Y there as proof of ownership. At 120 pixels away the value is
                            // 380, and beyond 500 pixels it is negative.
                            if (!bHasBuzzSound)
                            {
                                for (n = 0; n < Game1.bFlyWingBuzzTaken.Count; n++)
                                {
                                    if (Game1.bFlyWingBuzzTaken[n] == false)
                                    {
                                        Game1.bFlyWingBuzzTaken[n] = true;
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = n;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[n], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestFlyPos[n] = SpritePosition.Y;
                                        break;

                                    }
                                }
                                // Stealing a slot when every one is taken: the candidate is the
                                // slot whose recorded Y is largest, meaning the owner lowest on
                                // screen, or slot 0 if no recorded Y exceeds 0. The candidate is
                                // taken over only if this bug's value is higher, and its taken
                                // flag stays set because the slot changes owner rather than being
                                // freed.
                                if (!bHasBuzzSound)
                                {
                                    h = 0;
                                    highestPos = 0;

                                    for (n = 0; n < Game1.fLowestFlyPos.Count; n++)
                                    {
                                        if (Game1.fLowestFlyPos[n] > highestPos)
                                        {
                                            highestPos = Game1.fLowestFlyPos[n];
                                            h = n;
                                        }
                                    }

                                    if (500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition) > Game1.audioEngine.GetGlobalVariable(Game1.sFlyBuzzVars[h]))
                                    {
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = h;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[h], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestFlyPos[h] = SpritePosition.Y;
                                    }
                                }
                            }
                            else
                            {
                                // An owner keeps its slot only while the stored Y still equals the
                                // Y it wrote last update. Once another bug has overwritten it,
                                // this bug just drops bHasBuzzSound and leaves the taken flag to
                                // the new owner.
                                if (Game1.fLowestFlyPos[BuzzSoundIndex] == lastFrameYPos)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                    Game1.fLowestFlyPos[BuzzSoundIndex] = SpritePosition.Y;
                                }
                                else bHasBuzzSound = false;
                            }
                            // Recorded after the slot update, so next update's ownership test
                            // compares against exactly what this bug wrote.
                            lastFrameYPos = SpritePosition.Y;
                        }
                        // The jump cycle starts after fTime passes 1. The grasshopper plays the
                        // jump cue once, grows 0.02 per update (times the multiplier) up to 1.5,
                        // then shrinks to 0.5 and resets fTime to wait again. At multiplier 1,
                        // rising from the initial 0.2 takes 65 updates and falling to 0.5 takes
                        // 50.
                        if (isGrasshopper)
                        {
                            if (fTime > 1)
                            {
                                if (!bJumpSoundPlayed)
                                {
                                    Game1.sfxBank.PlayCue("GrasshopperJump");
                                    bJumpSoundPlayed = true;
                                }

                                if (!isFallingDown)
                                {
                                    SpriteScale += 0.02f*fScrollMultiplier;
                                    // Clamping to exactly 1.5 keeps the equality test that follows
                                    // reliable despite accumulated float steps; the same holds for
                                    // 0.5 below.
                                    if (SpriteScale > 1.5f) SpriteScale = 1.5f;
                                    if (SpriteScale == 1.5f) isFallingDown = true;
                                }
                                else
                                {
                                    SpriteScale -= 0.02f*fScrollMultiplier;
                                    if (SpriteScale < 0.5f) SpriteScale = 0.5f;
                                    if (SpriteScale == 0.5f)
                                    {
                                        isFallingDown = false; fTime = 0; bJumpSoundPlayed = false;
                                    }
                                    // While falling, touching a female flower's big hit box
                                    // catches the grasshopper at scale 1 and restarts the wait, so
                                    // it lands there still able to hurt.
                                    for (n = 0; n < femaleFlowers.Count; n++)
                                    {
                                        if (femaleFlowers[n].BigHitBox.Intersects(HitBox2) ||
                                           femaleFlowers[n].BigHitBox.Contains(HitBox2))
                                        {
                                            if (SpriteScale < 1f)
                                            {
                                                SpriteScale = 1f;
                                                isFallingDown = false; fTime = 0; bJumpSoundPlayed = false;
                                            }
                                        }
                                    }
                                   
                                }
                                // The extra 2 pixels of downward movement apply only while a jump
                                // is under way.
                                SpritePosition.Y += 2*fScrollMultiplier;
                                if (SpriteScale >= 1f) isCheckingDamage = true;
                                else isCheckingDamage = false;
                            }
                        }
                        // Butterflies alternate between resting on a flower and flying diagonally.
                        // Once fTime passes 1/fScrollMultiplier, the butterfly leaves and reverses
                        // direction. Since fTime also grows by elapsed times the multiplier, the
                        // rest lasts 1/multiplier² seconds: 1 s at a multiplier of 1 and 0.25 s at
                        // 2.
                        if (isButterfly)
                        {

                            if (isOnFlower)
                            {
                                Pause();
                                if (fTime > 1/fScrollMultiplier)
                                {
                                    isOnFlower = false;
                                    if (isLefttoRight) isLefttoRight = false;
                                    else isLefttoRight = true;
                                    fTime = 0;
                                }

                            }
                            else
                            {
                                // At multiplier 1, flight adds 2 pixels sideways and 1.5 down per
                                // update on top of the scroll.
                                float speedFactor = 2;
                                Play();
                                if (isLefttoRight)
                                    SpritePosition.X += 1*fScrollMultiplier * speedFactor;
                                else
                                    SpritePosition.X -= 1 * fScrollMultiplier * speedFactor;

                                SpritePosition.Y += 0.75f * fScrollMultiplier * speedFactor;

                                // Flowers are checked only after the same delay, so a butterfly
                                // that just left a flower does not land on it again at once.
                                if (fTime > 1 / fScrollMultiplier)
                                {
                                    for (n = 0; n < femaleFlowers.Count; n++)
                                    {
                                        if (femaleFlowers[n].BigHitBox.Intersects(HitBox2) ||
                                           femaleFlowers[n].BigHitBox.Contains(HitBox2))
                                        {
                                            isOnFlower = true;
                                            fTime = 0;
                                        }
                                    }
                                }

                                // Same claim, steal and confirm scheme as the fly, using Game1's
                                // moth pool.
                                if (!bHasBuzzSound)
                                {
                                    for (n = 0; n < Game1.bMothFlapTaken.Count; n++)
                                    {
                                        if (Game1.bMothFlapTaken[n] == false)
                                        {
                                            Game1.bMothFlapTaken[n] = true;
                                            bHasBuzzSound = true;
                                            BuzzSoundIndex = n;
                                            Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[n], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                            Game1.fLowestMothPos[n] = SpritePosition.Y;
                                            break;

                                        }
                                    }
                                    if (!bHasBuzzSound)
                                    {
                                        h = 0;
                                        highestPos = 0;

                                        for (n = 0; n < Game1.fLowestMothPos.Count; n++)
                                        {
                                            if (Game1.fLowestMothPos[n] > highestPos)
                                            {
                                                highestPos = Game1.fLowestMothPos[n];
                                                h = n;
                                            }
                                        }

                                        if (500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition) > Game1.audioEngine.GetGlobalVariable(Game1.sMothFlapVars[h]))
                                        {
                                            bHasBuzzSound = true;
                                            BuzzSoundIndex = h;
                                            Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[h], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                            Game1.fLowestMothPos[h] = SpritePosition.Y;
                                        }
                                    }
                                }
                                else
                                {
                                    if (Game1.fLowestMothPos[BuzzSoundIndex] == lastFrameYPos)
                                    {
                                        Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestMothPos[BuzzSoundIndex] = SpritePosition.Y;
                                    }
                                    else bHasBuzzSound = false;
                                }
                                lastFrameYPos = SpritePosition.Y;
                            }
                        }
                        // Pacer state machine: seeking drifts at the current velocity until the
                        // hit box touches a female flower, homing flies straight at that flower's
                        // sprite, and patrol wanders around it.
                        if (isPacer)
                        {
                            if (seekingFlowerMode)
                            {
                                for (n = 0; n < femaleFlowers.Count; n++)
                                {
                                    if (femaleFlowers[n].BigHitBox.Intersects(HitBox2))
                                    {
                                        flowerIndex = n;
                                        seekingFlowerMode = false;
                                        homingMode = true;
                                        break;
                                    }
                                }
                            }
                            // If the flower list has shrunk to flowerIndex or fewer entries, the
                            // pacer falls back to seeking at its start velocity, which also keeps
                            // the homing and patrol lookups below from reading past the end.
                            if (femaleFlowers.Count <= flowerIndex)
                            {
                                homingMode = false;
                                patrolMode = false;
                                seekingFlowerMode = true;
                                pacingSpeed.X = 1;
                                pacingSpeed.Y = 1;
                            }
                            if (homingMode)
                            {
                                // Velocity becomes the unit vector toward the flower times 1.41;
                                // patrol takes over once the pacer is inside 100 pixels.
                                radialDistanceVector = Vector2.Subtract(femaleFlowers[flowerIndex].flower.SpritePosition, SpritePosition);
                                radialDistanceScalar = radialDistanceVector.Length();
                                radialDistanceVector.Normalize(); //Gets unit vector for pacing in direction of flower
                                pacingSpeed = Vector2.Multiply(radialDistanceVector, pacingTopSpeed);
                                if (patrolBoundryRadius > radialDistanceScalar)
                                {
                                    homingMode = false;
                                    patrolMode = true;
                                }
                            }
                            if (patrolMode)
                            {
                                radialDistanceVector = Vector2.Subtract(femaleFlowers[flowerIndex].flower.SpritePosition, SpritePosition);
                                radialDistanceScalar = radialDistanceVector.Length();
                                // Inside the 100-pixel circle the pacer keeps its last velocity.
                                // On each update outside it, the pacer aims back at the flower
                                // with a random offset of -45 to 44 whole degrees (Next excludes
                                // its upper bound), converted to radians, so it keeps bouncing
                                // around the circle's edge.
                                if (patrolBoundryRadius < radialDistanceScalar)
                                {
                                    radialDistanceDirection = (float)Math.Atan2(radialDistanceVector.Y, radialDistanceVector.X);
                                    angleVariation = autoRandom.Next(-45, 45);
                                    SpriteRotation = radialDistanceDirection + angleVariation * 0.017453292f;
                                    pacingSpeed.X = pacingTopSpeed * (float)Math.Cos(SpriteRotation);
                                    pacingSpeed.Y = pacingTopSpeed * (float)Math.Sin(SpriteRotation);
                                }
                            }
                            // Pacer velocity is not scaled by fScrollMultiplier, unlike the scroll
                            // added earlier.
                            SpritePosition.Y += pacingSpeed.Y;
                            SpritePosition.X += pacingSpeed.X;
                        }
                        // Fireflies animate their wings, butt and twinkle, then run the fly's
                        // homing and fly-pool sound logic unchanged.
                        if (isFireFly)
                        {
                           
                                FFWings.UpdateFrame(elapsed);
                                fireflyButt.UpdateFrame(elapsed);
                                fireflyButtTwinkle.UpdateFrame(elapsed);

                            if (SpritePosition.Y < bumblepig.spritePosition.Y && bumblepig.BumbleBody.SpriteLayer == 1f)
                            {
                                if (SpritePosition.X > bumblepig.spritePosition.X)
                                {
                                    if (SpritePosition.X - bumblepig.spritePosition.X < 200f)
                                        SpritePosition.X -= (SpritePosition.X - bumblepig.spritePosition.X) / 50;
                                    else
                                        SpritePosition.X -= (SpritePosition.X - bumblepig.spritePosition.X) / 75;
                                }

                                if (SpritePosition.X < bumblepig.spritePosition.X)
                                {
                                    if (bumblepig.spritePosition.X - SpritePosition.X < 200f)
                                        SpritePosition.X += (bumblepig.spritePosition.X - SpritePosition.X) / 50;
                                    else
                                        SpritePosition.X += (bumblepig.spritePosition.X - SpritePosition.X) / 75;
                                }
                            }
                            else
                            {
                                if (SpriteRotation <= 0)
                                {
                                    SpriteRotation += 0.1f;
                                }
                                if (SpriteRotation >= 0)
                                {
                                    SpriteRotation -= 0.1f;
                                }
                            }

                            if (SpriteRotation < 0.01f && SpriteRotation > -0.01f)
                            {
                                SpriteRotation = 0f;
                            }

                            if (!bHasBuzzSound)
                            {
                                for (n = 0; n < Game1.bFlyWingBuzzTaken.Count; n++)
                                {
                                    if (Game1.bFlyWingBuzzTaken[n] == false)
                                    {
                                        Game1.bFlyWingBuzzTaken[n] = true;
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = n;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[n], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestFlyPos[n] = SpritePosition.Y;
                                        break;

                                    }
                                }
                                if (!bHasBuzzSound)
                                {
                                    h = 0;
                                    highestPos = 0;

                                    for (n = 0; n < Game1.fLowestFlyPos.Count; n++)
                                    {
                                        if (Game1.fLowestFlyPos[n] > highestPos)
                                        {
                                            highestPos = Game1.fLowestFlyPos[n];
                                            h = n;
                                        }
                                    }

                                    if (500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition) > Game1.audioEngine.GetGlobalVariable(Game1.sFlyBuzzVars[h]))
                                    {
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = h;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[h], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestFlyPos[h] = SpritePosition.Y;
                                    }
                                }
                            }
                            else
                            {
                                if (Game1.fLowestFlyPos[BuzzSoundIndex] == lastFrameYPos)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                    Game1.fLowestFlyPos[BuzzSoundIndex] = SpritePosition.Y;
                                }
                                else bHasBuzzSound = false;
                            }
                            lastFrameYPos = SpritePosition.Y;
                        }
                        // Dragonflies have no movement beyond the scroll; they only take part in
                        // the dragonfly sound pool.
                        if (isDragonfly)
                        {
                            if (!bHasBuzzSound)
                            {
                                for (n = 0; n < Game1.bDragonflyWingBuzzTaken.Count; n++)
                                {
                                    if (Game1.bDragonflyWingBuzzTaken[n] == false)
                                    {
                                        Game1.bDragonflyWingBuzzTaken[n] = true;
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = n;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[n], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestDragonflyPos[n] = SpritePosition.Y;
                                        break;
                                    }
                                }
                                if (!bHasBuzzSound)
                                {
                                    h = 0;
                                    highestPos = 0;

                                    for (n = 0; n < Game1.fLowestDragonflyPos.Count; n++)
                                    {
                                        if (Game1.fLowestDragonflyPos[n] > highestPos)
                                        {
                                            highestPos = Game1.fLowestDragonflyPos[n];
                                            h = n;
                                        }
                                    }

                                    if (500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition) > Game1.audioEngine.GetGlobalVariable(Game1.sDragonflyBuzzVars[h]))
                                    {
                                        bHasBuzzSound = true;
                                        BuzzSoundIndex = h;
                                        Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[h], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                        Game1.fLowestDragonflyPos[h] = SpritePosition.Y;
                                    }
                                }
                            }
                            else
                            {
                                if (Game1.fLowestDragonflyPos[BuzzSoundIndex] == lastFrameYPos)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 500f - Vector2.Distance(SpritePosition, bumblepig.spritePosition));
                                    Game1.fLowestDragonflyPos[BuzzSoundIndex] = SpritePosition.Y;
                                }
                                else bHasBuzzSound = false;
                            }
                            lastFrameYPos = SpritePosition.Y;
                        }
                        // Heading comes from the displacement since the last update: -atan2(dx,
                        // dy) is 0 when moving straight down and -π/4 when moving equally right
                        // and down. For pacers, scrollY is taken out of dy so the sprite faces its
                        // pacing direction; this removes the scroll exactly only when
                        // fScrollMultiplier is 1.
                        if (isPacer)
                            SpriteRotation = -(float)Math.Atan2(SpritePosition.X - oldXpos, SpritePosition.Y - oldYpos - scrollY);
                        else SpriteRotation = -(float)Math.Atan2(SpritePosition.X - oldXpos, SpritePosition.Y - oldYpos);
                        oldXpos = SpritePosition.X;
                        oldYpos = SpritePosition.Y;
                    }

                    if (isFly)
                    {
                        // Overlays copy the body transform after all movement, and also while
                        // dying, so the wings shrink and spin with the body.
                        flyWings.SpritePosition = SpritePosition;
                        flyWings.SpriteRotation = SpriteRotation;
                        flyWings.SpriteScale = SpriteScale;
                    }
                    if (isFireFly)
                    {
                       
                            FFWings.SpritePosition = SpritePosition;
                            FFWings.SpriteRotation = SpriteRotation;
                            FFWings.SpriteScale = SpriteScale;

                        // The butt stops following once the firefly is dying, so it stays where
                        // the fatal hit happened and CheckPowerUp drifts the pickup from there.
                        if (!dying)
                        {
                            fireflyButt.SpritePosition = SpritePosition;
                            fireflyButt.SpriteRotation = SpriteRotation;
                            fireflyButt.SpriteScale = SpriteScale;

                            fireflyButtTwinkle.SpritePosition = SpritePosition;
                            fireflyButtTwinkle.SpriteRotation = SpriteRotation;
                            fireflyButtTwinkle.SpriteScale = SpriteScale;


                        }

                            
                    }
                    if (isFrog)
                    {
                        // The tongue sits 15 pixels above the frog and 200 pixels toward the
                        // middle, with X of 512 as the dividing line.
                        tongue.SpritePosition.Y = SpritePosition.Y - 15.0f;
                        if (SpritePosition.X > 512)
                            tongue.SpritePosition.X = SpritePosition.X - 200;
                        else
                            tongue.SpritePosition.X = SpritePosition.X + 200;

                        // A lick starts when fTime passes 2 and plays the tongue-out cue; fTime is
                        // then reset so it times the lick.
                        if (fTime > 2.0f)
                        {
                            isLicking = true;
                            fTime = 0;
                            Game1.sfxBank.PlayCue("FrogTongueOut");
                        }
                        if (isLicking)
                        {
                            // Width ramps linearly out over 0.6 and back over the next 0.6. At
                            // fTime 0.3 or 0.9 it is half the texture width, and after 1.2 the
                            // lick ends and the 2-unit wait restarts.
                            if (fTime < 0.6f)
                            {
                                tongue.recWidth = (fTime / 0.6f) * tongue.aTexture.Width;
                                tongueBoxWidth = (fTime / 0.6f) * tongue.aTexture.Width;
                            }
                            else
                            {
                                tongue.recWidth = (1 - ((fTime - 0.6f) / 0.6f)) * tongue.aTexture.Width;
                                tongueBoxWidth = (1 - ((fTime - 0.6f) / 0.6f)) * tongue.aTexture.Width;
                            }
                            if (fTime > 1.2f)
                            {
                                fTime = 0;
                                isLicking = false;
                                bLickingSoundPlayed = false;
                            }
                            // On the right half, the box is anchored at the tongue texture's right
                            // edge and extends left by the current width; on the left half, it is
                            // anchored at the left edge and extends right.
                            if (SpritePosition.X > 512) 
                            {
                            
                                tongueBox.Min.X = tongue.SpritePosition.X - tongue.aTexture.Width / 2 - tongueBoxWidth + tongue.aTexture.Width;
                                tongueBox.Min.Y = tongue.SpritePosition.Y - tongue.aTexture.Height / 2;
                                tongueBox.Max.X = tongue.SpritePosition.X - tongue.aTexture.Width / 2 + tongue.aTexture.Width;
                                tongueBox.Max.Y = tongue.SpritePosition.Y + tongue.aTexture.Height/2;
                            }
                            else
                            {
                                tongueBox.Min.X = tongue.SpritePosition.X - tongue.aTexture.Width / 2;
                                tongueBox.Min.Y = tongue.SpritePosition.Y - tongue.aTexture.Height/2;
                                tongueBox.Max.X = tongue.SpritePosition.X - tongue.aTexture.Width / 2 + tongueBoxWidth;
                                tongueBox.Max.Y = tongue.SpritePosition.Y + tongue.aTexture.Height / 2;
                            }
        
                               
                        }

                        // Updated then paused on every update, so the tongue's animation does not
                        // advance.
                        tongue.UpdateFrame(elapsed);
                        tongue.Pause();
                    }
                }
            }

            // Runs whether or not the bug was updated above. Past the bottom edge by half a frame,
            // the bug is dead and invisible, and any sound slot it owns is zeroed and freed for
            // other bugs.
            if (SpritePosition.Y >= screenheight + aTexture.Height / framesTall / 2)
            {
                isVisible = false;
                dead = true;

                if (bHasBuzzSound)
                {
                    bHasBuzzSound = false;
                    if (isFly || isFireFly)
                    {
                        Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 0f);
                        Game1.bFlyWingBuzzTaken[BuzzSoundIndex] = false;
                    }
                    else if (isDragonfly)
                    {
                        Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 0f);
                        Game1.bDragonflyWingBuzzTaken[BuzzSoundIndex] = false;
                    }
                    else if (isButterfly)
                    {
                        Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 0f);
                        Game1.bMothFlapTaken[BuzzSoundIndex] = false;
                    }
                }
            }

        }

        //UPDATE BUG TO HANDLE OFF-SCREEN SCROLLING
        public void UpdateBug(float elapsed,Vector2 startingPosition)
        {                       
            // Used for bugs that are not scrolled: it animates and turns the bug without moving
            // it, and at once respawns a dead bug at startingPosition, visible, full size and able
            // to hurt again.
            if (isVisible)
            {
                UpdateFrame(elapsed);
                if (!dying)
                {
                    if (isFly)
                    {
                        flyWings.UpdateFrame(elapsed);
                    }
                    SpriteRotation = -(float)Math.Atan2(SpritePosition.X - oldXpos, SpritePosition.Y - oldYpos);
                    oldXpos = SpritePosition.X;
                    oldYpos = SpritePosition.Y;
                }
                if (isFly)
                {
                    flyWings.SpritePosition = SpritePosition;
                    flyWings.SpriteRotation = SpriteRotation;
                    flyWings.SpriteScale = SpriteScale;
                }
            }
            
            // Only the listed fields are restored; frogDeath and the sound-slot fields keep their
            // previous values.
            if (dead)
            {
                SpriteScale = 1;
                SpritePosition = startingPosition;
                isVisible = true;
                bugLife = 1;
                dead = false;
                dying = false;
                isCheckingDamage = true;
            }
        }

        //Player relevant function for bug dying from collision:
        public void CheckDamage(Bumblepig bumblepig, SoundBank sfxBank, List<Bug> bugs)
        {
            // Main damage pass, gated on visibility and isCheckingDamage. Contact with the
            // Bumblepig hurts it and kills the bug, the death animation advances, a licking frog
            // hurts the Bumblepig and catches other bugs, and the danger cue plays at the bottom
            // of each glow pulse.
            if (isVisible && isCheckingDamage)
            {
                // A hit needs the Bumblepig on its top layer and not invulnerable, and this bug
                // not already dying. Flies, grasshoppers, pacers and fireflies test the
                // Bumblepig's box against theirs, and the other types test theirs against the
                // Bumblepig's.
                if (bumblepig.onTopLayer
                    && (((isFly || isGrasshopper || isPacer || isFireFly) && bumblepig.BumbleBody.HitBox2.Intersects(HitBox2))
                        || ((isDragonfly || isFrog || isButterfly) && HitBox2.Intersects(bumblepig.BumbleBody.HitBox2)))
                    && !dying && !bumblepig.invulnerable)
                {
                    bumblepig.HurtBumblepig(sfxBank);
                    // Each contact counts once in TownBackground.nBugHits, since dying blocks the
                    // next contact test.
                    TownBackground.nBugHits += 1;
                    bugLife = 0;
                    if (bugLife == 0)
                    {
                        dying = true;
                        // Releasing the slot zeroes its audio variable and clears the taken flag
                        // so another bug can claim it; the same release repeats at each later
                        // point where a bug stops making sound.
                        if (bHasBuzzSound)
                        {
                            bHasBuzzSound = false;
                            if (isFly || isFireFly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bFlyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isDragonfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bDragonflyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isButterfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 0f);
                                Game1.bMothFlapTaken[BuzzSoundIndex] = false;
                            }
                        }
                    }
                }
                // Normal death: dragonflies shrink 0.04 per update, and the other listed types
                // shrink 0.02 while spinning 0.2 radians. From scale 1, a dragonfly needs 25
                // updates to reach 0.02 or below and a fly roughly 50.
                if (dying && !dead && !frogDeath)
                {
                    if (isDragonfly)
                    {
                        SpriteScale -= 0.04f;
                    }
                    if (isFly || isPacer || isButterfly || isGrasshopper || isFireFly)
                    {
                        SpriteScale -= 0.02f;
                        SpriteRotation += 0.2f;
                    }
                    if (SpriteScale <= 0.02f)
                    {
                        dead = true;
                        isVisible = false;
                        // A firefly that finishes dying leaves its glowing butt as an active
                        // pickup.
                        if (isFireFly) isPickUpActive = true;
                        if (bHasBuzzSound)
                        {
                            bHasBuzzSound = false;
                            if (isFly || isFireFly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bFlyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isDragonfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bDragonflyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isButterfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 0f);
                                Game1.bMothFlapTaken[BuzzSoundIndex] = false;
                            }
                        }
                    }
                }
                else if (dying && !dead && frogDeath)
                {
                    // Tongue death: during the first 0.6 the victim moves 6 pixels per update one
                    // way and shrinks 0.02; after that it moves 6 pixels the other way and shrinks
                    // 0.06, with dragonflies shrinking twice as fast. Each update it also closes
                    // 5% of the vertical gap to the frog, so a 100-pixel gap moves it 5, then
                    // 4.75, and so on.
                    if (frogTongueTime > 0f && frogTongueTime < 0.6f)
                    {
                        if (frogSideR)
                            SpritePosition.X -= 6;
                        else SpritePosition.X += 6;
                        if (SpriteScale > 0)
                        {
                            SpriteScale -= 0.02f;
                            if (isDragonfly) SpriteScale -= 0.02f;
                        }
                        SpritePosition.Y += 0.05f * frogTongueHeight;
                        frogTongueHeight -= 0.05f * frogTongueHeight;

                    }
                    else if (frogTongueTime >= 0.6f)
                    {
                        if (frogSideR)
                            SpritePosition.X += 6;
                        else SpritePosition.X -= 6;
                        if (SpriteScale > 0)
                        {
                            SpriteScale -= 0.06f;
                            if (isDragonfly) SpriteScale -= 0.06f;
                        }
                        SpritePosition.Y += 0.05f * frogTongueHeight;
                        frogTongueHeight -= 0.05f * frogTongueHeight;
                    }

                    // The death ends after 1.2, or earlier once the victim is dragged past X 1170
                    // on the flipped side or below X 110 on the other side.
                    if (frogTongueTime > 1.2f || (frogSideR && SpritePosition.X > 1170f)
                        || (!frogSideR && SpritePosition.X < 110f))
                    {
                        frogTongueTime = 0;
                        dead = true;
                        isVisible = false;
                        if (isFireFly) isPickUpActive = true;
                        if (bHasBuzzSound)
                        {
                            bHasBuzzSound = false;
                            if (isFly || isFireFly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bFlyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isDragonfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 0f);
                                Game1.bDragonflyWingBuzzTaken[BuzzSoundIndex] = false;
                            }
                            else if (isButterfly)
                            {
                                Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 0f);
                                Game1.bMothFlapTaken[BuzzSoundIndex] = false;
                            }
                        }
                    }
                }

                // While licking, the tongue box hurts the Bumblepig and catches any visible fly,
                // firefly, dragonfly, butterfly or grasshopper; pacers and frogs are never caught.
                // The victim receives the frog's current fTime, so at multiplier 1 its pull phases
                // line up with the tongue's extend and retract phases.
                if (isFrog && isLicking)
                {
                    if (bumblepig.onTopLayer && tongueBox.Intersects(bumblepig.BumbleBody.HitBox2) && !bumblepig.invulnerable)
                    {
                        bumblepig.HurtBumblepig(sfxBank);
                    }
                    for (int n = 0; n < bugs.Count; ++n)
                    {
                        if ((bugs[n].isFly || bugs[n].isFireFly || bugs[n].isDragonfly || bugs[n].isButterfly || bugs[n].isGrasshopper)
                            && bugs[n].isVisible && tongueBox.Intersects(bugs[n].HitBox2))
                        {
                            bugs[n].dying = true;
                            bugs[n].frogDeath = true;
                            bugs[n].frogTongueTime = fTime;
                            bugs[n].frogTongueHeight = SpritePosition.Y - bugs[n].SpritePosition.Y;
                            if (bHasBuzzSound)
                            {
                                bHasBuzzSound = false;
                                if (isFly || isFireFly)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sFlyBuzzVars[BuzzSoundIndex], 0f);
                                    Game1.bFlyWingBuzzTaken[BuzzSoundIndex] = false;
                                }
                                else if (isDragonfly)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sDragonflyBuzzVars[BuzzSoundIndex], 0f);
                                    Game1.bDragonflyWingBuzzTaken[BuzzSoundIndex] = false;
                                }
                                else if (isButterfly)
                                {
                                    Game1.audioEngine.SetGlobalVariable(Game1.sMothFlapVars[BuzzSoundIndex], 0f);
                                    Game1.bMothFlapTaken[BuzzSoundIndex] = false;
                                }
                            }
                            // Records which way the frog faces, so the victim is dragged
                            // accordingly and the matching screen edge ends its death early.
                            if (spriteFX == SpriteEffects.FlipHorizontally) bugs[n].frogSideR = true;
                            else bugs[n].frogSideR = false;
                        }

                    }
                }
                
                // The danger cue fires while the glow scale is below fDangerGlowMin, which
                // UpdateBug allows only at the bottom of a pulse.
                if (dangerGlow.SpriteScale < fDangerGlowMin
                    && isInGlowingDistance )
                {
                    sfxBank.PlayCue("DangerVoice2");
                }
            }
        }

        //Player relevant function for bug dying from lighter collision:
        public void CheckDamage(Bumblepig bumblepig, SoundBank sfxBank,HitBox2D LighterHitbox)
        {
            // Variant used with a lighter hit box. Only flies can hurt the Bumblepig here, any
            // visible bug touching the lighter starts dying, and only flies shrink and spin;
            // reaching 0.02 also switches damage checking off.
            if (isVisible && isCheckingDamage)
            {
                if (bumblepig.onTopLayer && isFly && bumblepig.BumbleBody.HitBox2.Intersects(HitBox2) && !dying && !bumblepig.invulnerable)
                {
                    bumblepig.HurtBumblepig(sfxBank);
                   
                    bugLife = 0;
                    if (bugLife == 0)
                    {
                        dying = true;
                    }
                }

                // The lighter kills regardless of the Bumblepig's layer or invulnerability.
                if (!dying && HitBox2.Intersects(LighterHitbox))
                {
                    bugLife = 0;
                    if (bugLife == 0)
                    {
                        dying = true;
                    }
                }

                if (dying && !dead)
                {
                    if (isFly)
                    {
                        SpriteScale -= 0.02f;
                        SpriteRotation += 0.2f;
                    }
                    if (SpriteScale <= 0.02f)
                    {
                        dead = true;
                        isVisible = false;
                        isCheckingDamage = false;
                    }
                }
            }
        }


        //Bug dying from collision with another hitbox:
        public void CheckDamage(HitBox2D otherHitbox)
        {
            // Kills the bug on contact with any other hit box, with the same fly-only shrink and
            // cut-off as the lighter variant and no effect on the Bumblepig.
            if (isVisible && isCheckingDamage)
            {
                if (!dying && HitBox2.Intersects(otherHitbox))
                {
                    bugLife = 0;
                    if (bugLife == 0)
                    {
                        dying = true;
                    }
                }

                if (dying && !dead)
                {
                    if (isFly)
                    {
                        SpriteScale -= 0.02f;
                        SpriteRotation += 0.2f;
                    }
                    if (SpriteScale <= 0.02f)
                    {
                        dead = true;
                        isVisible = false;
                        isCheckingDamage = false;
                    }
                }
            }
        }

        //Player relevant function for powering up from a fatal collision with Firefly
        public void CheckPowerUp(ref float fTotalConfidenceMeter, HitBox2D otherHitbox)
        {
            // Drifts an active firefly pickup by xAdd and yAdd pixels on each call. At counter 15
            // a new downward step of 1 to 3 is drawn, and at 30 both steps are redrawn and the
            // counter wraps.
            if (isFireFly && isPickUpActive)
            {
                if (randomCounter == 15)
                { yAdd = yRand.Next(1, 4);
                }
                if (randomCounter == 30)
                {
                    yAdd = yRand.Next(1, 4);
                    // The sideways step comes from -2 to 2 with 0 replaced by -1, so the pickup
                    // never drifts straight down and -1 is twice as likely as each other value.
                    xAdd = xRand.Next(-2, 3);
                    if (xAdd == 0) xAdd = -1;
                    randomCounter = 0;
                    
                }
                fireflyButt.SpritePosition.Y += yAdd;
                fireflyButt.SpritePosition.X += xAdd;
                randomCounter += 1;
            }
        }

        public void FlipTongue()
        {
            // Turning the tongue about half a turn and then flipping it vertically mirrors it left
            // to right, up to the small gap between 3.14 and π.
            tongue.SpriteRotation = 3.14f;
            tongue.spriteFX = SpriteEffects.FlipVertically;
        }

        public void Draw(SpriteBatch Batch )
        {
            // When the batch draws in call order, this order sets the layering: the glow goes
            // behind everything, then the tongue and firefly butt, then the body, with the wings
            // and twinkle on top.
            if (isVisible && !dead)
            {
                if (!dying)
                {
                    if (isInGlowingDistance)
                    {
                        dangerGlow.DrawFrame(Batch);
                    }
                }
                if (isFrog)
                {
                    
                    tongue.DrawFrame(Batch);
                }
                if (isFireFly) fireflyButt.DrawFrame(Batch);
                DrawFrame(Batch);
                if (isFly) flyWings.DrawFrame(Batch);
                if (isFireFly)
                {
                    FFWings.DrawFrame(Batch);
                    fireflyButtTwinkle.DrawFrame(Batch);
                }
            }
            // Outside the visibility check, so the firefly pickup keeps drawing after the body is
            // dead and invisible.
            if (isPickUpActive && isFireFly) fireflyButt.DrawFrame(Batch);
        }
    }
}
