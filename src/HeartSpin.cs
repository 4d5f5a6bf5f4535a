/*
 * A pickup heart that animates by stepping through 13 frames of a horizontal strip. It moves to
 * the next frame each time more than 100 ms have built up since the last one, and Bound gives the
 * area it covers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game1020
{
    class HeartSpin
    {
        private Vector2 pos;
        Texture2D texture;
        /// <summary>
        /// The bound is one 24-pixel frame of the strip, where the heart is drawn.
        /// </summary>
        public Rectangle Bound { get { return new Rectangle((int)(this.pos.X), (int)(this.pos.Y), 24, this.texture.Height); } }


        private float drawTimeCount;
        private int drawFrame;

        public HeartSpin(Vector2 newPos, ContentManager content)
        {
            this.pos = newPos;
            this.texture = content.Load<Texture2D>("Object/HeartSpin");
            this.drawTimeCount = 0;
            this.drawFrame = 0;
        }

        public void Update(GameTime gameTime)
        {
            // Leftover time is dropped when the count resets, so each frame shows for at least 100
            // ms.
            this.drawTimeCount += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (this.drawTimeCount > 100f)
            {
                // Wraps from frame 12 back to 0, so the strip must hold 13 frames of 24 pixels,
                // 312 pixels in all.
                this.drawFrame = (this.drawFrame + 1) % 13;
                this.drawTimeCount = 0;
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 24 by 20 pixels; for example, frame 5 starts at x 120.
            Rectangle drawFromSize = new Rectangle(24 * this.drawFrame, 0, 24, 20);
            spriteBatch.Draw(this.texture, this.pos, drawFromSize, Color.White);
        }
    }
}
