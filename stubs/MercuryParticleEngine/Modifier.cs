// Stands in for the Mercury Particle Engine (outside code no registry serves): the modifier base.
#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace MercuryParticleEngine.Modifiers
{
    public abstract class Modifier
    {
        public abstract void UpdateParticle(GameTime time, Particle spawn);

        /// <summary>
        /// A curve sampled at a fixed number of points over 0..1 so that
        /// evaluating it is a table look-up.
        /// </summary>
        public sealed class PreCurve
        {
            Curve _curve = new Curve();
            float[] _values;

            public PreCurve(byte samples)
            {
                _values = new float[samples];
            }

            public CurveKeyCollection Keys
            {
                get { return _curve.Keys; }
            }

            public void PreCalculate()
            {
                for (int i = 0; i < _values.Length; i++)
                    _values[i] = _curve.Evaluate(i / (float)(_values.Length - 1));
            }

            public float Evaluate(float position)
            {
                return _values[(int)Math.Round(position * (_values.Length - 1))];
            }
        }
    }
}
