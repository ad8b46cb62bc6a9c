/*
 * Declares the plain data types for a level: map location keys, per-color flower counters, a large
 * bundle of level art and animation settings, flower colors and ribbon grades. These are only
 * enums and structs with public fields and no methods, so any loading, ordering or consistency
 * between fields is left to the code that fills them.
 */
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
    /// Members take the values 0 to 5 in declaration order, so eNumMapLocations equals 5, the
    /// number of real locations before it.
    /// </summary>
    public enum EMapLocations
    {
        eAmy,
        eGreg,
        eBrent,
        eBob,
        eAndrea,
        /// <summary>
        /// Any new location must go above this member, or it will no longer equal the count of real
        /// locations.
        /// </summary>
        eNumMapLocations,
    }

    /// <summary>
    /// As a struct, each copy holds its own six counters, and a default instance starts with all
    /// six at zero.
    /// </summary>
    public struct FlowerTotals
    {
        public int yellow, red, blue, orange, purple, green;
    }

    /// <summary>
    /// Struct with many fields, so every assignment or by-value pass copies all of them. The
    /// Texture2D fields are references, so copies share the same texture objects.
    /// </summary>
    public struct LevelTextures
    {
        /// <summary>
        /// Each base color (blue, red, yellow) gets five names: male, female and three pollinated
        /// variants. Each variant is named for a color in EFlowerColor.
        /// </summary>
        public string blueFlowerMale;
        public string blueFlowerFemale;
        public string blueFlowerPollenatedBlue;
        public string blueFlowerPollenatedPurple;
        public string blueFlowerPollenatedGreen;

        public string redFlowerMale;
        public string redFlowerFemale;
        public string redFlowerPollenatedRed;
        public string redFlowerPollenatedPurple;
        public string redFlowerPollenatedOrange;

        public string yellowFlowerMale;
        public string yellowFlowerFemale;
        public string yellowFlowerPollenatedYellow;
        public string yellowFlowerPollenatedOrange;
        public string yellowFlowerPollenatedGreen;

        /// <summary>
        /// Ten numbered background slots, each matched by suffix to the four ints and the bool
        /// below.
        /// </summary>
        public string BGElement0;
        public string BGElement1;
        public string BGElement2;
        public string BGElement3;
        public string BGElement4;
        public string BGElement5;
        public string BGElement6;
        public string BGElement7;
        public string BGElement8;
        public string BGElement9;
        /// <summary>
        /// Each slot has four ints: framesWide, framesTall, lastFrame and framesPerSec. A
        /// default-initialized struct leaves all of them at zero for any slot that is never set.
        /// </summary>
        public int BGElement0framesWide;
        public int BGElement0framesTall;
        public int BGElement0lastFrame;
        public int BGElement0framesPerSec;
        public int BGElement1framesWide;
        public int BGElement1framesTall;
        public int BGElement1lastFrame;
        public int BGElement1framesPerSec;
        public int BGElement2framesWide;
        public int BGElement2framesTall;
        public int BGElement2lastFrame;
        public int BGElement2framesPerSec;
        public int BGElement3framesWide;
        public int BGElement3framesTall;
        public int BGElement3lastFrame;
        public int BGElement3framesPerSec;
        public int BGElement4framesWide;
        public int BGElement4framesTall;
        public int BGElement4lastFrame;
        public int BGElement4framesPerSec;
        public int BGElement5framesWide;
        public int BGElement5framesTall;
        public int BGElement5lastFrame;
        public int BGElement5framesPerSec;
        public int BGElement6framesWide;
        public int BGElement6framesTall;
        public int BGElement6lastFrame;
        public int BGElement6framesPerSec;
        public int BGElement7framesWide;
        public int BGElement7framesTall;
        public int BGElement7lastFrame;
        public int BGElement7framesPerSec;
        public int BGElement8framesWide;
        public int BGElement8framesTall;
        public int BGElement8lastFrame;
        public int BGElement8framesPerSec;
        public int BGElement9framesWide;
        public int BGElement9framesTall;
        public int BGElement9lastFrame;
        public int BGElement9framesPerSec;
        /// <summary>
        /// These flags are false unless set explicitly.
        /// </summary>
        public bool BGElement0sym;
        public bool BGElement1sym;
        public bool BGElement2sym;
        public bool BGElement3sym;
        public bool BGElement4sym;
        public bool BGElement5sym;
        public bool BGElement6sym;
        public bool BGElement7sym;
        public bool BGElement8sym;
        public bool BGElement9sym;

        /// <summary>
        /// Texture2D is a reference type, so these fields stay null until assigned.
        /// </summary>
        public Texture2D texblueFlowerMale;
        public Texture2D texblueFlowerFemale;
        public Texture2D texblueFlowerPollenatedBlue;
        public Texture2D texblueFlowerPollenatedPurple;
        public Texture2D texblueFlowerPollenatedGreen;
        public Texture2D texredFlowerMale;
        public Texture2D texredFlowerFemale;
        public Texture2D texredFlowerPollenatedRed;
        public Texture2D texredFlowerPollenatedPurple;
        public Texture2D texredFlowerPollenatedOrange;
        public Texture2D texyellowFlowerMale;
        public Texture2D texyellowFlowerFemale;
        public Texture2D texyellowFlowerPollenatedYellow;
        public Texture2D texyellowFlowerPollenatedOrange;
        public Texture2D texyellowFlowerPollenatedGreen;

        public Texture2D texBGElement0;
        public Texture2D texBGElement1;
        public Texture2D texBGElement2;
        public Texture2D texBGElement3;
        public Texture2D texBGElement4;
        public Texture2D texBGElement5;
        public Texture2D texBGElement6;
        public Texture2D texBGElement7;
        public Texture2D texBGElement8;
        public Texture2D texBGElement9;
        public Texture2D texOneCent;
        public Texture2D texFiveCents;
        public Texture2D texTenCents;
        public Texture2D texTwentyfiveCents;
        public Texture2D texStem;
        /// <summary>
        /// A single danger glow texture, separate from the per-bug glow textures further down.
        /// </summary>
        public Texture2D texBugDangerGlow;

        public Texture2D texBugFly;
        public Texture2D texBugDragonfly;
        public Texture2D texBugGrasshopper;
        public Texture2D texBugLadybug;
        public Texture2D texBugFrog;
        public Texture2D texBugMoth;
        public Texture2D texBugFirefly;

        /// <summary>
        /// One glow texture for each of the seven bug textures above, in the same order.
        /// </summary>
        public Texture2D texBugFlyDangerGlow;
        public Texture2D texBugDragonflyDangerGlow;
        public Texture2D texBugGrasshopperDangerGlow;
        public Texture2D texBugLadybugDangerGlow;
        public Texture2D texBugFrogDangerGlow;
        public Texture2D texBugMothDangerGlow;
        public Texture2D texBugFireflyDangerGlow;
    }

    /// <summary>
    /// The three base colors come first (0 to 2) and the three mixed colors follow (3 to 5).
    /// Reordering the members changes the value of any color stored or cast as an int.
    /// </summary>
    public enum EFlowerColor
    {
        eYellow,
        eRed,
        eBlue,
        eOrange,
        ePurple,
        eGreen
    }

    /// <summary>
    /// eNone is 0, so default(ERibbonType) and an unset field of this type mean no ribbon.
    /// </summary>
    public enum ERibbonType
    {
        eNone,
        eWhite,
        eRed,
        eBlue
    }
}
