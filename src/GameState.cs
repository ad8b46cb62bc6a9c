/*
 * Declares two enums: the four top-level screen states (menu, game, results, town) and the two
 * fade directions.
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
    public enum GameState
    {
        Menu,
        Game,
        Results,
        Town
    }

    public enum FadeType
    {
        FadeIn,
        FadeOut,
    }
}
