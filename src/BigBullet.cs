/*
 * Moves a cannonball in a straight line by a fixed per-frame velocity and draws it with its origin
 * at the texture centre, so the drawn sprite and the CirBound circle share one centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game1020
{
    class BigBullet
    {
        private Vector2 pos;
        private Vector2 vel;
        private Texture2D texture;

        public Vector2 Pos
        {
            get { return pos; }
        }
        public Circle CirBound
        {
            get
            {
                // The radius uses integer division, so a 64-pixel-wide texture gives 32 - 1 = 31.
                return new Circle(pos.X, pos.Y, texture.Width / 2 - 1);
            }
        }

        public BigBullet(Vector2 newPos, Vector2 newVel, Texture2D newTexture)
        {
            pos = newPos;
            vel = newVel;
            texture = newTexture;
        }

        public void Update()
        {
            pos += vel;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, pos, null, Color.White, 0f, 
                new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 0f);
        }
    }
}
