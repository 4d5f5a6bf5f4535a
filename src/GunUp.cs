/*
 * An aiming turret that fires one bullet every two seconds while not Inactive. At each shot it
 * measures the angle from its center to the player, sorts that angle into one of seven sectors and
 * fires at the fixed angle of that sector, not at the exact angle. The same sector picks the
 * matching 34x36 frame of the sprite strip. drawFrame changes only when a shot fires, so between
 * shots the gun keeps pointing its last way. The caller must pass the player's position on every
 * Update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game1020
{
    class GunUp
    {
        private Vector2 pos;
        Texture2D texture;
        Texture2D bulletTexture;
        public Vector2 Pos { get { return this.pos; } }
        public int Width { get { return 34; } }
        /// <summary>
        /// The aim angle is measured from this point and bullets spawn here: 17 across and 19 down
        /// from the corner.
        /// </summary>
        private Vector2 center { get { return new Vector2(this.pos.X + 17, this.pos.Y + 19); } }
        /// <summary>
        /// One to Seven map to strip frames 0 to 6 in the Update switch; Inactive stops firing.
        /// </summary>
        public enum GunState
        {
            One, Two, Three, Four, Five, Six, Seven, Inactive
        }

        private GunState gunStates;
        public GunState GunStates
        {
            get { return gunStates; }
            set { gunStates = value; }
        }

        /// <summary>
        /// Column index into the strip. It stays at its default 0, the frame of One, until the
        /// first shot sets it.
        /// </summary>
        private int drawFrame;
        List<GunBullet> listBullet;
        public List<GunBullet> ListBullet { get { return listBullet; } }

        private float shotTimeCount = 2;

        public GunUp(Vector2 newPos, ContentManager content)
        {
            this.pos = new Vector2(newPos.X - 1, newPos.Y);
            this.texture = content.Load<Texture2D>("Gun/Gun34x36Up");
            this.bulletTexture = content.Load<Texture2D>("Gun/Bullet");
            this.listBullet = new List<GunBullet>();

            // The sector test replaces this Two on the first shot; it matters only as a value
            // other than Inactive.
            gunStates = GunState.Two;
        }

        public void Update(GameTime gameTime, Vector2 playerPos)
        {
            if (gunStates == GunState.Inactive)
            { }
            else
            {
                this.shotTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.shotTimeCount > 2.0f)
                {
                    float angle;
                    // Atan2 returns an angle from -pi to pi. Screen Y grows downward, so a
                    // negative angle means the player is above the center. For example, a player
                    // level with the gun and to its left gives dy 0 and dx below 0, so the angle
                    // is pi, which falls in sector Two.
                    angle = (float)Math.Atan2(playerPos.Y - center.Y, playerPos.X - center.X);

                    // Sectors: |angle| above 5pi/6 gives Two; (2pi/3, 5pi/6] gives Three; [pi/3,
                    // 2pi/3] gives Four; [pi/6, pi/3) gives Five; (-pi/6, pi/6) gives Six; [-pi/2,
                    // -pi/6] gives Seven. What remains, [-5pi/6, -pi/2), falls to One. For
                    // example, a player up and to the left at -3pi/4, about -2.36, lands in One.
                    if ((angle >= -Math.PI && angle < -Math.PI * 5 / 6) ||
                        (angle >  Math.PI * 5 / 6 && angle <= Math.PI))
                    { gunStates = GunState.Two; }
                    else if ((angle >  Math.PI * 2 / 3) &&
                             (angle <= Math.PI * 5 / 6))
                    { gunStates = GunState.Three; }
                    else if ((angle >= Math.PI /3) &&
                             (angle <= Math.PI * 2 / 3))
                    { gunStates = GunState.Four; }
                    else if ((angle >= Math.PI / 6) &&
                             (angle < Math.PI / 3))
                    { gunStates = GunState.Five; }
                    else if ((angle > -Math.PI / 6) &&
                             (angle < Math.PI / 6))
                    { gunStates = GunState.Six; }
                    else if ((angle >= -Math.PI / 2) &&
                             (angle <= -Math.PI / 6))
                    { gunStates = GunState.Seven; }
                    else { gunStates = GunState.One;  }

                    // Each sector sets its frame and fires at a fixed angle. For example, an angle
                    // of 1.2 lies in [pi/3, 2pi/3], which is about [1.05, 2.09], so the gun picks
                    // Four, shows frame 3 and fires at pi/2.
                    switch (gunStates)
                    {
                        case GunState.One:
                            this.drawFrame = 0;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI * (-3) / 4), this.bulletTexture));
                            break;
                        case GunState.Two:
                            this.drawFrame = 1;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI), this.bulletTexture));
                            break;
                        case GunState.Three:
                            this.drawFrame = 2;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI * 3 / 4), this.bulletTexture));
                            break;
                        case GunState.Four:
                            this.drawFrame = 3;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI / 2), this.bulletTexture));
                            break;
                        case GunState.Five:
                            this.drawFrame = 4;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI / 4), this.bulletTexture));
                            break;
                        case GunState.Six:
                            this.drawFrame = 5;
                            listBullet.Add(new GunBullet(this.center, 0f, this.bulletTexture));
                            break;
                        case GunState.Seven:
                            this.drawFrame = 6;
                            listBullet.Add(new GunBullet(this.center, (float)(Math.PI * (-1) / 4), this.bulletTexture));
                            break;
                    }
                    // Time past the two-second mark is dropped, so shots are at least two seconds
                    // apart.
                    this.shotTimeCount = 0;
                }
            }

            foreach (GunBullet oneBullet in listBullet)
            {
               oneBullet.Update();
            }

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Source rectangle for the current direction. For example, drawFrame 3 starts at x
            // 102, with 34 by 36 pixels.
            Rectangle drawFromSize = new Rectangle(34 * (this.drawFrame), 0, 34, 36);

            foreach (GunBullet oneBullet in listBullet)
            {
                oneBullet.Draw(spriteBatch);
            }
            // Bullets are drawn first, so the gun sprite is drawn over them.
            spriteBatch.Draw(this.texture, this.pos, drawFromSize, Color.White);
        }
    }
}
