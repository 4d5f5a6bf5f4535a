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
    /// <summary>
    /// BallSpin clas is made
    /// </summary>
    class BallSpin
    {
        //field
        Vector2 pos;
        Texture2D texture;
        Vector2 spinCenter;
        float spinRadius;
        float spinAngle;

        /// <summary>
        /// create circle
        /// </summary>
        public Circle CirBound
        {
            // The bounding circle is rebuilt from the current position on every read, so it always
            // follows the ball, and its radius is half the texture width.
            get { return new Circle(pos.X, pos.Y, texture.Width / 2); }
        }

        /// <summary>
        /// get max left pos
        /// </summary>
        public float MaxLeftPosX
        {
            // This is the leftmost x the ball can reach: the circle center minus the orbit radius
            // minus the ball radius. With center 116, orbit 60 and a 32 wide texture, it is 116 -
            // 60 - 16 = 40.
            get { return spinCenter.X - spinRadius - this.CirBound.Radius; }
        }

        /// <summary>
        /// get max right pos
        /// </summary>
        public float MaxRightPosX
        {
            get { return spinCenter.X + spinRadius + this.CirBound.Radius; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="newPos"></param>
        /// <param name="content"></param>
        public BallSpin(Vector2 newPos, ContentManager content)
        {
            texture = content.Load<Texture2D>("BallSpin/BallSpin");
            // This start position is replaced on the first Update, because Update sets the
            // position from the angle and ignores the current one.
            pos = new Vector2(newPos.X + 16.0f, newPos.Y - 48);
            spinCenter = new Vector2(newPos.X + 16, newPos.Y + 16);
            spinRadius = 60;
        }

        /// <summary>
        /// update method
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The angle is in radians and grows by elapsed milliseconds over 400, so one full turn
            // of 2π takes about 2513 ms whatever the frame rate.
            spinAngle += (float)gameTime.ElapsedGameTime.TotalMilliseconds / 400;//Adjust Spinning speed
            pos.X = spinCenter.X + spinRadius * (float)Math.Cos(spinAngle);
            pos.Y = spinCenter.Y + spinRadius * (float)Math.Sin(spinAngle);
        }

        /// <summary>
        /// draw method
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // The origin is set to the texture center, so pos is the ball's center, which matches
            // the center CirBound uses.
            spriteBatch.Draw(texture, pos, null, Color.White, 0.0f, new Vector2(texture.Width / 2, texture.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
