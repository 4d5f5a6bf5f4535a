/*
 * Works like GunFive but fires its fan over the positive angles 0, pi/4, pi/2, 3pi/4 and pi, the
 * mirror of GunFive's negative-angle fan. Its center is 19 pixels below the corner, and the given
 * position is shifted only 1 pixel left. A second constructor sets the starting timer, so several
 * guns can fire at different moments.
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
    class GunFiveUp
    {
        private Vector2 pos;
        Texture2D texture;
        Texture2D bulletTexture;
        public Vector2 Pos { get { return this.pos; } }
        public int Width { get { return 34; } }
        /// <summary>
        /// Bullet spawn point: 17 pixels across and 19 down from the sprite's corner.
        /// </summary>
        private Vector2 center { get { return new Vector2(this.pos.X + 17, this.pos.Y + 19); } }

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
        /// The default of 2 makes the first Update with any elapsed time fire at once.
        /// </summary>
        private float shotTimeCount = 2;

        public GunFiveUp(Vector2 newPos, ContentManager content)
        {
            this.pos = new Vector2(newPos.X - 1, newPos.Y);
            this.texture = content.Load<Texture2D>("Gun/GunFiveUp");
            this.bulletTexture = content.Load<Texture2D>("Gun/Bullet");
            this.listBullet = new List<GunBullet>();

            gunStates = GunState.Active;
        }
        /// <summary>
        /// A volley fires once the count passes 2, so with newShotTimeCount 1 the first volley
        /// comes after just over one second. A value above 2 fires on the first Update, and a
        /// negative value delays the first volley by more than two seconds.
        /// </summary>
        public GunFiveUp(Vector2 newPos, ContentManager content, float newShotTimeCount)
        {
            this.shotTimeCount = newShotTimeCount;
            this.pos = new Vector2(newPos.X - 1, newPos.Y);
            this.texture = content.Load<Texture2D>("Gun/GunFiveUp");
            this.bulletTexture = content.Load<Texture2D>("Gun/Bullet");
            this.listBullet = new List<GunBullet>();

            gunStates = GunState.Active;
        }
        public void Update(GameTime gameTime)
        {
            if (gunStates == GunState.Inactive)
            { }
            else
            {
                this.shotTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.shotTimeCount > 2.0f)
                {
                    // Five angles a quarter-pi apart, running from pi through pi/2 to 0.
                    listBullet.Add(new GunBullet(this.center, (float)(Math.PI), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, 0f, this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(Math.PI / 4), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(Math.PI / 2), this.bulletTexture));
                    listBullet.Add(new GunBullet(this.center, (float)(Math.PI * 3 / 4), this.bulletTexture));

                    // Time past the two-second mark is dropped here, as in GunFive.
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
            // Bullets first, so the gun sprite is drawn over them.
            foreach (GunBullet oneBullet in listBullet)
            {
                oneBullet.Draw(spriteBatch);
            }
            spriteBatch.Draw(this.texture, this.pos, Color.White);
        }
    }
}
