/*
 * Fires a cannonball to the left every ten seconds while the gun is active, and advances all of
 * its cannonballs each frame. It also sets the volume of a shared cannon sound from the nearest
 * horizontal distance between the player and either a cannonball or the gun itself. Every gun
 * writes the same static sound on Game1, so the gun updated last in a frame decides the volume.
 * Cannonballs are drawn before the gun body, so the body covers them at the muzzle.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game1020
{
    class BigGun
    {
        private Vector2 pos;
        private Texture2D texture;
        private Texture2D bulletTex;
        /// <summary>
        /// Starts at the threshold, so the first frame with any elapsed time fires at once.
        /// </summary>
        private float shotTimeCount = 10;
        public enum GunState
        {
            Active,
            Inactive,
        }
        private GunState gunStates;
        public GunState GunStates
        {
            get { return gunStates; }
            set { gunStates = value; }
        }
        private List<BigBullet> listBigBullet;
        public List<BigBullet> ListBigBullet
        {
            get { return listBigBullet; }
        }

        //圖片的中心
        private Vector2 center
        {
            // Muzzle point, a fixed offset from the top-left draw position.
            get { return new Vector2(pos.X + 248, pos.Y + 200); }
        }

        public BigGun(Vector2 newPos, ContentManager content)
        {
            pos = new Vector2(newPos.X, newPos.Y - 8);
            texture = content.Load<Texture2D>("Gun/BigGun");
            bulletTex = content.Load<Texture2D>("Gun/BigBullet");
            listBigBullet = new List<BigBullet>();
            gunStates = GunState.Active;
        }

        public void Update(GameTime gameTime, Vector2 playerPos)
        {
            if (gunStates != GunState.Inactive)
            {
                shotTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (shotTimeCount > 10)
                {
                    // Each cannonball moves 5 pixels left per Update, regardless of frame time.
                    listBigBullet.Add(new BigBullet(center, new Vector2(-5, 0), bulletTex));
                    shotTimeCount = 0;
                }
            }

            float shortestDis = 9999f;
            foreach (BigBullet bb in listBigBullet)
            {
                bb.Update();
                float distance = Math.Abs(bb.Pos.X - playerPos.X);
                if (distance < shortestDis)
                {
                    shortestDis = distance;
                }
            }
            float gunDis = Math.Abs(pos.X - playerPos.X);
            if (gunDis < shortestDis)
            {
                shortestDis = gunDis;
            }

            if (shortestDis > 1200f)
            {
                Game1.bigBulletInstance.Volume = 0.1f;
            }
            else if(shortestDis <= 1200 && shortestDis >= 400)
            {
                // The volume falls linearly from 1.0 at 400 pixels to 0.1 at 1200. At 800 pixels
                // it is 0.1 + 0.9 * (1 - 400 / 800) = 0.55.
                Game1.bigBulletInstance.Volume = (0.1f + 0.9f * (1 - (shortestDis - 400) / (1200 - 400)));
            }
            else
            {
                Game1.bigBulletInstance.Volume = 1f;
            }
            // Play is called on every Update, including while the gun is Inactive.
            Game1.bigBulletInstance.Play();


        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach(BigBullet bb in listBigBullet)
            {
                bb.Draw(spriteBatch);
            }
            spriteBatch.Draw(texture, pos, Color.White);
        }
    }
}
