/*
 * A straight-moving bullet. The constructor turns a firing angle into a fixed velocity of 6 pixels
 * per Update and stores the top-left corner, which Bound, Center and Draw all use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Game1020
{
    class GunBullet
    {
        private Vector2 pos;
        private Texture2D texture;
        private Vector2 vel;
        private int bulletSpeed;
        public Rectangle Bound
        {
            get { return new Rectangle((int)pos.X, (int)pos.Y,texture.Width,texture.Height); }
        }
        public Point Center
        {
            get { return new Point((int)pos.X + texture.Width/2, (int)pos.Y + texture.Height / 2); }
        }
        public float X
        {
            get { return pos.X; }
        }
        public int Width
        {
            get { return texture.Width; }
        }

        public GunBullet(Vector2 newPos, float angleShot, Texture2D newTexture)
        {
            texture = newTexture;
            bulletSpeed = 6;
            // The given point becomes the sprite's centre: a 10-pixel texture fired from (100, 50)
            // starts at top-left (95, 45).
            pos = new Vector2(newPos.X - texture.Width / 2, newPos.Y - texture.Height / 2);
            // In screen coordinates, angle 0 moves right and π/2 moves down; π/4 gives a velocity
            // of about (4.24, 4.24).
            vel = new Vector2(bulletSpeed * (float)Math.Cos(angleShot)
                , bulletSpeed * (float)Math.Sin(angleShot));
        }

        public void Update()
        {
            pos += vel;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, pos, Color.White);
        }
    }
}
