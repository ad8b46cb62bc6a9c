// Stands in for the Mercury Particle Engine (outside code no registry serves): one particle.
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace MercuryParticleEngine
{
    public sealed class Particle
    {
        public Color _color = Color.White;

        public Vector2 Position { get; set; }
        public float Orientation { get; set; }  // direction of travel, radians
        public float Speed { get; set; }        // pixels per second
        public float Scale { get; set; }
        public byte Opacity { get; set; }
        public float Age { get; set; }          // 0 at release, 1 at the end of its lifespan
        internal float Elapsed;                 // milliseconds lived
    }
}
