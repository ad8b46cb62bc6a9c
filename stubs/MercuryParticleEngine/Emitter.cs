// Stands in for the Mercury Particle Engine (outside code no registry serves): an emitter.
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using MercuryParticleEngine.Modifiers;
#endregion

namespace MercuryParticleEngine.Emitters
{
    public class Emitter
    {
        static Random _random = new Random();

        int _budget;
        internal List<Particle> _particles = new List<Particle>();
        List<Modifier> _modifiers = new List<Modifier>();

        public float _scale = 1f;

        public Vector2 Position { get; set; }
        public int DischargeQuantity { get; set; }
        public float ParticleSpeed { get; set; }
        public float ParticleSpeedRange { get; set; }
        public int ParticleLifespan { get; set; }   // milliseconds
        public string ImageStrip { get; set; }
        public int Frame { get; set; }              // cell of the strip, counted from 0

        public Emitter(int budget)
        {
            _budget = budget;
        }

        public void ApplyModifier(Modifier modifier)
        {
            _modifiers.Add(modifier);
        }

        /// <summary>
        /// Releases DischargeQuantity particles at Position, flying in random
        /// directions, as far as the budget allows.
        /// </summary>
        public void Trigger()
        {
            for (int i = 0; i < DischargeQuantity && _particles.Count < _budget; i++)
            {
                Particle spawn = new Particle();
                spawn.Position = Position;
                spawn.Orientation = (float)(_random.NextDouble() * MathHelper.TwoPi);
                spawn.Speed = ParticleSpeed + ParticleSpeedRange * (float)(_random.NextDouble() * 2 - 1);
                spawn.Scale = 1f;
                spawn.Opacity = 255;
                _particles.Add(spawn);
            }
        }

        public List<Vector2> GetParticlePositions()
        {
            List<Vector2> positions = new List<Vector2>(_particles.Count);
            for (int i = 0; i < _particles.Count; i++)
                positions.Add(_particles[i].Position);
            return positions;
        }

        /// <summary>
        /// Ages, modifies and moves every particle; frees those at the end of their lifespan.
        /// </summary>
        internal void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                Particle spawn = _particles[i];
                spawn.Elapsed += elapsed;
                spawn.Age = spawn.Elapsed / ParticleLifespan;

                if (spawn.Age >= 1f)
                {
                    _particles[i] = _particles[_particles.Count - 1];
                    _particles.RemoveAt(_particles.Count - 1);
                    continue;
                }

                for (int m = 0; m < _modifiers.Count; m++)
                    _modifiers[m].UpdateParticle(gameTime, spawn);

                Vector2 velocity = new Vector2(
                    (float)Math.Cos(spawn.Orientation),
                    (float)Math.Sin(spawn.Orientation)) * spawn.Speed;
                spawn.Position += velocity * (elapsed / 1000f);
            }
        }
    }
}
