/*
 * Runs one level. SetNewGame reads tile layer 1 of map 1 to place the player, the win door, the
 * tutorial pictures, the hearts and the hazard events; Update then drives a small state machine.
 * While Playing, each frame updates hearts, the door, tutorial hazards and events, tests every
 * hazard against the player, reads input, applies gravity, moves the player with tile collision
 * and scrolls the camera. GameOver and GameClear play a sound, wait, then switch to Ended. The
 * keyboard snapshots, the map's scroll and the player are shared by these steps, and Draw renders
 * in three sprite batches: map, world under the camera, then screen overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game1020
{
    class GamePlay
    {
        //角色物件
        Player player;
        //地圖物件
        Map map;
        /// <summary>
        /// Current and previous keyboard snapshots; TriggerKey compares the two to detect a fresh
        /// press.
        /// </summary>
        KeyboardState key;
        KeyboardState oldKey;
        //SpriteFont物件
        public static SpriteFont DebugFont;
        ContentManager content;

        //遊戲畫面選擇
        public enum GamePlayState
        {
            Starting,
            Playing,
            GameOver,
            GameClear,
            Ended
        }
        /// <summary>
        /// Update has no case for Starting or Ended, so nothing runs in those states, and nothing
        /// in this class leaves Starting except through the public setter.
        /// </summary>
        private GamePlayState gamePlayStates;
        public GamePlayState GamePlayStates
        {
            get { return gamePlayStates; }
            set { gamePlayStates = value; }
        }
        //計時
        private float gameOverTimeCount;
        //圖片
        Texture2D gameOverTex;
        Texture2D gameClearTex;
        Texture2D tutorialTex1;
        Texture2D tutorialTex2;
        Vector2 tutorialPos1;
        Vector2 tutorialPos2;
        Texture2D winDoorTex;
        Vector2 winDoorPos;

        /// <summary>
        /// A 40-pixel square hazard area inside the second tutorial picture, offset from its
        /// top-left corner; TutorialControl hurts the player on contact with it.
        /// </summary>
        private Rectangle tutorialRec
        {
            get { return new Rectangle((int)tutorialPos2.X + 65, (int)tutorialPos2.Y + 54, 40, 40); }
        }
        /// <summary>
        /// A round hazard of radius 20, centred at (144, 74) from the same picture's top-left
        /// corner.
        /// </summary>
        private Circle tutorialCir
        {
            get { return new Circle(tutorialPos2.X + 144, tutorialPos2.Y + 74, 20); }
        }
        private Rectangle winDoorBound
        {
            get { return new Rectangle((int)winDoorPos.X, (int)winDoorPos.Y,
                winDoorTex.Width, winDoorTex.Height); }
        }
        /// <summary>
        /// Hazard groups in map-scan order; GameEventControl removes entries once they are scrolled
        /// far enough behind.
        /// </summary>
        List<GameEvent> listGameEvent;
        /// <summary>
        /// Number of events created during the scan; the most recent one sits at index eventNumber
        /// - 1.
        /// </summary>
        int eventNumber;
        List<HeartSpin> listHeartSpin;
        /// <summary>
        /// Shifts world coordinates by the negative scroll. With scroll (1000, 0), a sprite at
        /// world (1200, 300) is drawn at screen (200, 300).
        /// </summary>
        private Matrix cameraTransform
        {
            get
            {
                return Matrix.CreateScale(new Vector3(1.0f, 1.0f, 0f)) *
                    Matrix.CreateTranslation(new Vector3(-map.MapStruct.scroll.X, -map.MapStruct.scroll.Y, 0));
            }
        }

        public GamePlay(ContentManager newContent)
        {
            content = newContent;
            //載入圖片
            gameOverTex = content.Load<Texture2D>("GameMenu/GameOver");
            gameClearTex = content.Load<Texture2D>("GameMenu/GameClear");
            winDoorTex = content.Load<Texture2D>("Object/WinDoor");
            tutorialTex1 = content.Load<Texture2D>("Object/Tutorial1");
            tutorialTex2 = content.Load<Texture2D>("Object/Tutorial2");

            // Runs after content is assigned, because SetNewGame loads every map object through
            // it.
            SetNewGame();
            // DEBUG
            DebugFont = content.Load<SpriteFont>("DebugFont");
        }

        public void Update(GameTime gameTime)
        {
            // The previous snapshot must be copied before the new one is read, or TriggerKey
            // cannot see a key change between frames.
            oldKey = key;
            key = Keyboard.GetState();
            switch (gamePlayStates)
            {
                case GamePlayState.Playing:
                    HeartSpinControl(gameTime);
                    GameClearControl();
                    TutorialControl();
                    // Damage is tested per event after GameEventControl, so an event removed in
                    // this frame is no longer checked.
                    GameEventControl(gameTime, map.MapStruct.scroll, map);
                    foreach (GameEvent ge in listGameEvent)
                    {
                        PlayerGetGunBulletDamage(ge);
                        PlayerGetGunUpBulletDamage(ge);
                        PlayerGetGunFiveBulletDamage(ge);
                        PlayerGetGunFiveUpBulletDamage(ge);
                        PlayerGetFallStoneDamage(ge);
                        PlayerGetBallSpinDamage(ge);
                        PlayerGetBigGunDamage(ge);
                    }

                    // The order matters: input sets VelX, Gravity adjusts VelY,
                    // PlayerUpdatePosition moves the player using both, and PlayerFallOut tests
                    // the new position.
                    PlayerWalkControl();
                    Gravity();
                    PlayerUpdatePosition();
                    PlayerFallOut();
                    player.Update(gameTime);

                    // The camera only moves right. Once the player is more than 400 pixels right
                    // of the scroll edge, scroll snaps to PosX - 400, as long as scroll + 800 is
                    // below the map's pixel width. For example, scroll 1000 and PosX 1405 give
                    // scroll 1005.
                    if (player.PosX - 400 > map.MapStruct.scroll.X &&
                        map.MapStruct.scroll.X + 800 < map.MapStruct.MapWidth * map.MapStruct.TileWidth)
                    {
                        map.MapStruct.scroll.X += player.PosX - 400 - map.MapStruct.scroll.X;
                    }

                    // An exact test for zero; PlayerFallOut sets HeartNumber straight to 0.
                    if (player.HeartNumber == 0)
                    {
                        gamePlayStates = GamePlayState.GameOver;
                    }
                    break;

                case GamePlayState.GameOver:
                    // Play is called on every GameOver frame.
                    Game1.gameoverInstance.Play();
                    player.Update(gameTime);
                    // Horizontal motion stops, but gravity and collision keep running, so the
                    // player still falls and settles during the five seconds.
                    player.VelX = 0;
                    Gravity();
                    PlayerUpdatePosition();
                    // gameOverTimeCount is shared with GameClear and is reset to 0 on each switch
                    // to Ended.
                    gameOverTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (gameOverTimeCount > 5f)
                    {
                        gameOverTimeCount = 0f;
                        gamePlayStates = GamePlayState.Ended;
                    }
                    break;

                case GamePlayState.GameClear:
                    Game1.gameClearInstance.Play();
                    gameOverTimeCount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (gameOverTimeCount > 3f)
                    {
                        gameOverTimeCount = 0f;
                        gamePlayStates = GamePlayState.Ended;
                    }
                    break;
            }
        }
        //教學
        private void TutorialControl()
        {
            // The two hazards are tested separately. After the first hit the state is GetDamage,
            // so the second test fails in the same frame.
            if (tutorialRec.Intersects(player.Bound) &&
                player.PlayerStates == Player.PlayerState.Normal)
            {
                PlayerWasDamaged();
            }
            if (tutorialCir.Intersect(player.Bound) &&
                player.PlayerStates == Player.PlayerState.Normal)
            {
                PlayerWasDamaged();
            }
        }

        private void GameClearControl()
        {
            // Only the player's position point has to lie inside the door rectangle, not the whole
            // bound.
            if (winDoorBound.Contains((int)player.PosX, (int)player.PosY))
            {
                gamePlayStates = GamePlayState.GameClear;
            }
        }

        //心上下
        private void HeartSpinControl(GameTime gameTime)
        {
            for (int i = 0; i < listHeartSpin.Count; i++)
            {
                listHeartSpin[i].Update(gameTime);

                if (listHeartSpin[i].Bound.Intersects(player.Bound))
                {
                    Game1.pickHeartSound.Play();
                    player.HeartNumber += 1;
                    // Stepping i back after RemoveAt keeps the element that slid into slot i from
                    // being skipped.
                    listHeartSpin.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// 這邊開始前測試經由讀tile map 的資料抓取需要的資料
        /// </summary>
        public void SetNewGame()
        {
            // Creates a fresh map, event list and heart list, so calling this again starts the
            // level over. The player, door and tutorial positions are reassigned only where a
            // matching chip is found.
            map = new Map(1, content);
            listGameEvent = new List<GameEvent>();
            eventNumber = 0;

            listHeartSpin = new List<HeartSpin>();

            //地圖寬高
            int mapW = map.MapStruct.MapWidth;
            int mapH = map.MapStruct.MapHeight;
            int tileW = map.MapStruct.TileWidth;
            int tileH = map.MapStruct.TileHeight;
            //用雙層的迴圈來做 event的範圍
            for (int x = 0; x < mapW; x++)
            {
                // Columns form the outer loop, so tiles are visited left to right, and top to
                // bottom within each column. Each object chip joins the last start chip (61) met
                // in that order.
                for (int y = 0; y < mapH; y++)
                {
                    int w = x * tileW;
                    int h = y * tileH;
                    Vector2 pos = new Vector2(w, h);
                    // Chips are read from layer 1 at the tile's pixel position.
                    int chip = map.MapStruct.GetChip(w, h, 1);
                    if (chip == 100)
                    {
                        // Without a chip of 100, no player is created on the first call.
                        player = new Player(pos, content);
                    }
                    //id = 61 開始位置
                    if (chip == 61)
                    {
                        eventNumber++;
                        listGameEvent.Add(new GameEvent(pos));
                    }
                    //id = 62 結束位置
                    if (chip == 62)
                    {
                        // Precondition for chip 62 and for chips 81 to 91: a 61 must come earlier
                        // in scan order. Otherwise eventNumber - 1 is -1 and the list indexer
                        // throws.
                        listGameEvent[eventNumber - 1].EndPos = pos;
                    }
                    //id = 81 單發槍
                    if (chip == 81)
                    {
                        listGameEvent[eventNumber - 1].ListGun.Add(new Gun(pos, content));
                    }
                    //id = 82  單發槍往上瞄準
                    if (chip == 82)
                    {
                        listGameEvent[eventNumber - 1].ListGunUp.Add(new GunUp(pos, content));
                    }
                    //id = 83 三連發槍
                    if (chip == 83)
                    {
                        listGameEvent[eventNumber - 1].ListGunFive.Add(new GunFive(pos, content));
                    }
                    //id = 84 三連發槍往上瞄
                    if (chip == 84)
                    {
                        listGameEvent[eventNumber - 1].ListGunFiveUp.Add(new GunFiveUp(pos, content));
                    }
                    //id = 85 掉落石頭
                    if (chip == 85)
                    {
                        listGameEvent[eventNumber - 1].ListFallStone.Add(new FallStone(pos, content));
                    }
                    //id = 86 鐵球旋轉
                    if (chip == 86)
                    {
                        listGameEvent[eventNumber - 1].ListBallSpin.Add(new BallSpin(pos, content));
                    }
                    //id = 91 大砲
                    if (chip == 91)
                    {
                        listGameEvent[eventNumber - 1].ListBigGun.Add(new BigGun(pos, content));
                    }
                    //出口
                    if (chip == 99)
                    {
                        winDoorPos = pos;
                    }
                    //教學文字
                    if (chip == 98)
                    {
                        tutorialPos2 = pos;
                    }
                    if (chip == 97)
                    {
                        tutorialPos1 = pos;
                    }
                    //心
                    if (chip == 3)
                    {
                        listHeartSpin.Add(new HeartSpin(pos, content));
                    }
                }
            }
            gamePlayStates = GamePlayState.Starting;
        }

        private void GameEventControl(GameTime gameTime, Vector2 scroll, Map map)
        {
            // An index loop, so entries can be removed while iterating; i-- after RemoveAt keeps
            // the next event from being skipped.
            for (int i = 0; i < listGameEvent.Count; i++)
            {
                //開始
                if (listGameEvent[i].StartPos.X < scroll.X + 800f)
                {
                    // An event starts updating once its start lies less than 800 pixels right of
                    // the scroll edge, and keeps updating until it is removed.
                    listGameEvent[i].Update(gameTime, player.Pos, scroll, map);
                }
                //移除
                if (listGameEvent[i].EndPos.X < scroll.X - 800f)
                {
                    // Removal happens after that frame's update, once the end position is more
                    // than 800 pixels left of the scroll edge. This class only ever moves scroll
                    // right, so a removed event does not come back.
                    listGameEvent.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Tests every bullet of every single-shot gun against the player's rectangle. Because each
        /// check requires the Normal state and PlayerWasDamaged leaves it, at most one hit counts
        /// per frame across all the damage checks.
        /// </summary>
        private void PlayerGetGunBulletDamage(GameEvent gameEvent)
        {
            foreach (var g in gameEvent.ListGun)
            {
                foreach (var b in g.ListBullet)
                {
                    if (b.Bound.Intersects(player.Bound) &&
                        player.PlayerStates == Player.PlayerState.Normal)
                    {
                        PlayerWasDamaged();
                    }
                }
            }
        }
        /// <summary>
        /// The same test for the upward-aiming single-shot guns.
        /// </summary>
        private void PlayerGetGunUpBulletDamage(GameEvent gameEvent)
        {
            foreach (var gu in gameEvent.ListGunUp)
            {
                foreach (var b in gu.ListBullet)
                {
                    if (b.Bound.Intersects(player.Bound) &&
                        player.PlayerStates == Player.PlayerState.Normal)
                    {
                        PlayerWasDamaged();
                    }
                }
            }
        }
        /// <summary>
        /// The same test for the triple-shot guns.
        /// </summary>
        private void PlayerGetGunFiveBulletDamage(GameEvent gameEvent)
        {
            foreach (var gf in gameEvent.ListGunFive)
            {
                foreach (var b in gf.ListBullet)
                {
                    if (b.Bound.Intersects(player.Bound) &&
                        player.PlayerStates == Player.PlayerState.Normal)
                    {
                        PlayerWasDamaged();
                    }
                }
            }
        }
        /// <summary>
        /// The same test for the upward-aiming triple-shot guns.
        /// </summary>
        private void PlayerGetGunFiveUpBulletDamage(GameEvent gameEvent)
        {
            foreach (var gfu in gameEvent.ListGunFiveUp)
            {
                foreach (var b in gfu.ListBullet)
                {
                    if (b.Bound.Intersects(player.Bound) &&
                        player.PlayerStates == Player.PlayerState.Normal)
                    {
                        PlayerWasDamaged();
                    }
                }
            }
        }

        private void PlayerGetFallStoneDamage(GameEvent gameEvent)
        {
            foreach (var fs in gameEvent.ListFallStone)
            {
                if (fs.Bound.Intersects(player.Bound) &&
                    player.PlayerStates == Player.PlayerState.Normal)
                {
                    PlayerWasDamaged();
                }
            }
        }

        /// <summary>
        /// Ball spin hazards use a circle bound tested against the player's rectangle.
        /// </summary>
        private void PlayerGetBallSpinDamage(GameEvent gameEvent)
        {
            foreach (var bs in gameEvent.ListBallSpin)
            {
                if (bs.CirBound.Intersect(player.Bound) &&
                    player.PlayerStates == Player.PlayerState.Normal)
                {
                    PlayerWasDamaged();
                }
            }
        }

        /// <summary>
        /// Only the cannonballs are tested here, by their circle bound; the cannon bodies are not.
        /// </summary>
        private void PlayerGetBigGunDamage(GameEvent gameEvent)
        {
            foreach (var bg in gameEvent.ListBigGun)
            {
                foreach (var bb in bg.ListBigBullet)
                {
                    if (bb.CirBound.Intersect(player.Bound) &&
                        player.PlayerStates == Player.PlayerState.Normal)
                    {
                        PlayerWasDamaged();
                    }
                }
            }
        }
        //玩家被損傷
        private void PlayerWasDamaged()
        {
            // Setting GetDamage is what blocks further hits, since every caller requires the
            // Normal state.
            Game1.hurtSound.Play();
            player.HeartNumber -= 1;
            player.PlayerStates = Player.PlayerState.GetDamage;
        }

        //人物掉下去
        private void PlayerFallOut()
        {
            // Fires once PosY minus half the bound height passes the map's pixel height; with 20
            // rows of 32 pixels, that height is 640.
            if (player.PosY - (player.Bound.Height / 2) > map.MapStruct.MapHeight * map.MapStruct.TileHeight)
            {
                player.HeartNumber = 0;
            }
        }

        /// <summary>
        /// 人物走路控制
        /// </summary>
        private void PlayerWalkControl()
        {
            //右
            if (key.IsKeyDown(Keys.Right))
            {
                // Speed grows by 1 per frame while the key is held, capped at 4. Right wins if
                // both arrow keys are down.
                if (player.VelX < 4)
                {
                    player.VelX += 1f;
                }
                else
                {
                    player.VelX = 4;
                }
            }
            //左
            else if (key.IsKeyDown(Keys.Left))
            {
                if (player.VelX > -4)
                {
                    player.VelX -= 1f;
                }
                else
                {
                    player.VelX = -4;
                }
            }
            else
            {
                // Releasing both arrow keys stops the player at once, with no deceleration.
                player.VelX = 0f;
            }
            //跳
            if (TriggerKey(Keys.X) && BottomIsGround(player.Bound))
            {
                // A jump needs a fresh X press and ground one pixel below the bound. The player is
                // lifted 6 pixels directly, without a collision test, and given an upward speed of
                // 8.5.
                Game1.jumpSound.Play();
                player.PosY -= 6f;
                player.VelY = -8.5f;
            }
        }

        private void Gravity()
        {
            // Touching a ceiling replaces upward speed with 1, so the jump ends and the fall
            // starts this frame at 1.4 after the add below.
            if (TopIsGround(player.Bound))
            {
                player.VelY = 1;
            }
            // Falling speed grows by 0.4 per frame up to 6.5. While the player stands,
            // MovableDistanceOnY returns 0 but VelY still climbs to 6.5 and stays there, so
            // stepping off a ledge falls at full speed at once.
            if (player.VelY < 6.5f)
            {
                player.VelY += 0.4f;
            }
            else
            {
                player.VelY = 6.5f;
            }
        }

        private void PlayerUpdatePosition()
        {
            // The collision-limited step is taken whole or not at all. If it would put the left
            // edge behind the scroll edge, or the right edge past the map's width, the empty
            // branches leave PosX unchanged.
            float posX = MovableDistanceOnX(player.Bound, player.VelX);
            if (player.PosX + posX - (player.Bound.Width / 2) < map.MapStruct.scroll.X)
            {

            }
            else if (player.PosX + posX + (player.Bound.Width / 2) > map.MapStruct.MapWidth * map.MapStruct.TileWidth)
            {

            }
            else
            {
                player.PosX += posX;
            }
            // Vertical movement has no edge limit here; falling below the map is caught by
            // PlayerFallOut.
            player.PosY += MovableDistanceOnY(player.Bound, player.VelY);
        }

        /// <summary>
        /// Returns how far the bound can move this frame. If the full integer offset is clear, the
        /// untruncated velocity is returned. Otherwise the bound is stepped one pixel at a time
        /// from its start, and the first offset that touches a wall is returned. For example, velX
        /// 4 with a wall touched after 2 pixels returns 2, leaving the bound flush with the wall.
        /// </summary>
        private float MovableDistanceOnX(Rectangle bound, float velX)
        {
            if (velX > 0)
            {
                //如果有碰撞右側是阻擋
                if (RightIsGround(bound))
                    return 0;

                Rectangle oldbound = bound;
                // Offset takes an int, so fractions are dropped: velX 0.4 tests offset 0 and then
                // returns 0.4.
                bound.Offset((int)velX, 0);

                if (RightIsGround(bound))
                {
                    bound = oldbound;

                    int dis;
                    for (dis = 0; dis <= velX; ++dis)
                    {
                        bound.X = oldbound.X + dis;
                        if (RightIsGround(bound))
                            break;
                    }
                    // The loop breaks at dis = (int)velX at the latest, because that offset was
                    // already found blocked above.
                    return dis;
                }

                return velX;
            }
            else if (velX < 0)
            {
                //如果左側有碰撞是阻擋
                if (LeftIsGround(bound))
                    return 0;

                Rectangle oldbound = bound;
                bound.Offset((int)velX, 0);

                if (LeftIsGround(bound))
                {
                    bound = oldbound;
                    int dis;
                    // Mirrors the right-hand loop, counting down; the result is zero or negative.
                    for (dis = 0; dis >= velX; --dis)
                    {
                        bound.X = oldbound.X + dis;
                        if (LeftIsGround(bound))
                            break;
                    }

                    return dis;
                }

                return velX;
            }

            return 0;
        }

        //直落
        private float MovableDistanceOnY(Rectangle bound, float velY)
        {
            // Uses the same stepping scheme as the X case, with the floor and ceiling probes.
            // Falling at 6.5 onto a floor touched after 3 pixels returns 3.
            if (velY > 0)
            {
                //如果下方有碰撞是阻擋
                if (BottomIsGround(bound))
                    return 0;

                Rectangle oldbound = bound;
                bound.Offset(0, (int)velY);

                if (BottomIsGround(bound))
                {
                    bound = oldbound;

                    int dis;
                    for (dis = 0; dis <= velY; ++dis)
                    {
                        bound.Y = oldbound.Y + dis;
                        if (BottomIsGround(bound))
                            break;
                    }
                    return dis;
                }

                return velY;
            }
            else if (velY < 0)
            {
                //如果上方有碰撞是阻擋
                if (TopIsGround(bound))
                    return 0;

                Rectangle oldbound = bound;
                bound.Offset(0, (int)velY);

                if (TopIsGround(bound))
                {
                    bound = oldbound;
                    int dis;
                    for (dis = 0; dis >= velY; --dis)
                    {
                        bound.Y = oldbound.Y + dis;
                        if (TopIsGround(bound))
                            break;
                    }

                    return dis;
                }

                return velY;
            }

            return 0;
        }

        /// <summary>
        /// Draws three batches: the map with default settings, the world objects under
        /// cameraTransform, then the hearts and any GameOver or GameClear picture in screen space
        /// on top.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            //地圖及背景
            spriteBatch.Begin();
            map.Draw(spriteBatch);
            spriteBatch.End();
            //內部物件要繪製的部分
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null,
                null, null, null, cameraTransform);
            //繪製
            foreach (HeartSpin heartSpin in listHeartSpin)
            {
                heartSpin.Draw(spriteBatch);
            }

            foreach (GameEvent ge in listGameEvent)
            {
                ge.Draw(spriteBatch);
            }
            spriteBatch.Draw(winDoorTex, winDoorPos, Color.White);
            spriteBatch.Draw(tutorialTex1, tutorialPos1, Color.White);
            spriteBatch.Draw(tutorialTex2, tutorialPos2, Color.White);
            // The player is drawn last among the world objects, so it appears over hazards and
            // pictures.
            player.Draw(spriteBatch);
            spriteBatch.End();

            //介面繪製
            spriteBatch.Begin();
            player.DrawHeart(spriteBatch);

            if (gamePlayStates == GamePlayState.GameOver)
            {
                spriteBatch.Draw(gameOverTex, Vector2.Zero, Color.White);
            }
            if (gamePlayStates == GamePlayState.GameClear)
            {
                spriteBatch.Draw(gameClearTex, Vector2.Zero, Color.White);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Probes two points one pixel below the bound's bottom corners. Rectangle.Right is X +
        /// Width, one column past the last pixel.
        /// </summary>
        private bool BottomIsGround(Rectangle bound)
        {
            Point bottomLeft = new Point(bound.Left, bound.Bottom + 1);
            Point bottomRight = new Point(bound.Right, bound.Bottom + 1);

            if (IsGroundTile(bottomLeft.X, bottomLeft.Y) ||
                IsGroundTile(bottomRight.X, bottomRight.Y))

                return true;

            return false;
        }

        /// <summary>
        /// The same probe one pixel above the top corners; both Gravity and upward movement use it.
        /// </summary>
        private bool TopIsGround(Rectangle bound)
        {
            Point topLeft = new Point(bound.Left, bound.Top - 1);
            Point topRight = new Point(bound.Right, bound.Top - 1);

            if (IsGroundTile(topLeft.X, topLeft.Y) ||
                IsGroundTile(topRight.X, topRight.Y))
                return true;

            return false;
        }

        /// <summary>
        /// Probes one pixel left of the left edge, at the top and bottom rows.
        /// </summary>
        private bool LeftIsGround(Rectangle bound)
        {
            Point leftTop = new Point(bound.Left - 1, bound.Top);
            Point leftBottom = new Point(bound.Left - 1, bound.Bottom);

            if (IsGroundTile(leftTop.X, leftTop.Y) ||
                IsGroundTile(leftBottom.X, leftBottom.Y))

                return true;

            return false;
        }

        /// <summary>
        /// Probes one pixel right of Right, at the top and bottom rows.
        /// </summary>
        private bool RightIsGround(Rectangle bound)
        {
            Point rightTop = new Point(bound.Right + 1, bound.Top);
            Point rightBottom = new Point(bound.Right + 1, bound.Bottom);

            if (IsGroundTile(rightTop.X, rightTop.Y) ||
                IsGroundTile(rightBottom.X, rightBottom.Y))

                return true;

            return false;
        }

        /// <summary>
        /// 根據傳入的座標判斷是否跟tile map重疊
        /// </summary>
        private bool IsGroundTile(int x, int y)
        {
            // Only chip values 1 and 2 count as solid ground.
            if (map.MapStruct.GetChip(x, y) > 0 &&
                map.MapStruct.GetChip(x, y) < 3)
                return true;

            return false;
        }


        private bool TriggerKey(Keys keyTrigger)
        {
            // True only on the frame the key goes from up to down, so holding X does not repeat
            // jumps.
            if (key.IsKeyDown(keyTrigger) && oldKey.IsKeyUp(keyTrigger))
                return true;
            else
                return false;
        }
    }
}
