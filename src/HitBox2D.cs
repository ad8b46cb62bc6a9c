using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{
    /// <summary>
    /// Axis-aligned box in screen coordinates with Y growing downward, so Min is the top-left
    /// corner and Max the bottom-right. The tests below assume Min is at or below Max on both axes.
    /// </summary>
    public class HitBox2D
    {
        public Vector2 Min;
        public Vector2 Max;
        private Vector2 otherUpperRight;
        private Vector2 otherLowerLeft;
        private Vector2 thisUpperRight;
        private Vector2 thisLowerLeft;

        /// <summary>
        /// A hitbox is basically a rectangle around a surface that determines intersection if something is contained within it.
        /// </summary>
        /// <param name="min">The upper left corner of box</param>
        /// <param name="max">the lower right corner of box</param>
        public HitBox2D(Vector2 min, Vector2 max) //Use the values of Min & Max to deternime width, etc. using 2 2d vectors
        {
            Min = min;
            Max = max;
            otherUpperRight = new Vector2(0, 0);
            otherLowerLeft = new Vector2(0, 0);
            thisUpperRight = new Vector2(0, 0);
            thisLowerLeft = new Vector2(0, 0);
        }
        public bool Intersects(HitBox2D otherHitBox) //Take another hitbox and test it against this one. Returns true if the two boxes overlap.
        {
            otherUpperRight.X = otherHitBox.Max.X; //Get the other verts of the 2d box formed.
            otherUpperRight.Y = otherHitBox.Min.Y;
            otherLowerLeft.X = otherHitBox.Min.X;
            otherLowerLeft.Y = otherHitBox.Max.Y;

            thisUpperRight.X = Max.X; //Get the other verts
            thisUpperRight.Y = Min.Y;
            thisLowerLeft.X = Min.X;
            thisLowerLeft.Y = Max.Y;

            // Strict comparisons, so boxes that only share an edge or a corner do not count as
            // overlapping.
            if (this.Min.X < otherHitBox.Max.X && otherHitBox.Min.X < this.Max.X &&
                this.Min.Y < otherHitBox.Max.Y && otherHitBox.Min.Y < this.Max.Y)
                return true; //If each box starts before the other one ends, across and down
            else
                return false;
        }
        public bool Contains(Vector2 point) //Methods related to hit things. Return true if point is contained within boundaries of box
        {
            // Strict on every side, so a point lying exactly on the border counts as outside.
            if (point.X > Min.X && point.Y > Min.Y && point.X < Max.X && point.Y < Max.Y)
                return true;
            else
                return false;
        }
        public bool Contains(HitBox2D otherHitBox) //Return true if the other box lies entirely within this one
        {
            // The other box must sit strictly inside. Sharing any edge with this box returns
            // false.
            if (this.Min.X < otherHitBox.Min.X && this.Min.Y < otherHitBox.Min.Y && this.Max.X > otherHitBox.Max.X && this.Max.Y > otherHitBox.Max.Y)
                return true;
            else
                return false;
        }
    }
}
