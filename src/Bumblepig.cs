/*
 * Holds the player pig: its position, rotation and scale, plus three animated sprites (body, wings
 * and shadow) that are copied from those fields on every update. UpdateBumblepig has to run before
 * the draw calls so that the sprites sit where the pig is. It also counts down the invulnerability
 * that HurtBumblepig starts and picks the side portrait's frame. Coins are kept in cents, and
 * SetCoins rebuilds the dollar string on every change. RotationCorrection places pollen emitters
 * at the body's rotated feet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MercuryParticleEngine.Emitters;

namespace BumbleGame
{
    public class Bumblepig
    {
        public Vector2 spritePosition; //Where the pig is; input moves this, the body follows it in UpdateBumblepig
        public float spriteRotation;
        public float spriteScale;

        public AnimatedTexture BumbleBody; //Bugs, coins and pollen read the body (hitbox, position)
        private AnimatedTexture BumbleWings;
        private AnimatedTexture PigShadow;

        public float diveShadow; //How far below the pig its shadow falls

        public bool onTopLayer;
        public bool invulnerable;
        public bool isHurt;
        private float fInvulnerableTime; //Seconds left of invulnerability after a hit

        public int score;
        public int coins; //In cents
        public float floatcoins;
        public string sCoinsString; //Coins as dollars, for the HUD
        public int life;

        public Bumblepig()
        {
            BumbleBody = new AnimatedTexture();
            BumbleWings = new AnimatedTexture();
            PigShadow = new AnimatedTexture();

            spriteRotation = 0f;
            spriteScale = 1f;
            diveShadow = 40f;
            onTopLayer = true;
            invulnerable = false;
            isHurt = false;
            // Builds sCoinsString as well as zeroing coins, so the HUD has a string before the
            // first coin is picked up ("$0.00" in a culture such as en-US).
            SetCoins(0);
        }

        public void LoadPig(Viewport viewport, ContentManager content, GraphicsDeviceManager graphics, Vector2 startPosition)
        {
            BumbleBody.Load(graphics.GraphicsDevice, content, "Images/bp_avatar_yellow_5of8", 8, 1, 8, 0, 4, true);
            BumbleWings.Load(graphics.GraphicsDevice, content, "Images/bp_avatar_wing_5of8", 8, 1, 60, 0, 4, true);
            // The shadow reuses the body's texture, so the body has to be loaded first; the black
            // tint turns it into a silhouette.
            PigShadow.Load(graphics.GraphicsDevice, content, BumbleBody.aTexture, 8, 1, 8, 0, 4, true);
            PigShadow.tint = Color.Black;

            spritePosition = startPosition;
            spriteRotation = 0f;
            spriteScale = 1f;
            BumbleBody.SpritePosition = startPosition;
            BumbleWings.SpritePosition = startPosition;

            onTopLayer = true;
            invulnerable = false;
            isHurt = false;
            fInvulnerableTime = 0f;
        }

        public void UpdateBumblepig(float elapsed, int confidenceMode, AnimatedTexture sidePig)
        {
            //Carry the pig onto its body first: UpdateFrame moves the hitbox to the body
            BumbleBody.SpritePosition = spritePosition;
            BumbleBody.SpriteRotation = spriteRotation;
            BumbleBody.SpriteScale = spriteScale;
            BumbleBody.UpdateFrame(elapsed);

            BumbleWings.SpritePosition = spritePosition;
            BumbleWings.SpriteRotation = spriteRotation;
            BumbleWings.UpdateFrame(elapsed);

            // The shadow is pushed diagonally down and right by diveShadow, so a pig at (300, 200)
            // with the default 40 casts its shadow at (340, 240).
            PigShadow.SpritePosition = new Vector2(spritePosition.X + diveShadow, spritePosition.Y + diveShadow);
            PigShadow.SpriteRotation = spriteRotation;
            PigShadow.SpriteScale = spriteScale;

            //Count down the safe time after a hit
            if (invulnerable)
            {
                // The setter of invulnerability (HurtBumblepig) puts 1.5 s here; at about 0.0167 s
                // per update that lasts roughly 90 updates before the flag clears, and the clamp
                // keeps the time from going negative.
                fInvulnerableTime -= elapsed;
                if (fInvulnerableTime <= 0f)
                {
                    fInvulnerableTime = 0f;
                    invulnerable = false;
                }
            }

            // True only when the body's layer is exactly 1; any other layer counts as not on top.
            onTopLayer = (BumbleBody.SpriteLayer == 1f);

            //Side portrait: frame 1 (the hurt face) while invulnerable, frame 0 otherwise
            if (sidePig != null)
            {
                if (invulnerable)
                {
                    sidePig.firstFrame = 1;
                    sidePig.lastFrame = 1;
                }
                else
                {
                    sidePig.firstFrame = 0;
                    sidePig.lastFrame = 0;
                }
            }
        }

        public void DrawPig(SpriteBatch batch, int confidenceMode)
        {
            BumbleBody.DrawFrame(batch);
            //Wings grow with confidence
            BumbleWings.SpriteScale = spriteScale * (1f + 0.1f * confidenceMode);
            // The wing scale is set at draw time, so it follows the confidenceMode passed to
            // DrawPig: mode 2 at spriteScale 1 gives wings at 1.2, and mode 0 leaves them at
            // spriteScale.
            BumbleWings.DrawFrame(batch);
        }

        public void DrawPigShadow(SpriteBatch batch)
        {
            // The alpha is two fifths of Game1.gSaturate, so 255 gives 102 and the shadow fades
            // along with the saturation.
            PigShadow.tint.A = (byte)(Game1.gSaturate * 2 / 5);
            // Drawn with the body's current frame cell so that the shadow's pose matches the
            // body's animation.
            PigShadow.DrawFrameIgnoreSaturationShader(batch, BumbleBody.FrameRight, BumbleBody.FrameDown);
        }

        public void HurtBumblepig(SoundBank sfxBank)
        {
            // Nothing here checks invulnerable, so callers decide whether a hit counts; a second
            // call sets the timer back to the full 1.5 s rather than adding to it.
            sfxBank.PlayCue("PigHurt");
            isHurt = true;
            invulnerable = true;
            fInvulnerableTime = 1.5f;
        }

        public void AddCoins(int nCoins)
        {
            // A negative nCoins takes coins away; no lower bound is applied.
            SetCoins(coins + nCoins);
        }

        public void SetCoins(int nCoins)
        {
            coins = nCoins;
            // Cents become dollars with two decimals and group separators: 1234 gives "$12.34" and
            // 123456 gives "$1,234.56" in en-US, while other cultures use their own separators.
            sCoinsString = string.Format("${0}", (coins / 100f).ToString("N"));
        }

        //Keeps the four pollen emitters at the pig's feet, turned with the pig
        public void RotationCorrection(Emitter left, Emitter right, Emitter leftConstant, Emitter rightConstant)
        {
            // The feet are fixed offsets (±40, 40) from the body, turned by spriteRotation; at π/2
            // the right foot (40, 40) becomes (-40, 40) and the left (-40, 40) becomes (-40, -40).
            Matrix rotation = Matrix.CreateRotationZ(spriteRotation);
            // Uses BumbleBody.SpritePosition, which only UpdateBumblepig syncs, so calling this
            // before that update places the emitters where the pig was on the previous frame.
            Vector2 leftFoot = BumbleBody.SpritePosition + Vector2.Transform(new Vector2(-40, 40), rotation);
            Vector2 rightFoot = BumbleBody.SpritePosition + Vector2.Transform(new Vector2(40, 40), rotation);

            left.Position = leftFoot;
            leftConstant.Position = leftFoot;
            right.Position = rightFoot;
            rightConstant.Position = rightFoot;
        }
    }
}
