/*
 * Holds the enemies and hazards of one stage section in separate lists, and advances and draws
 * them each frame. Update receives the player position, the scroll offset and the map. An item is
 * updated only once its x position is less than scroll.X + 800, and items whose right edge has
 * passed left of scroll.X are marked Inactive. Bullets are pruned when they enter a map chip of
 * value 1 or, for BigGun, when they fall far behind the scroll. Draw passes the SpriteBatch to
 * every item, list by list in a fixed order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Game1020
{
    /// <summary>
    /// GameEvent class is made
    /// </summary>
    class GameEvent
    {
        //field
        Vector2 startPos;
        /// <summary>
        /// EndPos is not set by the constructor, so it stays Vector2.Zero until it is assigned
        /// through its setter.
        /// </summary>
        Vector2 endPos;
        List<Gun> listGun;
        List<GunUp> listGunUp;
        List<GunFive> listGunFive;
        List<GunFiveUp> listGunFiveUp;
        List<FallStone> listFallStone;
        List<BallSpin> listBallSpin;
        List<BigGun> listBigGun;

        //getter setter
        public Vector2 StartPos
        {
            get { return this.startPos; }
            set { this.startPos = value; }
        }

        //getter setter
        public Vector2 EndPos
        {
            get { return this.endPos; }
            set { this.endPos = value; }
        }

        //getter
        public List<Gun> ListGun
        {
            get { return this.listGun; }
        }

        //getter
        public List<GunUp> ListGunUp
        {
            get { return this.listGunUp; }
        }

        //getter
        public List<GunFive> ListGunFive
        {
            get { return this.listGunFive; }
        }

        //getter
        public List<GunFiveUp> ListGunFiveUp
        {
            get { return this.listGunFiveUp; }
        }

        //getter
        public List<FallStone> ListFallStone
        {
            get { return this.listFallStone; }
        }

        //getter
        public List<BallSpin> ListBallSpin
        {
            get { return this.listBallSpin; }
        }

        //getter
        public List<BigGun> ListBigGun
        {
            get { return this.listBigGun; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="newStartPos"></param>
        public GameEvent(Vector2 newStartPos)
        {
            // Every list starts empty, so nothing is updated or drawn until items are added
            // through the list getters. These getters return references to the live lists.
            this.startPos = newStartPos;
            listGun = new List<Gun>();
            listGunUp = new List<GunUp>();
            listGunFive = new List<GunFive>();
            listGunFiveUp = new List<GunFiveUp>();
            listFallStone = new List<FallStone>();
            listBallSpin = new List<BallSpin>();
            listBigGun = new List<BigGun>();
        }

        /// <summary>
        /// update method
        /// </summary>
        public void Update(GameTime gameTime, Vector2 playerPos, Vector2 scroll, Map map)
        {
            //List gun
            foreach (Gun gun in listGun)
            {
                // Items to the right of scroll.X + 800 are left frozen. With scroll.X at 1000, a
                // gun at x 1750 updates and one at x 1850 does not.
                if (gun.Pos.X < scroll.X + 800)
                {
                    gun.Update(gameTime, playerPos);//update
                }

                //check out of range
                if (gun.Pos.X + gun.Width < scroll.X)
                {
                    // Marking happens after the update call, so a gun whose right edge has just
                    // passed scroll.X still got its update this frame. For example, Pos.X 900 with
                    // Width 64 and scroll.X 965 gives 964 < 965, so that gun is set Inactive.
                    gun.GunStates = Gun.GunState.Inactive;
                }

                //check bullet reach wall
                for (int i = 0; i < gun.ListBullet.Count; i++)
                {
                    // Tests the map chip under each bullet's centre, and a value of 1 removes the
                    // bullet.
                    if (map.MapStruct.GetChip(gun.ListBullet[i].Center.X, gun.ListBullet[i].Center.Y) == 1)
                    {
                        gun.ListBullet.RemoveAt(i);
                        // Stepping i back keeps the loop from skipping the bullet that shifts into
                        // slot i. With bullets a, b, c and b removed at i = 1, i returns to 1 on
                        // the next pass and c is checked.
                        i--;
                    }
                }
            }

            //List gun up
            foreach (GunUp gunUp in listGunUp)
            {
                if (gunUp.Pos.X < scroll.X + 800)
                {
                    gunUp.Update(gameTime, playerPos); //update
                }

                //check out of range
                if (gunUp.Pos.X + gunUp.Width < scroll.X)
                {
                    gunUp.GunStates = GunUp.GunState.Inactive;
                }

                //check bullet reach wall
                for (int i = 0; i < gunUp.ListBullet.Count; i++)
                {
                    if (map.MapStruct.GetChip(gunUp.ListBullet[i].Center.X, gunUp.ListBullet[i].Center.Y) == 1)
                    {
                        gunUp.ListBullet.RemoveAt(i);
                        i--;
                    }
                }
            }

            //List gun five
            foreach (GunFive gunF in listGunFive)
            {
                if (gunF.Pos.X < scroll.X + 800)
                {
                    // GunFive and GunFiveUp updates take no player position, unlike Gun and GunUp.
                    gunF.Update(gameTime);//update
                }

                //check out of range
                if (gunF.Pos.X + gunF.Width < scroll.X)
                {
                    gunF.GunStates = GunFive.GunState.Inactive;
                }

                //check bullet reach wall
                for (int i = 0; i < gunF.ListBullet.Count; i++)
                {
                    if (map.MapStruct.GetChip(gunF.ListBullet[i].Center.X, gunF.ListBullet[i].Center.Y) == 1)
                    {
                        gunF.ListBullet.RemoveAt(i);
                        i--;
                    }
                }
            }

            //List gun five up
            foreach (GunFiveUp gunFU in listGunFiveUp)
            {
                if (gunFU.Pos.X < scroll.X + 800)
                {
                    gunFU.Update(gameTime);//update
                }

                //check out of range
                if (gunFU.Pos.X + gunFU.Width < scroll.X)
                {
                    gunFU.GunStates = GunFiveUp.GunState.Inactive;
                }

                //check bullet reach wall
                for (int i = 0; i < gunFU.ListBullet.Count; i++)
                {
                    if (map.MapStruct.GetChip(gunFU.ListBullet[i].Center.X, gunFU.ListBullet[i].Center.Y) == 1)
                    {
                        gunFU.ListBullet.RemoveAt(i);
                        i--;
                    }
                }
            }

            //List fall stone
            foreach (FallStone stone in listFallStone)
            {
                // Stones use the same window and out-of-range test as the guns but have no
                // bullets. Update passes the map so the stone can probe it for its turning point.
                if (stone.PosX < scroll.X + 800)
                {
                    stone.Update(map);//update
                }

                //check out of range
                if (stone.PosX + stone.Bound.Width < scroll.X)
                {
                    stone.StoneStates = FallStone.StoneState.Inactive;
                }
            }

            //List Ball spin
            foreach (BallSpin ball in listBallSpin)
            {
                // Balls are tested by MaxLeftPosX, the leftmost x their sprite can reach on its
                // orbit. They are never marked inactive or otherwise culled here.
                if (ball.MaxLeftPosX < scroll.X + 800)
                {
                    ball.Update(gameTime);//update
                }
            }

            //List big gun
            foreach (BigGun bigGun in listBigGun)
            {
                // BigGun is updated every frame regardless of scroll, and only its big bullets are
                // culled.
                bigGun.Update(gameTime, playerPos);//update

                //check out of range
                for (int i = 0; i < bigGun.ListBigBullet.Count; i++)
                {
                    Circle circle = bigGun.ListBigBullet[i].CirBound;
                    // A big bullet is removed once the right edge of its circle lies more than
                    // 1200 pixels left of scroll.X. For example, centre 100, radius 20 and
                    // scroll.X 1400 give 120 < 200, so that bullet is removed.
                    if (circle.CenterX + circle.Radius < scroll.X - 1200)
                    {
                        bigGun.ListBigBullet.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// draw method
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            //List gun
            foreach (Gun gun in listGun)
            {
                // Draw only issues draw calls, so the caller must already have called Begin on the
                // SpriteBatch. Draw is called on every item, whatever its state or position.
                gun.Draw(spriteBatch);
            }

            //List gun
            foreach (GunUp gunUp in listGunUp)
            {
                gunUp.Draw(spriteBatch);
            }

            //List gun
            foreach (GunFive gunFive in listGunFive)
            {
                gunFive.Draw(spriteBatch);
            }

            //List gun
            foreach (GunFiveUp gunFiveUp in listGunFiveUp)
            {
                gunFiveUp.Draw(spriteBatch);
            }

            //List fall stone
            foreach (FallStone stone in listFallStone)
            {
                stone.Draw(spriteBatch);
            }

            //List ball spin
            foreach (BallSpin ball in listBallSpin)
            {
                ball.Draw(spriteBatch);
            }

            //List big gun
            foreach (BigGun bigGun in listBigGun)
            {
                bigGun.Draw(spriteBatch);
            }
        }
    }
}
