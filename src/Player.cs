/*
 * The player's position, velocity, hit box and damage states. Normal draws a still sprite.
 * GetDamage loops a 10-frame flash for 3000 ms and then returns to Normal. Die plays a 9-frame
 * death strip once and holds its last frame. Update never moves the player; it only advances
 * timers and frames. Hearts start at 5, and HeartNumber and PlayerStates have public setters, so
 * damage and movement are driven from outside.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game1020
{
    class Player
    {
        private Vector2 pos;
        public Vector2 Pos { get { return this.pos; } set { this.pos = value; } }
        public float PosX { get { return this.pos.X; } set { this.pos.X = value; } }
        public float PosY { get { return this.pos.Y; } set { this.pos.Y = value; } }

        private Vector2 vel;
        public Vector2 Vel { get { return this.vel; } set { this.vel = value; } }
        public float VelX { get { return this.vel.X; } set { this.vel.X = value; } }
        public float VelY { get { return this.vel.Y; } set { this.vel.Y = value; } }
        /// <summary>
        /// A 31x31 box whose corner sits 16 pixels up and left of pos, so pos is about its center.
        /// For example, pos (100, 50) gives the box (84, 34, 31, 31).
        /// </summary>
        public Rectangle Bound { get { return new Rectangle((int)(this.pos.X) - 16, (int)(this.pos.Y) - 16, 31, 31); } }

        Texture2D texture;
        Texture2D getDamageTexture;
        Texture2D dieTexture;
        /// <summary>
        /// Set to the middle of the stand texture, so pos marks the sprite's center, matching
        /// Bound.
        /// </summary>
        Vector2 origin;

        private float drawTimeCount;
        private int drawFrame;
        /// <summary>
        /// Milliseconds spent in GetDamage; reset to 0 when the state returns to Normal.
        /// </summary>
        private float invulnerableTime;
        private int heartNumber;
        public int HeartNumber { get { return this.heartNumber; } set { heartNumber = value; } }
        private Texture2D heartTexture;

        public enum PlayerState
        {
            Normal, GetDamage, Die
        }

        private PlayerState playerStates;
        public PlayerState PlayerStates
        {
            get { return playerStates; }
            set { playerStates = value; }
        }

        public Player(Vector2 newPos, ContentManager content)
        {
            LoadContent(content);
            this.pos = newPos;
            // Computed after LoadContent because it needs the texture size. Integer division
            // applies, so a 33-pixel width gives 16.
            origin = new Vector2(this.texture.Width / 2, this.texture.Height / 2);
            this.heartNumber = 5;

            playerStates = PlayerState.Normal;
        }

        private void LoadContent(ContentManager content)
        {
            texture = content.Load<Texture2D>("Player/Stand");
            getDamageTexture = content.Load<Texture2D>("Player/GetDamage");
            dieTexture = content.Load<Texture2D>("Player/Die");
            heartTexture = content.Load<Texture2D>("Player/Heart");
        }

        public void Update(GameTime gameTime)
        {
            switch (playerStates)
            {
                case PlayerState.Normal:
                    break;
                case PlayerState.GetDamage:
                    // Hearts are checked only in GetDamage, so reaching zero leads to Die only
                    // once the damage state is set. The rest of this case still runs for the
                    // current frame.
                    if (heartNumber == 0)
                    {
                        playerStates = PlayerState.Die;
                    }
                    this.invulnerableTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    this.drawTimeCount += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                    // At 80 ms per frame, one 10-frame cycle takes just over 800 ms, so about 3.7
                    // cycles play during the 3000 ms window.
                    if (this.drawTimeCount > 80f)
                    {
                        this.drawFrame = (this.drawFrame + 1) % 10;
                        this.drawTimeCount = 0;
                    }
                    // Clearing both counters and the frame lets the next hit start its animation
                    // and timer from zero.
                    if (this.invulnerableTime > 3000f)
                    {
                        this.invulnerableTime = 0;
                        this.drawFrame = 0;
                        this.drawTimeCount = 0;
                        playerStates = PlayerState.Normal;
                    }
                    break;
                case PlayerState.Die:
                    this.drawTimeCount += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                    // The frame stops rising at 8, so frames up to 8 play at about 130 ms each and
                    // the last one stays on screen.
                    if (this.drawFrame < 8 && this.drawTimeCount > 130f)
                    {
                        this.drawFrame = this.drawFrame + 1;
                        this.drawTimeCount = 0;
                    }
                    break;
                default:
                    break;
            }

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            switch (playerStates)
            {
                case PlayerState.Normal:
                    spriteBatch.Draw(texture, pos, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
                    break;
                case PlayerState.GetDamage:
                    // Damage frames are 32x32, so frame 3 starts at x 96. They are drawn around
                    // the stand texture's origin.
                    Rectangle drawFromSizeGetDamage = new Rectangle(32 * this.drawFrame, 0, 32, 32);
                    spriteBatch.Draw(getDamageTexture, pos, drawFromSizeGetDamage, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
                    break;
                case PlayerState.Die:
                    Rectangle drawFromSizeDead = new Rectangle(64 * this.drawFrame, 0, 64, 37);
                    // Death frames are 64x37 and use their own origin (32, 19), drawn 2 pixels
                    // above pos.
                    spriteBatch.Draw(dieTexture, new Vector2(pos.X, pos.Y - 2), drawFromSizeDead, Color.White, 0.0f, new Vector2(32, 19), 1.0f, SpriteEffects.None, 0.0f);
                    break;
                default:
                    break;
            }
        }

        public void DrawHeart(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < this.heartNumber; i++)
            {
                // Hearts sit 38 pixels apart from (4, 4); for example, the third heart (i = 2) is
                // at x 80. A count of zero or less draws none.
                spriteBatch.Draw(this.heartTexture, new Vector2(4 + i * 38, 4), Color.White);
            }
        }
    }
}
