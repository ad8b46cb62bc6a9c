using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BumbleGame
{

// one puff of the cloud effect (pollinated flowers in a level, the rainbow puff in town)
public class PoofParticle
{
    //
    // Vars
    //
    public static Texture2D cloud_texture;

    public bool active;

    Vector2 _position;
    Vector2 _velocity;
    float _drag;            // velocity is multiplied by this every frame

    float _scale;
    float _growth;          // added to the scale every frame

    float _life;            // milliseconds
    float _age;

    Color _color;
    byte _alphaStart;

    float _rotation;
    float _spin;            // added to the rotation every frame

    //
    // Methods
    //

    public PoofParticle() { }

    public void initialize()
    {
        active = false;
        _position = Vector2.Zero;
        _velocity = Vector2.Zero;
        _color = Color.White;
    }

    public void load(Vector2 position, Vector2 velocity, float drag, float startScale, float growth, float lifeMS, Color color, float rotation, float spin)
    {
        _position = position;
        _velocity = velocity;
        _drag = drag;

        _scale = startScale;
        _growth = growth;

        _life = lifeMS;
        _age = 0.0f;

        _color = color;
        _alphaStart = color.A;

        _rotation = rotation;
        _spin = spin;

        active = true;
    }

    // in a level: the puff also moves down with the scrolling level, like the flower it came from
    public void update(GameTime gameTime)
    {
        _position.Y += (float)gameTime.ElapsedGameTime.TotalSeconds * 100 * Game1.scrollMultiplier;

        update_menu(gameTime);
    }

    // in town: nothing scrolls
    public void update_menu(GameTime gameTime)
    {
        _age += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        if (_age >= _life)
        {
            active = false;
            return;
        }

        _position += _velocity;
        _velocity *= _drag;

        _rotation += _spin;
        _scale += _growth;

        _color.A = (byte)((1.0f - _age / _life) * _alphaStart);
    }

    public void draw(SpriteBatch batch)
    {
        Vector2 origin = new Vector2(cloud_texture.Width / 2, cloud_texture.Height / 2);

        batch.Draw(cloud_texture, _position, null, _color, _rotation, origin, _scale, SpriteEffects.None, 0.0f);
    }
}

}
