/*
 * Reacts to a profile signing out: when it is the gamer this game tracks, the start screen is
 * reset and a fade-out towards the menu state begins.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace BumbleGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Sign-outs by any other profile are ignored, so play continues.
            if (gamer == e.Gamer)
            {
                MainMenu.ResetStartScreen();
                ScreenFade.Begin(GameState.Menu, FadeType.FadeOut, 1.0f, musicVolume);
            }
        }
    }
}
