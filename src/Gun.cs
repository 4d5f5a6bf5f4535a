/*
 * A turret that fires every two seconds while it is not Inactive. Each shot aims at the player by
 * picking one of seven fixed directions from the angle to the player, fires a bullet that way from
 * the turret's centre, and shows the matching frame from a 34 by 36 sprite strip. Its bullets keep
 * moving on every Update, even while the gun is Inactive. They are drawn before the turret, so the
 * turret covers them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Game1020
{
    class Gun
    {
        private Vector2 pos;
        private Texture2D texture;
        private Texture2D bulletTexture;
        /// <summary>
        /// Starts at the two-second threshold, so the first frame with any elapsed time fires at
        /// once.
        /// </summary>
        private float shotTimeCount = 2;
        public Vector2 Pos
        {
            get { return pos; }
        }
        public int Width
        {
            // Matches the width of one 34-pixel frame of the sprite strip.
            get { return 34; }
        }
        private Vector2 center
        {
            get { return new Vector2(pos.X + 17, pos.Y + 17); }
        }
        public enum GunState
        {
            One,
            Two,
            Three,
            Four,
            Five,
            Six,
            Seven,
            Inactive
        }
        private GunState gunStates;
        public GunState GunStates
        {
            get { return gunStates; }
            set { gunStates = value; }
        }
        private int drawFrame;   //圖片迭代
        private List<GunBullet> listBullet;
        public List<GunBullet> ListBullet
        {
            get { return listBullet; }
        }

        public Gun(Vector2 newPos, ContentManager content)
        {
            pos = new Vector2(newPos.X - 1, newPos.Y - 4);
            texture = content.Load<Texture2D>("Gun/Gun34x36");
            bulletTexture = content.Load<Texture2D>("Gun/Bullet");
            listBullet = new List<GunBullet>();
            // Starts as Two, but frame 0 is shown until the first shot, because drawFrame only
            // changes when firing.
            gunStates = GunState.Two;
        }

        public void Update(GameTime gameTime, Vector2 playerPos)
        {
            if (gunStates != GunState.Inactive)
            {
                shotTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (shotTimeCount > 2)
                {
                    // Screen y grows downward, so positive angles point below the gun. A player
                    // straight left gives π, straight above gives -π/2, and straight below gives
                    // π/2.
                    float shotAngle = (float)Math.Atan2(playerPos.Y - center.Y, playerPos.X - center.X);

                    // Three and Five span 30 degrees and the other sectors span 60; One takes what
                    // is left, (π/2, 5π/6]. The sectors map to Two left, Three up-left, Four up,
                    // Five up-right, Six right, Seven down-right and One down-left.
                    if ((shotAngle >= -6 * Math.PI / 6 && shotAngle < -5 * Math.PI / 6) ||
                        (shotAngle > 5 * Math.PI / 6 && shotAngle <= 6 * Math.PI / 6))
                    {
                        gunStates =GunState.Two;
                    }
                    else if (shotAngle >= -5 * Math.PI / 6 && shotAngle < -4 * Math.PI / 6)
                    {
                        gunStates = GunState.Three;
                    }
                    else if (shotAngle >= -4 * Math.PI / 6 && shotAngle <= -2 * Math.PI / 6)
                    {
                        gunStates = GunState.Four;
                    }
                    else if (shotAngle > -2 * Math.PI / 6 && shotAngle <= -1 * Math.PI / 6)
                    {
                        gunStates = GunState.Five;
                    }
                    else if (shotAngle > -1 * Math.PI / 6 && shotAngle < 1 * Math.PI / 6)
                    {
                        gunStates = GunState.Six;
                    }
                    else if (shotAngle >= 1 * Math.PI / 6 && shotAngle <= Math.PI / 2)
                    {
                        gunStates = GunState.Seven;
                    }
                    else
                    {
                        gunStates = GunState.One;
                    }

                    // Each case pairs a sprite frame with a fixed bullet direction in 45-degree
                    // steps: One 3π/4, Two π, Three -3π/4, Four -π/2, Five -π/4, Six 0, Seven π/4.
                    // The bullet follows the sector's direction, not the exact angle to the
                    // player.
                    switch (gunStates)
                    {
                        case GunState.One:
                            drawFrame = 0;
                            listBullet.Add(new GunBullet(center, 3f * (float)Math.PI / 4, bulletTexture));
                            break;

                        case GunState.Two:
                            drawFrame = 1;
                            listBullet.Add(new GunBullet(center, 4f * (float)Math.PI / 4, bulletTexture));
                            break;

                        case GunState.Three:
                            drawFrame = 2;
                            listBullet.Add(new GunBullet(center, -(float)Math.PI * 3 / 4, bulletTexture));
                            break;

                        case GunState.Four:
                            drawFrame = 3;
                            listBullet.Add(new GunBullet(center, -2.0f * (float)Math.PI / 4, bulletTexture));
                            break;

                        case GunState.Five:
                            drawFrame = 4;
                            listBullet.Add(new GunBullet(center, -1.0f * (float)Math.PI / 4, bulletTexture));
                            break;

                        case GunState.Six:
                            drawFrame = 5;
                            listBullet.Add(new GunBullet(center, (float)Math.PI * 0 / 4, bulletTexture));
                            break;

                        case GunState.Seven:
                            drawFrame = 6;
                            listBullet.Add(new GunBullet(center, 1.0f * (float)Math.PI / 4, bulletTexture));
                            break;
                    }
                    // Reset only when a shot is fired, so shots come just over two seconds of
                    // frame time apart.
                    shotTimeCount = 0;
                }
            }

            foreach (GunBullet b in listBullet)
            {
                b.Update();
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The source rectangle picks column drawFrame of the strip; frame 3 starts at x = 102.
            Rectangle rec = new Rectangle(34 * drawFrame, 0, 34, 36);
            foreach (GunBullet b in listBullet)
            {
                b.Draw(spriteBatch);
            }
            spriteBatch.Draw(texture, pos, rec, Color.White);
        }
    }
}
