#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace MercuryParticleEngine.Modifiers
{
    #region Scale Modifier
    /// <summary>
    /// Scales a particle according to initial, sweep point, and final values
    /// over its lifetime. A measure of 0.25 would be quarter normal, 1.0 is
    /// normal and 8.0 is eight times bigger. This modifier does not perform
    /// any curve smoothing but allows for more resolution than a linear
    /// interpolator does to control scaling.
    /// </summary>
    public sealed class Scale3Modifier : Modifier
    {
        Modifier.PreCurve _curve;

        /// <summary>
        /// sweep is the point in the lifetime (between 0 and 1) where the middle key sits, and mid
        /// is the value there. So (1, 2, 0.25, 0, n) reaches 2 at a quarter of the life. samples is
        /// a byte, so at most 255.
        /// </summary>
        public Scale3Modifier(float initial, float mid, float sweep, 
            float ultimate, byte samples) 
        {
            _curve = new Modifier.PreCurve(samples);
            _curve.Keys.Add(new CurveKey(0, initial));
            _curve.Keys.Add(new CurveKey(sweep, mid));
            _curve.Keys.Add(new CurveKey(1, ultimate));
            // All three keys are added before PreCalculate is called.
            _curve.PreCalculate();
        }

        public override void UpdateParticle(
            GameTime time, Particle spawn)
        {
            // Age is read against keys at 0 and 1, so it is taken as a fraction of the lifetime.
            spawn.Scale = _curve.Evaluate(spawn.Age);
        }
    }
    #endregion

    #region Opacity Modifier
    /// <summary>
    /// Scales a particle's opacity according to initial, sweep point, and final
    /// values over its lifetime. A measure of 0.0 would be completely
    /// transparent and obscured, 0.5 would result in half transparency, and 1.0
    /// would make the particle completely opaque. This modifier does not
    /// perform any curve smoothing but allows for more resolution than a linear
    /// interpolator does to fade opacity.
    /// </summary>
    public sealed class Opacity3Modifier : Modifier
    {
        Modifier.PreCurve _curve;

        public Opacity3Modifier(float initial, float mid, float sweep, 
            float ultimate, byte samples) 
        {
            _curve = new Modifier.PreCurve(samples);
            _curve.Keys.Add(new CurveKey(0, initial));
            _curve.Keys.Add(new CurveKey(sweep, mid));
            _curve.Keys.Add(new CurveKey(1, ultimate));
            _curve.PreCalculate();
        }

        public override void UpdateParticle(
            GameTime time, Particle spawn)
        {
            // The curve should stay within 0..1 for the byte cast. A value of 0.5 gives 127,
            // because the cast truncates 127.5.
            spawn.Opacity = (byte)(_curve.Evaluate(spawn.Age) * 255);
        }
    }
    #endregion

    #region Tint Modifier
    /// <summary>
    /// Tints a particle by slowly transitioning from a starting color to a
    /// final color.
    /// </summary>
    public sealed class Color2Modifier : Modifier
    {
        Vector3 _initial;
        Vector3 _ultimate;

        /// <summary>
        /// Channels are in byte units, 0 to 255, not 0 to 1.
        /// </summary>
        public Color2Modifier(Vector3 initial, Vector3 ultimate) {
            _initial = initial;
            _ultimate = ultimate;
        }

        public override void UpdateParticle(GameTime time, Particle spawn)
        {
            // Alpha is left alone. Lerp from 0 to 255 at age 0.5 gives 127 after truncation.
            spawn._color.R = (byte)MathHelper.Lerp(
                _initial.X, _ultimate.X, spawn.Age);
            spawn._color.G = (byte)MathHelper.Lerp(
                _initial.Y, _ultimate.Y, spawn.Age);
            spawn._color.B = (byte)MathHelper.Lerp(
                _initial.Z, _ultimate.Z, spawn.Age);
        }
    }
    #endregion

    #region Gravity Modifier
    /// <summary>
    /// Applies a constant force on a particle like gravity, pulling it in the 
    /// same direction no matter what. This modifier differs from the pull in
    /// that it has a specified direction and a form of perpetual inertia.
    /// </summary>
    public sealed class GravityModifier : Modifier
    {
        Vector2 _grav;

        public GravityModifier(float direction, float strength) {
            // direction is in radians. Cos and sin already give a unit vector, so multiplying by
            // strength sets the pull per second.
            _grav = new Vector2((float)Math.Cos(direction), 
                (float)Math.Sin(direction));
            _grav.Normalize();
            _grav *= strength;
        }

        public override void UpdateParticle(
            GameTime time, Particle spawn) 
        {
            // Speed and orientation are turned into a velocity, this frame's pull is added, and
            // the result is split back into speed and orientation. Example: speed 3 at angle 0,
            // with a pull along +y (direction pi/2, strength 10) over a 0.1 s step. The velocity
            // becomes (3, 1), the new speed about 3.16 and the orientation about 0.32.
            Vector2 dir = new Vector2(
                    (float)Math.Cos(spawn.Orientation),
                    (float)Math.Sin(spawn.Orientation));
            Vector2.Multiply(ref dir, spawn.Speed, out dir);

            // apply gravity
            Vector2 pull;
            Vector2.Multiply(ref _grav, (float)time.ElapsedGameTime.TotalSeconds, 
                out pull);
            Vector2.Add(ref dir, ref pull, out dir);
            
            // update particle properties
            spawn.Orientation = (float)Math.Atan2(dir.Y, dir.X);
            spawn.Speed = dir.Length();
        }
    }
    #endregion
}
