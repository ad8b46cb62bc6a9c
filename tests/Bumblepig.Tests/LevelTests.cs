using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MercuryParticleEngine;
using MercuryParticleEngine.Modifiers;
using Xunit;

namespace BumbleGame.Tests
{
    /// <summary>Moves in level 1-1, started as the game starts it.</summary>
    static class InLevel
    {
        static Level1 Level { get { return Game1.TestLevel; } }

        public static Bumblepig Start(GameDriver d)
        {
            // The fixture keeps one game for the class, so a later test goes on in the level an
            // earlier one left running.
            if (d.State != GameState.Game)
            {
                d.GoToTown();
                d.SkipTutorials();
                d.StartLevel(0, 0);
            }
            return d.Get<Bumblepig>("Bumblepig");
        }

        /// <summary>
        /// The ball on the pig's left foot; if none, the pig flies onto one sitting on a male flower (color -1: any).
        /// Then the pig waits at the top right, where the flies pass below it.
        /// </summary>
        public static PollenBall HoldPollen(GameDriver d, int color)
        {
            Bumblepig pig = d.Get<Bumblepig>("Bumblepig");
            // A ball already in state 1 is taken as the one on the foot, and no flying is needed.
            PollenBall ball = Level.PollenList.FirstOrDefault(b => b.isInPlay && b.pollenState == 1 && (color < 0 || b.color == color));
            if (ball == null)
            {
                d.Until(() => (ball = Level.PollenList.FirstOrDefault(b => b.isInPlay && b.pollenState == 0 && (color < 0 || b.color == color)
                    && b.SpritePosition.Y > 60)) != null, 12, "pollen on a male flower");
                // The pig is put back 30 px right of the ball on every check, since the ball moves
                // with its flower. This allows at most 60 frames.
                d.Until(() => { pig.spritePosition = ball.SpritePosition + new Vector2(30, 0); return ball.pollenState == 1; }, 1, "pollen on the left foot");
            }
            pig.spritePosition = new Vector2(1200, 70);
            d.Frames(2); // the feet and their emitters follow
            return ball;
        }

        public static List<Flower> Females
        {
            // A private field is read by reflection; if it is renamed, GetField gives null and
            // this throws.
            get { return (List<Flower>)typeof(Level1).GetField("FemaleFlowerList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level); }
        }

        public static Flower Female(GameDriver d, Func<Flower, bool> which)
        {
            Flower found = null;
            // Invisible and already pollinated flowers are passed over; this waits up to 14
            // seconds, i.e. 840 frames.
            d.Until(() => (found = Females.FirstOrDefault(f => f.isVisible && !f.pollenated && which(f))) != null, 14, "a female flower");
            return found;
        }

        /// <summary>Puts the flower's head at the point; it goes on scrolling down from there.</summary>
        public static void Place(Flower f, Vector2 at)
        {
            // Stem and head are moved together so they stay joined.
            f.stem.SpritePosition = at;
            f.flower.SpritePosition = at;
        }

        /// <summary>The flower comes down just right of the pig's left foot (-40, 40), never onto the foot itself, while the pad's left trigger (C) shakes the pollen.</summary>
        public static void ShakeOver(GameDriver d, Flower f)
        {
            // The head is 45 px right of and 60 px above the foot: (5, -20) against the foot's
            // (-40, 40) from the pig.
            Place(f, d.Get<Bumblepig>("Bumblepig").spritePosition + new Vector2(5, -20));
            d.Hold(Keys.C);
            // C stays held for up to 2 seconds and is released only after the flower is
            // pollinated.
            d.Until(() => f.pollenated, 2, "the flower pollinated");
            d.Release(Keys.C);
        }
    }

    public class PollenTests : IClassFixture<GameDriver>
    {
        readonly GameDriver d;
        public PollenTests(GameDriver driver) { d = driver; }

        [Fact]
        public void OnlyShakenPollenPollinates_BlueOnRedGivesPurple()
        {
            InLevel.Start(d);
            // Colour 0 is the blue of the test's name, and colour 1 is red.
            InLevel.HoldPollen(d, 0);
            Flower red = InLevel.Female(d, f => f.color == 1);

            // held but not shaken, the pollen leaves a flower right under the foot bare
            InLevel.Place(red, d.Get<Bumblepig>("Bumblepig").spritePosition + new Vector2(-40, 40));
            // Twenty frames with the flower under the foot and nothing shaken.
            d.Frames(20);
            Assert.False(red.pollenated);

            // The total is read just before shaking, so pollen from earlier tests does not count.
            int purple = Game1.flowerTotals.purple;
            InLevel.ShakeOver(d, red);
            Assert.Equal(purple + 1, Game1.flowerTotals.purple);
            Assert.Equal(3, Game1.TestLevel.nLastPollenCloudColor); // the purple cloud
        }

        [Fact]
        public void AnOpacityModifierFadesItsParticleFromOpaqueToClear()
        {
            Opacity3Modifier fade = new Opacity3Modifier(1f, 0.5f, 0.5f, 0f, 3);
            // A new particle's Age is 0, the start of the fade.
            Particle particle = new Particle();
            fade.UpdateParticle(new GameTime(), particle);
            Assert.Equal(255, particle.Opacity);
            particle.Age = 0.5f;
            fade.UpdateParticle(new GameTime(), particle);
            // 127 rather than 128: half of 255, rounded down.
            Assert.Equal(127, particle.Opacity);
        }

        [Fact]
        public void ThePollinatedFlowersCoinGoesIntoTheWalletAndTheHud()
        {
            Bumblepig pig = InLevel.Start(d);
            // the pig flies to a flower's penny until it is taken; first any pennies still about, then the new one
            Action<Flower> collect = f => d.Until(() => { pig.spritePosition = f.plusOne.SpritePosition; return f.isDepositFinished; }, 4, "the coin");
            // Coins left by earlier tests are taken first, so the count below moves only by the
            // new one. ToList takes the list before frames run.
            InLevel.Females.Where(f => f.pollenated && !f.isDepositFinished).ToList().ForEach(collect);
            InLevel.HoldPollen(d, -1);

            // Test order is not fixed, and the purple test needs a red flower still bare.
            Flower flower = InLevel.Female(d, x => x.color != 1); // the red ones are for the purple test
            Assert.Equal(0, Game1.TestLevel.nConfidenceMode); // a penny
            InLevel.ShakeOver(d, flower);
            int before = pig.coins;
            collect(flower);
            Assert.Equal(before + 1, pig.coins);
            // The amount is dollars with cents, e.g. 150 coins gives "$1.50", in the current
            // culture's number format.
            Assert.Equal(string.Format("${0:0.00}", pig.coins / 100m), pig.sCoinsString);
        }
    }

    public class BugTests : IClassFixture<GameDriver>
    {
        readonly GameDriver d;
        public BugTests(GameDriver driver) { d = driver; }

        [Fact]
        public void BoxesMeetWhenTheyOverlapThoughNoCornerOfOneIsInsideTheOther()
        {
            HitBox2D box = new HitBox2D(new Vector2(0, 0), new Vector2(10, 10));
            Assert.True(box.Intersects(new HitBox2D(new Vector2(0, 0), new Vector2(10, 10))));   // the same box
            Assert.True(box.Intersects(new HitBox2D(new Vector2(-5, 3), new Vector2(15, 7))));   // crossing it
            // A shared edge alone is not a meeting.
            Assert.False(box.Intersects(new HitBox2D(new Vector2(10, 0), new Vector2(20, 10)))); // only touching it
        }

        [Fact]
        public void ABugHurtsThePigOnceThenAgainWhenItsSafeTimeRunsOut()
        {
            Bumblepig pig = InLevel.Start(d);
            PollenBall ball = InLevel.HoldPollen(d, -1);

            // the layout's first flies, kept on screen away from the pig until there are two
            List<Bug> flies = null;
            d.Until(() =>
            {
                flies = Game1.TestLevel.BugList.Where(b => b.isFly && !b.dying).ToList();
                for (int i = 0; i < flies.Count; i++)
                    flies[i].SpritePosition = new Vector2(300 + 200 * i, 400);
                return flies.Count >= 2;
            }, 14, "two flies");

            // each frame the flies sit on the pig; a hit gives the game time before and after its frame
            int hits = TownBackground.nBugHits;
            // This returns the game time just before (X) and just after (Y) the frame in which hit
            // n landed. It tries at most 200 frames.
            Func<int, Vector2> hit = n =>
            {
                for (int i = 0; i < 200; i++)
                {
                    flies.ForEach(b => b.SpritePosition = pig.spritePosition);
                    float before = d.Game.fHiScoreTimer;
                    d.Frames(1);
                    // >= counts the case where several hits land in one frame.
                    if (TownBackground.nBugHits >= hits + n)
                        return new Vector2(before, d.Game.fHiScoreTimer);
                }
                throw new Exception("no hit " + n);
            };
            Vector2 first = hit(1);
            Assert.Equal(hits + 1, TownBackground.nBugHits);
            Assert.True(pig.invulnerable);
            Assert.False(ball.isOnFoot); // the hurt pig loses its pollen

            Vector2 second = hit(2);
            // 1.5 is the actual value here. The gap between the hits lies between the tightest
            // bracket (second.X - first.Y) and the widest one (second.Y - first.X), with 0.02
            // seconds of slack each side.
            Assert.InRange(1.5f, second.X - first.Y - 0.02f, second.Y - first.X + 0.02f);
        }
    }
}
