// Stands in for the Mercury Particle Engine (outside code no registry serves): the game component
// that updates and draws every emitter's particles.
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MercuryParticleEngine.Emitters;
#endregion

namespace MercuryParticleEngine
{
    public class ParticleSystem : DrawableGameComponent
    {
        List<Emitter> _emitters = new List<Emitter>();
        SpriteBatch _batch;

        public BlendState BlendMode { get; set; }

        public ParticleSystem(Game game)
            : base(game)
        {
        }

        public void AddEmitter(Emitter emitter)
        {
            _emitters.Add(emitter);
        }

        protected override void LoadContent()
        {
            _batch = new SpriteBatch(GraphicsDevice);
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < _emitters.Count; i++)
                _emitters[i].Update(gameTime);
        }

        /// <summary>
        /// Draws each live particle from its emitter's image strip, a row of
        /// square cells as high as the strip, cutting the cell at Frame.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            _batch.Begin(SpriteSortMode.Deferred, BlendMode);

            for (int i = 0; i < _emitters.Count; i++)
            {
                Emitter emitter = _emitters[i];
                if (emitter._particles.Count == 0)
                    continue;

                Texture2D strip = Game.Content.Load<Texture2D>(emitter.ImageStrip);
                int size = strip.Height;
                Rectangle cell = new Rectangle(emitter.Frame * size, 0, size, size);
                Vector2 origin = new Vector2(size / 2f, size / 2f);

                foreach (Particle spawn in emitter._particles)
                {
                    Color tint = new Color(spawn._color.R, spawn._color.G, spawn._color.B) * (spawn.Opacity / 255f);
                    _batch.Draw(strip, spawn.Position, cell, tint, spawn.Orientation, origin,
                        spawn.Scale * emitter._scale, SpriteEffects.None, 0f);
                }
            }

            _batch.End();
        }
    }
}
