using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using MercuryParticleEngine;
using MercuryParticleEngine.Emitters;

using Microsoft.Xna.Framework.Storage;


// I use size values and scale values in a lot of places
// Both are important
// The short version:
// Size    - Actual pixel dimensions of the image
// Scale   - Similar to Size, except it scales the image drawn on the screen
// Offset  - The point at which the picture is drawn from
// ForLoop - y coordinate inside for loop (So for the keyboard I wrote the drawing for all keys in the
//					same location, and move each down using their _y * ForLoop so that they don't draw all
//					in the same place)
// Origin  - The Point (x, y) that the texture is drawn from

namespace BumbleGame
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		Texture2D titleSafeTex;

		Texture2D TutorialPostHelpTex;

		//Creat the graphics manager.
		GraphicsDeviceManager graphics;
		private ContentManager menuContent;		// For title screen module
		private ContentManager level1Content;	// For first level module
		private ContentManager globalContent;   // For central module to load all the textures

		/// <summary>
		/// Replaced by whichever of the four pads first presses Start or A on the main menu.
		/// </summary>
		public static PlayerIndex controllingPlayerIndex;
		SignedInGamer gamer;

		/// <summary>
		/// Set once the storage selector has been opened so that later Start presses don't open it
		/// again.
		/// </summary>
		private bool bAcquireDevice = false;
		
		#region cloud_particle_settings_vars
		/// <summary>
		/// This is the cloud particle system.
		/// </summary>
		private int CLOUD_PARTICLE_COUNT = 256;
		static PoofParticle[] _cloud_list;
		#region scroll graphics
		public static float scrollMultiplier = 0;
		
		#endregion

		#endregion

		public MenuFloatyBitManager FloatingMenuBits;
		public MenuFloatyBitManager FloatingMenuBits2;

		/// <summary>
		/// Holds the pending result of StorageDevice.BeginShowSelector.
		/// </summary>
		IAsyncResult result;
		/// <summary>
		/// Stays null until a device is chosen; saving is skipped while it is null or disconnected.
		/// </summary>
		StorageDevice device = null;

		/// <summary>
		/// Also forced on when the controlling pad disconnects.
		/// </summary>
		bool paused = false;
		/// <summary>
		/// Becomes true when any pad presses Start or A on the main menu.
		/// </summary>
		bool playerStartAttempted;

		bool justPurchased = true;

		/// <summary>
		/// Set from the town selection; the town select handler uses 100 to mean no level was
		/// chosen.
		/// </summary>
		int gameLevel = 0;
		
		#region Save Data
		//hold the save data
		private SaveGameData saveData = new SaveGameData();

		#region Screen Fades
		tagScreenFade ScreenFade;
		#endregion
		#endregion

		#region ResultScreen
		//hold results screen
		private Results resultsScreen = new Results();
		#endregion

		private TownBackground TownMapScreen = new TownBackground();

		/// <summary>
		/// While paused, Start or P resumes and resets the pause menu to its base page with the
		/// first entry selected.
		/// </summary>
		private PauseMenu PauseMenu;

		//hold flower totals
		public static FlowerTotals flowerTotals;
		
		#region Color vars
		// holds textures used to change the mood of a given level
		LevelTextures levelTextures = new LevelTextures();

		//start the game in the menu screen
		GameState gameState = GameState.Menu;

		//used to determine if texture are loading or coloring
		bool stateTransition = false;

		//holds the time of day
		public bool isNightTime = false;
		#endregion

		public float fHiScoreTimer;

		public GameTimer MenuTickTimerRight;
		public GameTimer MenuTickWaitTimerRight;
		public GameTimer MenuTickTimerLeft;
		public GameTimer MenuTickWaitTimerLeft;

		float tempBuzzVolume = 0;

		#region Display Save Data
		Rectangle preBugRec = new Rectangle(0, 0, 200, 200);
		Vector2 preBugVec = Vector2.Zero;

		Rectangle postBugRec = new Rectangle(0, 0, 200, 200);
		Vector2 postBugVec = Vector2.Zero;
		#endregion

		#region Filter Colors
		Color ColorFinalPassOne = new Color(0, 0, 0, 0);
		Color ColorFinalPassTwo = new Color(105, 105, 255, 110);
		#endregion
		
		#region Game Screnn Vecs
		Rectangle ScreenSizeRec = new Rectangle(0, 0, 1280, 720);

		Vector2 CoinsVec = new Vector2(175, 583);
		Vector2 CoinsVec2 = new Vector2(300, 140);
		Vector2 TimeVec = new Vector2(1040, 553);
		#endregion

		#region pig animation stuff
		//used in drawing the bumble nest
		Vector2 PigVecOne = Vector2.Zero;
		Rectangle PigRecTwo = new Rectangle(0, 0, 200, 200);
		#endregion
      
		#region Town map stuff that should be init all now
		Vector2 TownVecOne = new Vector2(200, 0);
		Vector2 TownVecOneB = new Vector2(40, 269);

		Vector2 TownVecTwo = new Vector2(400, 0);
		Vector2 TownVecTwoB = new Vector2(591, 29);

		Vector2 TownVecThree = new Vector2(600, 0);
		Vector2 TownVecThreeB = new Vector2(748, 189);

		Vector2 TownVecFour = new Vector2(800, 0);
		Vector2 TownVecFourB = new Vector2(908, 379);

		Vector2 TownVecFive = new Vector2(1000, 0);
		Vector2 TownVecFiveB = new Vector2(486, 418);

		Rectangle TownRecPig = new Rectangle(0, 0, 200, 200);
		Rectangle TownRecPigTwo = new Rectangle(0, 0, 200, 200);

		/// <summary>
		/// Each Rec repeats a Vec with the B suffix swapped, e.g. TownRecOne at (40, 269) equals
		/// TownVecOneB and TownRecOneB at (200, 0) equals TownVecOne; change both together.
		/// </summary>
		Rectangle TownRecOne = new Rectangle(40, 269, 200, 200);
		Rectangle TownRecOneB = new Rectangle(200, 0, 200, 200);
					  
		Rectangle TownRecTwo = new Rectangle(591, 29, 200, 200);
		Rectangle TownRecTwoB = new Rectangle(400, 0, 200, 200);
					   
		Rectangle TownRecThree = new Rectangle(748, 189, 200, 200);
		Rectangle TownRecThreeB = new Rectangle(600, 0, 200, 200);
					  
		Rectangle TownRecFour = new Rectangle(908, 379, 200, 200);
		Rectangle TownRecFourB = new Rectangle(800, 0, 200, 200);
					  
		Rectangle TownRecFive = new Rectangle(486, 418, 200, 200);
		Rectangle TownRecFiveB = new Rectangle(1000, 0, 200, 200);

		/// <summary>
		/// Same position as TownVecHive below.
		/// </summary>
		Rectangle TownRecHive = new Rectangle(493, 251, 200, 200);
		Vector2 TownVecHive = new Vector2(493, 251);
		#endregion

		public SpriteFont font;
		public SpriteFont fontLarge;

		#region particle stuff
		private ParticleSystem system;

		#region The pollen ball emmiter
		// The pollen ball emitter
		Emitter emitterLeft;
		#endregion

		#region The Right Side Emmitter
		//The pollen ball trail emitter
		Emitter emitterRight;
		#endregion

		#region The Left Side Emmitter
		// The pollen ball emitter
		Emitter emitterLeftConstant;
		#endregion

		#region Theright side emitter
		//The pollen ball trail emitter
		Emitter emitterRightConstant;
		#endregion

		// used to scale up the current pollen ball
		float fPollenBallScaleFactorPersistent;
		/// <summary>
		/// A held trigger shrinks the caught ball by this much each frame.
		/// </summary>
		float fPollenBallScaleFactorTriggered;
		/// <summary>
		/// Extra shrink applied only on the frame the trigger first passes 0.1. Sparkle pitch is (1
		/// - scale) * 100 clamped to 0..100, so a scale of 0.75 gives 25.
		/// </summary>
		float fPollenBallScaleTriggeredPulse;

		List<List<char>> levelMap;
		List<List<char>> bossfliesMap;

		string BGTexture;
		#endregion

		#region XNA

		//Input data
		KeyboardState oldState, newState;
		GamePadState currentGamePadState, previousGamePadState;
		GamePadState[] previousGPStates;
		GamePadState[] gpStates = new GamePadState[4];
		
		#region Sound Engine
		public static AudioEngine audioEngine;
		WaveBank waveBank;
		public static SoundBank sfxBank;
		public static SoundBank musicBank;
		AudioCategory musicCategory;
		AudioCategory sfxCategory;

		//used to change the pitch of background music
		int nPlaybackRate = 0;

		public static Cue sfxCueWingBuzz;							// buzz players wings are using
		public static List<Cue> sfxFlyWingBuzz;						// fly wings play when fly spotted
		public static List<Cue> sfxDragonflyWingBuzz;				// dragonfly wings play when dragonfly spotted
		public static List<Cue> sfxMothFlap;						// moth flap plays when moth spotted

		public static List<bool> bFlyWingBuzzTaken;					// if false, play the wings buzz
		public static List<bool> bDragonflyWingBuzzTaken;			// if false, play the wings buzz
		public static List<bool> bMothFlapTaken;

		public static List<float> fLowestFlyPos;
		public static List<float> fLowestDragonflyPos;
		public static List<float> fLowestMothPos;

		public static List<string> sFlyBuzzVars;
		public static List<string> sDragonflyBuzzVars;
		public static List<string> sMothFlapVars;

		public static GameTimer pollenRumbleTimer;
		public static GameTimer RumbleTimer;

		public static float currentRumbleLeftMotor = 0;
		public static float currentRumbleRightMotor = 0;

		public static bool bPollenRumbleInUse = false;
		public static bool bPollenatedRumbleActive = false;

		bool bLastEndSequenceState = false;

		GameTimer buzzTimerBumble, buzzTimerBumbleFadeIn;
		#endregion

		//This is the main menu options, as opposed to the next three listed below
		private Menu MainMenu = new Menu();				//Main menu container
		int menuSelection;
		int maxMenuSelection;
		#region These few are all same-type extra menus

		bool buttonSelected;
		bool menuBack;

		#endregion
		
		#region These two are for the levels, and the graphics manager
		public	static Level1	TestLevel;		//Test level, 1st level

		public Viewport viewport;
		
		#region the TWO SpriteBatchers
		SpriteBatch globalBatch;
		SpriteBatch sprite;
		SpriteBatch sprite2;
		SpriteBatch sprite3;
		SpriteBatch sprite4;
		#endregion
		#region Constructed stuff

		private Bumblepig Bumblepig = new Bumblepig();
		private Bumblepig menuPig = new Bumblepig();
		#endregion

		Cue musicCue;
		Cue sfxCue;
		#region Let me explain the other sfxCue -- haha j/k

		/// <summary>
		/// A second cue lets the left and right trigger sparkles play and stop independently.
		/// </summary>
		Cue sfxCue2;
		#endregion

		#region A few constructed things
		/// <summary>
		/// Both stay in 0..1, moved in 0.1 steps and clamped at the ends; sliders show
		/// Math.Round(volume * 10), so 0.7 shows as 7.
		/// </summary>
		float musicVolume = 0.7f, sfxVolume = 1.0f;
		#endregion
		
		#region Graphical Effect shit
		//Implement renderTarget
		//Effect Stuff
		public static Effect lightEffect;
		public static Effect mask;
		public static Effect pigOffset;
		public static RenderTarget2D renderTarget;
		
		RenderTarget2D renderTarget2;
		RenderTarget2D renderTarget3;
		RenderTarget2D renderTarget4;
		RenderTarget2D voidTarget;


		public static Texture2D texturedRenderedTo;
		public static Texture2D texturedRenderedToKidHand;
		public static Texture2D texturedRenderedToFirespray;
		public static Texture2D textureRenderedToFullScreen;
		public static Texture2D darkFilter;
		public static Texture2D orangeFilter;
		public static int gSaturate = 0;
		#endregion

		#region Menu Visual Effects Textures

		public Texture2D MenuFloatyBit1;
		public Texture2D MenuFloatyBit2;
		
		// For the polygon light
		Texture2D lightorb;
		Texture2D bossLighterLightorb;
		Texture2D bossFiresprayLightorb;
		#region 
		public static Random rand;
		public static int gametimeMS;
		#endregion
		#region Boolean things
		public bool TutorialShowingPage = false;
		public bool TutorialShowingPostHelpPage = false;

		/// <summary>
		/// Recomputed every input frame; if several items are equipped the highest index wins, and
		/// the index stays 0 when none is.
		/// </summary>
		bool bIsDressUpItemEquipped = false;
		int nIndexOfEquippedDressUpItem = 0;
		#endregion
		#endregion

		#region MAIN MENU - Helper Page Stuff
		public Rectangle TutorialPostHelpRec;
		#endregion
		
		#region Variables for textures
		public static Texture2D flyWings;

		public static Texture2D DangerGlowCircle;
		public static Texture2D DangerGlowOval;
		#region Variables for filter and tongue textures
		public static Texture2D FrogTongue;
		public static Texture2D FFButtstrip;
		public static Texture2D FFTwinkleStrip;
		public static Texture2D FFWings;
		#endregion
		#region Collision Tex2DS
		public static Texture2D PollenBallTex;
		public static Texture2D PollenGlowTex;
		#endregion
		#region textures for the splash screen

		Texture2D KindlingSplashScreenTex;

		/// <summary>
		/// Counts elapsed milliseconds; past KindlingSplashTimeToAllowStart, Start or A on any pad
		/// skips the splash, and past KindlingSplashTimeToStart it ends by itself.
		/// </summary>
		float KindlingSplashTimer;
		float KindlingSplashTimeToStart;
		float KindlingSplashTimeToAllowStart;

		bool KindlingSplashActive;

		Rectangle KindlingSplashRec;		

		#endregion

		#region Variables for poof bomb
		/// <summary>
		//To store the player kabloom texture.
		/// </summary>
		public static Texture2D PoofCloudTex;
		public static Texture2D FlowerCloudTex;
		#endregion

		#region this is a test of level time
		float fOldLevelTime = 0f;
		string sLevelTime = "0:00";
		#endregion
		#endregion
		#endregion
		#endregion

		public Game1()
		{
			gametimeMS = 66;
			graphics = new GraphicsDeviceManager(this);
			// Separate content managers let one module be unloaded on its own; the F1 path calls
			// level1Content.Unload() without touching menu or global content.
			menuContent = new ContentManager(Services);
			level1Content = new ContentManager(Services);
			globalContent = new ContentManager(Services);
			controllingPlayerIndex = PlayerIndex.One;
			playerStartAttempted = false;
			rand = new Random();
			// Gamer.SignedInGamers and Guide, used when Start is pressed on the main menu, need
			// this component registered.
			Components.Add(new GamerServicesComponent(this));

			flowerTotals = new FlowerTotals();
			// Seeds the previous keyboard state so the first frame's key-edge checks have a
			// baseline.
			oldState = Keyboard.GetState();

			menuSelection = 1;
			maxMenuSelection = 2;
			menuBack = false;
			// UpdateInput reads TestLevel fields in the town as well as in play, so it has to
			// exist before the first update.
			TestLevel = new Level1();
			this.PauseMenu = new PauseMenu();

			emitterLeft = new Emitter(1000);
			emitterRight = new Emitter(1000);
			emitterLeftConstant = new Emitter(500);
			emitterRightConstant = new Emitter(500);
			system = new ParticleSystem(this);
			Components.Add(system);

			fPollenBallScaleFactorPersistent = 0.0005f;
			fPollenBallScaleFactorTriggered = 0.003f;
			fPollenBallScaleTriggeredPulse = 0.02f;

			audioEngine = new AudioEngine("Sound/Bumble XACT project.xgs");
			waveBank = new WaveBank(audioEngine, "Sound/Wave Bank.xwb");
			musicBank = new SoundBank(audioEngine, "Sound/Music Bank.xsb");
			sfxBank = new SoundBank(audioEngine, "Sound/SFX Bank.xsb");
			musicCategory = audioEngine.GetCategory("Music");
			sfxCategory = audioEngine.GetCategory("SFX");
		}

		/// <summary>
		/// base.Initialize runs first so the graphics device exists before ScreenFade and the
		/// render targets below use it.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			graphics.PreferredBackBufferHeight = 720;
			graphics.PreferredBackBufferWidth = 1280;
			ScreenFade.Initialize(globalContent, graphics.GraphicsDevice);

			// The pool is allocated and initialized once here.
			_cloud_list = new PoofParticle[CLOUD_PARTICLE_COUNT];
			for (int i = 0; i < _cloud_list.Length; i++)
			{
				_cloud_list[i] = new PoofParticle();
				_cloud_list[i].initialize();
			}

			// Holding the stick past 0.4 in the dress-up menu must finish the wait timer before
			// the repeat timer starts stepping; releasing the stick resets both.
			MenuTickTimerRight = new GameTimer();
			MenuTickTimerRight.Duration = 150;
			MenuTickWaitTimerRight = new GameTimer();
			MenuTickWaitTimerRight.Duration = 700;
			MenuTickTimerLeft = new GameTimer();
			MenuTickTimerLeft.Duration = 150;
			MenuTickWaitTimerLeft = new GameTimer();
			MenuTickWaitTimerLeft.Duration = 700;

			// The 1280x720 back buffer set above takes effect only here; renderTarget and
			// ScreenSizeRec assume the same size.
			graphics.ApplyChanges();
			system.BlendMode = BlendState.AlphaBlend;
			gSaturate = 0;

			renderTarget = new RenderTarget2D(graphics.GraphicsDevice, 1280, 720);
			renderTarget2 = new RenderTarget2D(graphics.GraphicsDevice, 1024, 256);
			renderTarget3 = new RenderTarget2D(graphics.GraphicsDevice, 256, 256);
			renderTarget4 = new RenderTarget2D(graphics.GraphicsDevice, 256, 256);
			voidTarget = new RenderTarget2D(graphics.GraphicsDevice, 200, 200);

			fHiScoreTimer = 0f;
			// UpdateInput indexes this and gpStates from 0 to 3 and copies gpStates into it every
			// frame, so both must hold exactly four entries.
			previousGPStates = new GamePadState[4];

			buzzTimerBumble = new GameTimer();
			buzzTimerBumble.Duration = 3000;
			buzzTimerBumble.Remaining = 0;
			buzzTimerBumbleFadeIn = new GameTimer();
			buzzTimerBumbleFadeIn.Duration = 100;
			buzzTimerBumbleFadeIn.Remaining = 0;

			pollenRumbleTimer = new GameTimer();
			pollenRumbleTimer.Duration = 1000;
			RumbleTimer = new GameTimer();
			RumbleTimer.Duration = 1000;
		}
	}
}
