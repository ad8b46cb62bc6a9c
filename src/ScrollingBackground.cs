using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    // The level's background: one texture stacked vertically, moving down the screen and wrapping.
    public class ScrollingBackground
    {
        Texture2D texBackground;

        float fScale;           // the texture is drawn as wide as the screen
        float fTileHeight;      // height of one copy on screen, in pixels
        float fScreenHeight;

        float fOffsetY;         // where the top of the first full copy is, 0..fTileHeight

        public ScrollingBackground()
        {

        }

        public void Load(GraphicsDevice device, Texture2D backgroundTexture)
        {
            texBackground = backgroundTexture;

            // Scale so the texture fills the viewport width. For example, an 800-wide viewport and
            // a 400-wide texture give 2, so a 300-high texture tiles every 600 pixels.
            fScale = (float)device.Viewport.Width / texBackground.Width;
            fTileHeight = texBackground.Height * fScale;
            fScreenHeight = device.Viewport.Height;

            fOffsetY = 0.0f;
        }

        public void Update(float pixels)
        {
            fOffsetY += pixels;
            // Wraps the offset into one tile height. Because C# % keeps the sign, negative pixels
            // give an offset in (-fTileHeight, 0], and the copies still cover the top.
            fOffsetY %= fTileHeight;
        }

        public void Draw(SpriteBatch batch)
        {
            // start with the copy coming in above the screen and stack copies down past the bottom
            for (float fY = fOffsetY - fTileHeight; fY < fScreenHeight; fY += fTileHeight)
            {
                // With a zero origin, fY is the top edge of the scaled copy.
                batch.Draw(texBackground, new Vector2(0.0f, fY), null, Color.White, 0.0f,
                            Vector2.Zero, fScale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
