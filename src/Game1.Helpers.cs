/*
 * Static helpers on Game1 drive gamepad rumble, open the marketplace, and spawn pooled cloud-puff
 * particles with sizes, speeds and colors picked through randomFloat. Rumble and the plain puff
 * are both scaled by TestLevel.nStreakCount. Game1 also holds shared object lists and the
 * save-data layout. tagScreenFade runs a timed screen transition. Begin arms it. Update moves the
 * bars and ramps alpha and music each frame; when a fade-out to a different screen ends, it
 * unloads level content and chains a fade-in. Draw renders the bars. MenuFloatyBitManager owns
 * FloatyBit sprites that each follow a Hermite curve across the screen and are re-randomized
 * whenever their respawn timer finishes.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace BumbleGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Shows the marketplace for the controlling player only when CanPurchaseContent allows it;
        /// otherwise the call does nothing.
        /// </summary>
        public static void OpenPurchaseScreen()
        {
            if (CanPurchaseContent(controllingPlayerIndex))
            {
                Guide.ShowMarketplace(controllingPlayerIndex);
            }
        }

        /// <summary>
        /// Starts vibration on the controlling player's pad and rearms RumbleTimer with the given
        /// duration; the motor values are also kept in currentRumbleLeftMotor and
        /// currentRumbleRightMotor.
        /// </summary>
        public static void SetRumble(int duration, float leftMotor, float rightMotor)
        {
            RumbleTimer.Duration = duration;
            RumbleTimer.Reset();
            GamePad.SetVibration(controllingPlayerIndex, leftMotor, rightMotor);
            currentRumbleLeftMotor = leftMotor;
            currentRumbleRightMotor = rightMotor;
        }

        /// <summary>
        /// Works like SetRumble, but the strength depends on TestLevel.nStreakCount. Streaks 0
        /// through 5 keep the passed motor values. Any other value, including a negative one,
        /// scales both to zero, so the pad goes still while the timer is still rearmed and the
        /// stored values become zero.
        /// </summary>
        public static void SetRumbleFlowerBoom(int duration, float leftMotor, float rightMotor)
        {
            RumbleTimer.Duration = duration;
            RumbleTimer.Reset();

            switch (TestLevel.nStreakCount)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    leftMotor *= 1.0f;
                    rightMotor *= 1.0f;
                    break;
                default:
                    leftMotor *= 0.0f;
                    rightMotor *= 0.0f;
                    break;
            }

            GamePad.SetVibration(controllingPlayerIndex, leftMotor, rightMotor);
            currentRumbleLeftMotor = leftMotor;
            currentRumbleRightMotor = rightMotor;
        }

        /// <summary>
        /// Stops both motors at once; RumbleTimer and the stored currentRumble values are left as
        /// they were.
        /// </summary>
        public static void ClearRumble()
        {
            GamePad.SetVibration(controllingPlayerIndex, 0.0f, 0.0f);
        }

        /// <summary>
        /// Fills inactive slots of _cloud_list with puffs leaving position in random directions.
        /// PoofParticle.cloud_texture is a static field, so setting it here switches it to
        /// PoofCloudTex for every reader of that field.
        /// </summary>
        public static void spawn_cloud_puff(Vector2 position, Color color)
        {
            PoofParticle.cloud_texture = PoofCloudTex;

            // Random.Next excludes the upper bound, so 25 to 39 puffs are requested.
            int numToSpawn = rand.Next(25, 40);
            Vector2 velocity = Vector2.Zero;
            Vector2 spawnPos = position;
            Color puffColor = color;
            float drag = 0.0f;
            float rotation = 0.0f;
            float spin = 0.0f;
            float maxRate = 0.03f;

            // The upper bound of one random load argument grows with the streak: at streak 3 it is
            // 0.03 * 1.5 = 0.045. Any other streak sets it to 0, and randomFloat(0.005f, 0) then
            // returns values between 0.005 and 0, with the range reversed.
            switch (TestLevel.nStreakCount)
            {
                case 0:
                    maxRate *= 0.6f;
                    break;
                case 1:
                    maxRate *= 0.8f;
                    break;
                case 2:
                    maxRate *= 1.1f;
                    break;
                case 3:
                    maxRate *= 1.5f;
                    break;
                case 4:
                    maxRate *= 1.8f;
                    break;
                case 5:
                    maxRate *= 2.0f;
                    break;
                default:
                    maxRate *= 0.0f;
                    break;
            }

            // Only free slots are reused, and the loop walks the whole array. If fewer inactive
            // slots remain than numToSpawn, the rest are not spawned and nothing reports it.
            for (int i = 0; i < _cloud_list.Length; i++)
            {
                if (numToSpawn > 0 && !_cloud_list[i].active)
                {
                    // Each axis gets a magnitude of 4 to 6 with its own random sign, so puffs fly
                    // out into one of the four diagonal quadrants and never straight along an
                    // axis.
                    velocity.X = (rand.NextDouble() > 0.5 ? 1 : -1) * randomFloat(4.0f, 6.0f);
                    velocity.Y = (rand.NextDouble() > 0.5 ? 1 : -1) * randomFloat(4.0f, 6.0f);
                    drag = randomFloat(0.8f, 0.95f);
                    rotation = randomFloat(-3.14f, 3.14f);
                    spin = randomFloat(0.02f, 0.04f);

                    // Spin is passed negated, so every puff turns the same way.
                    _cloud_list[i].load(spawnPos, velocity, drag, randomFloat(0.02f, 0.1f), randomFloat(0.005f, maxRate), randomFloat(300.0f, 700.0f), puffColor, rotation, -spin);
                    numToSpawn--;
                }
            }
        }

        /// <summary>
        /// Like spawn_cloud_puff, but it uses FlowerCloudTex and requests 50 to 74 puffs. Launch
        /// speeds run 4 to 10 per axis. The upper bound is a fixed 0.03 instead of the
        /// streak-scaled one. The range is 500-1000 instead of 300-700, and each puff gets its own
        /// color.
        /// </summary>
        public static void spawn_cloud_puff_rainbow(Vector2 position)
        {
            PoofParticle.cloud_texture = FlowerCloudTex;

            int numToSpawn = rand.Next(50, 75);
            Vector2 velocity = Vector2.Zero;
            Vector2 spawnPos = position;
            Color puffColor = Color.White;
            float drag = 0.0f;
            float rotation = 0.0f;
            float spin = 0.0f;

            for (int i = 0; i < _cloud_list.Length; i++)
            {
                if (numToSpawn > 0 && !_cloud_list[i].active)
                {
                    velocity.X = (rand.NextDouble() > 0.5 ? 1 : -1) * randomFloat(4.0f, 10.0f);
                    velocity.Y = (rand.NextDouble() > 0.5 ? 1 : -1) * randomFloat(4.0f, 10.0f);
                    drag = randomFloat(0.8f, 0.95f);
                    rotation = randomFloat(-3.14f, 3.14f);
                    spin = randomFloat(0.02f, 0.04f);

                    // Next(0, 3) returns 0, 1 or 2, so every case can be reached and each puff
                    // always gets one of the three colors.
                    switch (rand.Next(0, 3))
                    {
                        case 0:
                            puffColor = Color.Yellow;
                            break;
                        case 1:
                            puffColor = Color.Red;
                            break;
                        case 2:
                            puffColor = Color.Blue;
                            break;
                    }

                    _cloud_list[i].load(spawnPos, velocity, drag, randomFloat(0.02f, 0.1f), randomFloat(0.005f, 0.03f), randomFloat(500.0f, 1000.0f), puffColor, rotation, -spin);
                    numToSpawn--;
                }
            }
        }

        /// <summary>
        /// Linear interpolation by a uniform t in [0, 1): randomFloat(2, 6) with t = 0.25 gives 2 +
        /// 4 * 0.25 = 3. The result lies in [min, max) when min &lt; max; when min is greater than
        /// max it falls in (max, min].
        /// </summary>
        public static float randomFloat(float min, float max)
        {
            float t = (float)rand.NextDouble();
            return min + (max - min) * t;
        }

        public static bool GameSaveRequested = false;

        /// <summary>
        /// The constructor argument only preallocates capacity; these lists, like the ones below,
        /// start empty.
        /// </summary>
        public static List<Texture2D> texturedRenderedToList = new List<Texture2D>(50);
        public static List<RenderTarget2D> renderTargetList = new List<RenderTarget2D>(50);

        public static int gSaturateDusk = 60;
        public static int gSaturateNight = 0;

        public static List<Bug> BugList = new List<Bug>(500);
        public static int BugListIndex = 0;

        public static List<Flower> FlowerListYellow = new List<Flower>(500);
        public static int FlowerListYellowIndex = 0;
        public static List<Flower> FlowerListRed = new List<Flower>(500);
        public static int FlowerListRedIndex = 0;
        public static List<Flower> FlowerListBlue = new List<Flower>(500);
        public static int FlowerListBlueIndex = 0;

        public static List<PollenBall> PollenBallList = new List<PollenBall>(500);
        public static int PollenBallListIndex = 0;
        public static List<AnimatedTexture> PollenBallGlowList = new List<AnimatedTexture>(500);
        public static int PollenBallGlowListIndex = 0;

        /// <summary>
        /// The struct holds List fields, so copying a SaveGameData copies only the references and
        /// both copies share the same lists.
        /// </summary>
        public struct SaveGameData
        {
            public int coins;
            public int life;
            public int bugHits;
            public List<int> HiScore;
            public List<MapLocation> MapLocations;
            public int nWhiteRibbons;
            public int nRedRibbons;
            public int nBlueRibbons;
            public int nTotalMoney;
            public List<DressUpMenu.DressUpItem.EItemStatus> eDressUpItemsStatus;
            public List<bool> bDressUpItemsEquipped;
            public List<bool> bDressUpItemsNew;
            public FlowerTotals nFlowerTotals;
            public float musicvolume;
            public float sfxvolume;
            public bool TutorialFirstComplete;
            public bool TutorialSecondComplete;
            public bool TutorialThirdComplete;
            public bool TutorialFourthComplete;
            public bool TutorialFifthComplete;
            public bool TutorialSixthComplete;
            public bool NightTimeButtonPressed;
        }
    }

/// <summary>
/// Because this is a struct, it must be held in a field or variable and updated in place; calling
/// Begin or Update on a copy changes only that copy.
/// </summary>
public struct tagScreenFade
{
    public bool Fade;
    public FadeType Type;
    public GameState ScreenSelect;

    public float Time;
    public float OldTime;

    public bool IsLoadingDone;
    public GameTimer FadeTimer;

    public List<Vector2> TransitionBarPositions;
    public List<Vector2> TransitionBarTargetPositions;
    Texture2D transitionBarTex;
    Texture2D transitionBarTexNight;
    int NumOfBars;
    Vector2 TransitionBarOffScreenPos;
    Rectangle transitionBarRect;

    float Alpha;
    float AlphaIncrement;

    float fMusicVolume;
    float fMusicVolumeIncrement;

	// fade texture
	Texture2D blackFade;
	SpriteBatch fadeBatch;
	Rectangle posRect;
	Color FadeColor;

	/// <summary>
	/// Must run before Begin, Update or Draw, because it creates FadeTimer, the SpriteBatch and
	/// both bar lists.
	/// </summary>
	public void Initialize(Microsoft.Xna.Framework.Content.ContentManager content, GraphicsDevice gDevice)
	{
        Fade = false;
        Time = 0.0f;
        OldTime = 0.0f;

        blackFade = content.Load<Texture2D>("Images/blackfade");
		fadeBatch = new SpriteBatch(gDevice);
		posRect = new Rectangle(0, 0, 1280, 720);
		FadeColor = new Color(255, 255, 255, 0);

        FadeTimer = new GameTimer();

        transitionBarTex = content.Load<Texture2D>("Images/TransitionBar1");
        transitionBarTexNight = content.Load<Texture2D>("Images/TransitionBar1night");
        transitionBarRect = new Rectangle(0, 0, transitionBarTex.Width, transitionBarTex.Height);

        NumOfBars = 12;

        TransitionBarOffScreenPos = new Vector2(-300, 0);

        TransitionBarPositions = new List<Vector2>(NumOfBars);
        TransitionBarTargetPositions = new List<Vector2>(NumOfBars);
        for (int i = 0; i < NumOfBars; i++)
        {
            // Targets step by 130, starting one step left of the origin: bar 0 rests at -130 and
            // bar 11 at 1300. Every bar starts parked at -300.
            TransitionBarTargetPositions.Add(new Vector2((i - 1) * 130, 0));
            TransitionBarPositions.Add(TransitionBarOffScreenPos);


        }
	}

	/// <summary>
	/// Arms a fade lasting newTime seconds. The timer takes milliseconds, so 0.75 becomes 750. Both
	/// increments divide by Time, so a newTime of 0 divides by zero.
	/// </summary>
	public void Begin( GameState newScreenSelect, FadeType newType, float newTime, float musicVolume )
	{
		ScreenSelect = newScreenSelect;
        Fade = true;
        Type = newType;
        Time = newTime;
        FadeTimer.Duration = (int)(newTime * 1000.0f);
        FadeTimer.Reset();
        // OldTime keeps the length so the chained fade-in in Update can reuse it.
        OldTime = newTime;

		AlphaIncrement = 255.0f / Time;

		fMusicVolume = musicVolume;
		fMusicVolumeIncrement = musicVolume / Time;

        // A fade-out ramps Alpha up from 0, and a fade-in ramps it down from 255.
        if( Type == FadeType.FadeOut)
			Alpha = 0.0f;
		else
			Alpha = 255.0f;
	}

	/// <summary>
	/// Advances the fade by elapsed and writes results back through the ref parameters. musicVolume
	/// is ramped. When a fade-out to a different screen ends, gameState switches and
	/// stateTransition is set.
	/// </summary>
	public void Update( float elapsed, ref GameState gameState, ref bool stateTransition, ref Microsoft.Xna.Framework.Content.ContentManager level1Content, ref float musicVolume )
	{
        FadeTimer.Update(elapsed);

        if( !FadeTimer.IsDone )
		{
            if( Type == FadeType.FadeOut)
            {
                // Progress runs from 0 at Begin to 1 when the timer is done, and alpha follows it.
                Alpha = (1.0f - (FadeTimer.Remaining / FadeTimer.Duration)) * 255.0f;
                for (int i = 0; i < TransitionBarPositions.Count; i++)
                {
                    Vector2 barPosition = TransitionBarPositions[i];
                    // All bars follow one Hermite curve from -300 to the last bar's target, 1300,
                    // and each is clamped at its own target, so lower bars stop first. At progress
                    // 0.5 the tangent terms cancel and the curve gives 0.5 * -300 + 0.5 * 1300 =
                    // 500. Bars 0-4 then sit at their targets, -130 to 390, and bars 5-11 are
                    // stacked at 500.
                    barPosition.X = MathHelper.Hermite(TransitionBarOffScreenPos.X, 10, TransitionBarTargetPositions[TransitionBarTargetPositions.Count - 1].X, 10, 1.0f - (FadeTimer.Remaining / FadeTimer.Duration));
                    if (barPosition.X > TransitionBarTargetPositions[i].X)
                        barPosition.X = TransitionBarTargetPositions[i].X;
                    TransitionBarPositions[i] = barPosition;
                }

                // Music fades out only when leaving Town or Game; from other screens musicVolume
                // is left alone until the fade-in.
                if (gameState == GameState.Town || gameState == GameState.Game)
                {
                    musicVolume = FadeTimer.Remaining / FadeTimer.Duration * fMusicVolume;
                }
            }
			else
            {
                // The fade-in runs the curve backwards. Its parameter is the remaining fraction,
                // going from 1 to 0, so X travels from 1300 back toward -300.
                Alpha = (FadeTimer.Remaining / FadeTimer.Duration) * 255.0f;
                for (int i = 0; i < TransitionBarPositions.Count; i++)
                {
                    // The candidate copies the last bar's position, keeping its Y; only X is
                    // recomputed.
                    Vector2 barPosition = TransitionBarPositions[TransitionBarPositions.Count - 1];
                    barPosition.X = MathHelper.Hermite(TransitionBarOffScreenPos.X, -10, TransitionBarTargetPositions[TransitionBarTargetPositions.Count - 1].X, -10, (FadeTimer.Remaining / FadeTimer.Duration));

                    // The last bar always takes the curve position. Any other bar moves only once
                    // the bar to its right, as it stood after the previous frame, has come back to
                    // or past it. The bars therefore collapse leftward one after another: bar 10
                    // at 1170 waits until bar 11 drops to 1170 or less.
                    if (i + 1 < NumOfBars)
                    {
                        if (TransitionBarPositions[i].X >= TransitionBarPositions[i + 1].X)
                        {
                            TransitionBarPositions[i] = barPosition;
                        }
                    }
                    else
                        TransitionBarPositions[i] = barPosition;
                }
				// Music ramps back up toward the volume saved in Begin, whatever the screen.
				musicVolume = (1.0f - (FadeTimer.Remaining / FadeTimer.Duration)) * fMusicVolume;
            }
		}
		else
		{
            Fade = false;

			// After a fade-out to a new screen, level content is unloaded and a fade-in of the
			// same length starts. When that fade-in ends, gameState already equals ScreenSelect,
			// so the sequence stops.
			if( gameState != ScreenSelect ) 
			{
                level1Content.Unload();
				// Begin sets Fade back to true, overriding the line above for the chained fade-in.
				Begin( ScreenSelect, FadeType.FadeIn, OldTime, fMusicVolume );
                gameState = ScreenSelect;
				stateTransition = true;
			}	
		}
	}

	/// <summary>
	/// Bars are drawn from last to first, so lower-numbered bars end up on top. Each keeps Y 0 and
	/// the texture's full size, and IsNight selects the texture.
	/// </summary>
	public void Draw(bool IsNight)
	{ 
		FadeColor.A = (byte)Alpha;

		fadeBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

        // bars
        for( int i = TransitionBarPositions.Count-1; i > -1; i-- )
        {
            transitionBarRect.X = (int)(TransitionBarPositions[i].X);

            if (!IsNight)
            {
                fadeBatch.Draw(transitionBarTex, transitionBarRect, Color.White);
            }
            else
                fadeBatch.Draw(transitionBarTexNight, transitionBarRect, Color.White);
        }

		fadeBatch.End();
	}
}


/// <summary>
/// Drives a stream of sprites along a shared, randomly picked flow across the screen. Load must be
/// called before Update or Draw. Update reads _bits[0], so at least one bit is required.
/// </summary>
public class MenuFloatyBitManager
{
    //
    // Vars
    //
    List<FloatyBit> _bits;
    Texture2D _tex;
    float _startY;
    float _endY;
    float _scale;
    Color _color;

    /// <summary>
    /// Each variance is an exclusive bound for Random.Next and gets a random sign, so a bound of
    /// 300 yields offsets from -299 to 299.
    /// </summary>
    int _maxStartYVariance;
    int _maxEndYVariance;
    int _maxStartTangentVariance;
    int _maxEndTangentVariance;
    int _maxTimerVariance;
    int _timerDuration;

    int NumOfBits;
    /// <summary>
    /// Percent chance that a bit fades, compared against Next(0, 100): 0 never fades, 100 always
    /// does.
    /// </summary>
    int _ChanceToFade;

    int _maxScaleVar;
    int _maxRotVar;

    Rectangle _drawRect;

    byte _startAlpha;

    //
    // Methods
    //

    public MenuFloatyBitManager(int numOfBits, int ChanceToFade, byte StartAlpha, float Scale, int ScaleVar, int Time )
    {
        // Only the scale variance, base time, scale, start alpha, count and fade chance come from
        // the caller; the other ranges are fixed here.
        _maxStartYVariance = 300;
        _maxEndYVariance = 50;

        _maxStartTangentVariance = 300;
        _maxEndTangentVariance = 300;

        _maxTimerVariance = 4000;
        _maxScaleVar = ScaleVar;
        _maxRotVar = 20;

        _timerDuration = Time;
        
        _scale = Scale;

        _startAlpha = StartAlpha;

		_color = new Color(255, 255, 255, (int)_startAlpha);

        NumOfBits = numOfBits;

        _ChanceToFade = ChanceToFade;
    }

    /// <summary>
    /// Picks one flow start Y and one end Y in [-200, 920) and builds every bit around them.
    /// </summary>
    public void Load(Texture2D tex)
    {
        _tex = tex;

        _drawRect = new Rectangle(0, 0, _tex.Width, _tex.Height);   

        // randomize the start and end position of the flow
        _startY = Game1.rand.Next(-200, 720 + 200);
        _endY = Game1.rand.Next(-200, 720 + 200);

        _bits = new List<FloatyBit>(NumOfBits);

        for(int i = 0; i < NumOfBits; i++)
        {
            FloatyBit f = new FloatyBit();
            f.Init();

            float src_var = Game1.rand.Next(0, _maxStartYVariance);
            if (Game1.rand.Next(0, 100) < 50)
            {
                src_var = -src_var;
            }

            float dest_var = Game1.rand.Next(0, _maxEndYVariance);
            if (Game1.rand.Next(0, 100) < 50)
            {
                dest_var = -dest_var;
            }

            float start_tangent_var = Game1.rand.Next(0, _maxStartTangentVariance);
            if (Game1.rand.Next(0, 100) < 50)
            {
                start_tangent_var = -start_tangent_var;
            }

            float end_tangent_var = Game1.rand.Next(0, _maxEndTangentVariance);
            if (Game1.rand.Next(0, 100) < 50)
            {
                end_tangent_var = -end_tangent_var;
            }

            int timerVar = Game1.rand.Next(0, _maxTimerVariance);
            if (Game1.rand.Next(0, 100) < 50)
            {
                timerVar = -timerVar;
            }

            float scaleVar = Game1.rand.Next(0, _maxScaleVar);
            if (Game1.rand.Next(0, 100) < 50)
            {
                scaleVar = -scaleVar;
            }

            bool isFading = false;
            if (Game1.rand.Next(0, 100) < _ChanceToFade)
            {
                isFading = true;
            }

            float rotVar = Game1.rand.Next(0, _maxRotVar);
            if (Game1.rand.Next(0, 100) < 50)
            {
                rotVar = -rotVar;
            }

            // For example, with Time 8000, Scale 1 and ScaleVar 20, a bit gets a duration of 8000
            // plus or minus up to 3999 and a scale of 1 plus or minus up to 0.19. Its fade time is
            // 4000 plus the same timer offset, and its rotation step is up to plus or minus 0.019
            // per update.
            f.Reset(_startY + src_var, _endY + dest_var, start_tangent_var, end_tangent_var, _timerDuration + timerVar, _scale + scaleVar / 100.0f, isFading, _startAlpha, (_timerDuration/2) + timerVar, rotVar / 1000.0f);

            _bits.Add(f);
        }
    }

    /// <summary>
    /// Only the first bit's timer decides when the flow is re-picked. The new flow is chosen before
    /// the loop, so that bit and any others finishing this frame use it, while bits finishing later
    /// use whatever flow is current when they finish.
    /// </summary>
    public void Update(GameTime gameTime)
    {
        // updates for all the floaties are standard accumulator stuff
        // until the last one is done, they tend to all look like they're doing the same thing
        // so let's not reset / randomize the general state until everyone's done for sure

        if (_bits[0]._respawn_timer.IsDone)
        {
            // randomize the start and end position of the flow
            _startY = Game1.rand.Next(-200, 720 + 200);
            _endY = Game1.rand.Next(-200, 720 + 200);
        }

        foreach(FloatyBit f in _bits)
        {
            if (f._respawn_timer.IsDone)
            {
                // Same randomization as in Load, applied to a bit whose respawn timer has
                // finished.
                float src_var = Game1.rand.Next(0, _maxStartYVariance);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    src_var = -src_var;
                }

                float dest_var = Game1.rand.Next(0, _maxEndYVariance);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    dest_var = -dest_var;
                }

                float start_tangent_var = Game1.rand.Next(0, _maxStartTangentVariance);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    start_tangent_var = -start_tangent_var;
                }

                float end_tangent_var = Game1.rand.Next(0, _maxEndTangentVariance);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    end_tangent_var = -end_tangent_var;
                }

                int timerVar = Game1.rand.Next(0, _maxTimerVariance);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    timerVar = -timerVar;
                }

                float scaleVar = Game1.rand.Next(0, _maxScaleVar);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    scaleVar = -scaleVar;
                }

                bool isFading = false;
                if (Game1.rand.Next(0, 100) < _ChanceToFade)
                {
                    isFading = true;
                }

                float rotVar = Game1.rand.Next(0, _maxRotVar);
                if (Game1.rand.Next(0, 100) < 50)
                {
                    rotVar = -rotVar;
                }

                f.Reset(_startY + src_var, _endY + dest_var, start_tangent_var, end_tangent_var, _timerDuration + timerVar, _scale + scaleVar / 100.0f, isFading, _startAlpha, (_timerDuration / 2) + timerVar, rotVar/1000.0f);
            }

            // Reset comes before Update, so a respawned bit already moves on the same frame.
            f.Update(gameTime);
        }
    }

    /// <summary>
    /// Must be called between the caller's batch.Begin and End. Sizes are truncated to whole
    /// pixels, and rotation turns around the sprite's top-left corner.
    /// </summary>
    public void Draw(SpriteBatch batch)
    {
        for (int i = 0; i < _bits.Count; i++)
        {
            _drawRect.X = (int)_bits[i]._currentPos.X;
            _drawRect.Y = (int)_bits[i]._currentPos.Y;
            _drawRect.Width = (int)(_tex.Width * _bits[i]._scale);
            _drawRect.Height = (int)(_tex.Height * _bits[i]._scale);

            batch.Draw(_tex, _drawRect, null, _bits[i]._color, _bits[i]._rotation, Vector2.Zero, SpriteEffects.None, 0.0f);
        }
    }
}

/// <summary>
/// One sprite moving along a Hermite curve from x -150 to x 1380, optionally fading out. Init must
/// run before Reset or Update because it creates both timers.
/// </summary>
public class FloatyBit
{
    Vector2 _source;
    Vector2 _destination;

    Vector2 _src_tangent;
    Vector2 _dst_tangent;

    bool _isFading;

    byte _alphaStart;

    public float _scale;
    public byte _alpha;

    public Vector2 _currentPos;
    public GameTimer _respawn_timer;
    public GameTimer _fadeout_timer;

    public float _rotation;
    public float _rotation_delta;

    public Color _color;

    public FloatyBit() { }

    public void Init()
    {
        _source = new Vector2(0 - 150, 0);
        _destination = new Vector2(1280 + 100, 0);
        _src_tangent = new Vector2();
        _dst_tangent = new Vector2();

        _currentPos = new Vector2(0 - 150, 0);
        _respawn_timer = new GameTimer();
        _fadeout_timer = new GameTimer();

		_color = new Color(255, 255, 255, 255);
    }

    public void Update(GameTime gameTime)
    {
        _respawn_timer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

        _fadeout_timer.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

        // Progress is the elapsed fraction of the respawn timer: 0 right after Reset and 1 when
        // the timer is done.
        float delta = 1.0f - (_respawn_timer.Remaining / _respawn_timer.Duration);
        _currentPos = Vector2.Hermite(_source, _src_tangent, _destination, _dst_tangent, delta);

        // Rotation advances by a fixed step per call, whatever the elapsed time.
        _rotation += _rotation_delta;

        if (_isFading)
        {
            // Fading bits scale the start alpha by the remaining fade fraction: with half the fade
            // left and a start alpha of 200, alpha is 100.
            _alpha = (byte)((_fadeout_timer.Remaining / _fadeout_timer.Duration) * _alphaStart);
        }
        else
            _alpha = _alphaStart;

		_color.A = _alpha;
    }

    /// <summary>
    /// Both tangent components get the same magnitude, so the curve bows along a diagonal.
    /// Restarting both timers starts the movement and the fade over from the beginning.
    /// </summary>
    public void Reset( float StartY, float EndY, float StartTanMag, float EndTanMag, int Time, float Scale, bool IsFading, byte AlphaStart, int FadeTime, float RotationDelta)
    {
        _source.X = 0 - 150;
        _source.Y = StartY;
        _currentPos = _source;
        _destination.X = 1280 + 100;
        _destination.Y = EndY;

        _src_tangent.X = StartTanMag;
        _src_tangent.Y = StartTanMag;
        _dst_tangent.X = EndTanMag;
        _dst_tangent.Y = EndTanMag;

        _respawn_timer.Duration = Time;
        _respawn_timer.Reset();

        _fadeout_timer.Duration = FadeTime;
        _fadeout_timer.Reset();

        _scale = Scale;
        _isFading = IsFading;

        _alphaStart = AlphaStart;
		_color.A = _alphaStart;

        _rotation_delta = RotationDelta;
    }
}

}
