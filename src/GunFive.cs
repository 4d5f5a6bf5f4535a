/*
 * A fixed turret that, while Active, fires a fan of five bullets from its center every two
 * seconds. The fan uses angles pi, -3pi/4, -pi/2, -pi/4 and 0, a quarter-pi apart. It owns its
 * bullets, keeps updating and drawing them even when Inactive, and exposes them through
 * ListBullet.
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
    class GunFive
    {
        private Vector2 pos;
        Texture2D texture;
        Texture2D bulletTexture;
        public Vector2 Pos { get { return this.pos; } }
        public int Width { get { return 34; } }
        /// <summary>
        /// Half of the 34-pixel Width across and 17 down from the corner; every bullet spawns here.
        /// </summary>
        private Vector2 center { get { return new Vector2(this.pos.X + 17, this.pos.Y + 17); } }

        public enum GunState
        {
            Active, Inactive
        }


        private GunState gunStates;
        public GunState GunStates
        {
            get { return gunStates; }
            set { gunStates = value; }
        }
        List<GunBullet> listBullet;
        public List<GunBullet> ListBullet { get { return listBullet; } }

        /// <summary>
        /// Starting at 2 makes the first Update with any elapsed time exceed 2.0, so the first
        /// volley fires at once.
        /// </summary>
        private float shotTimeCount = 2;

        public GunFive(Vector2 newPos, ContentManager content)
        {
            // The sprite is placed 1 pixel left and 4 pixels up from the given position.
            this.pos = new Vector2(newPos.X - 1, newPos.Y - 4);
            this.texture = content.Load<Texture2D>("Gun/GunFive");
            this.bulletTexture = content.Load<Texture2D>("Gun/Bullet");
            this.listBullet = new List<GunBullet>();

            gunStates = GunState.Active;
        }

        public void Update(GameTime gameTime)
        {
            // Inactive only stops new volleys; existing bullets still move in the loop below.
            if (gunStates == GunState.Inactive)
            { }
            else
            {
                this.shotTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.shotTimeCount > 2.0f)
                {
                    listBullet.Add(new GunBullet(this.center, (float)(Math.PI), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(-Math.PI * 3 / 4), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(-Math.PI / 2), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(-Math.PI / 4), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, 0f, this.bulletTexture));

                    // Reset to 0 rather than reduced by 2, so any time past the interval is
                    // dropped and the next volley waits a full two seconds.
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
            // Bullets are drawn before the gun, so the gun sprite covers them where they spawn.
            foreach (GunBullet oneBullet in listBullet)
            {
                oneBullet.Draw(spriteBatch);
            }
            spriteBatch.Draw(this.texture, this.pos, Color.White);
        }
    }
}
