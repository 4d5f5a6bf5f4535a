/*
 * Runs an XNA game that switches between a menu screen and a gameplay screen. LoadContent loads
 * every sound into public static fields and builds both screens from the same ContentManager. Each
 * Update runs only the active screen, then reads that screen's own state to start or stop music
 * and to decide when to hand control to the other screen. Draw clears the frame and draws only the
 * active screen. The static sound fields stay null until LoadContent has run.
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
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Top-level screen selector; both Update and Draw switch on it to pick the one screen that
        /// runs this frame.
        /// </summary>
        private enum GameState
        {
            GameMenu,
            GamePlay
        }
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        GamePlay gamePlay;
        GameMenu gameMenu;
        #region Variables
        /// <summary>
        /// Public and static, so code without a Game1 reference can reach them; all are null until
        /// LoadContent assigns them.
        /// </summary>
        public static SoundEffect jumpSound;
        public static SoundEffect clickSound;
        public static SoundEffect switchSound;
        public static SoundEffect menuSound;
        public static SoundEffect backgroundSound;
        public static SoundEffect hurtSound;
        public static SoundEffect gameoverSound;
        public static SoundEffect gameClearSound;
        public static SoundEffect pickHeartSound;
        public static SoundEffect bigBulletSound;
        
        /// <summary>
        /// Instances are kept where a sound must be stopped or looped: the menu, background and
        /// big-bullet instances loop, while the game-over and game-clear instances keep the default
        /// of playing once.
        /// </summary>
        public static SoundEffectInstance menuInstance;
        public static SoundEffectInstance backgroundInstance;
        public static SoundEffectInstance gameoverInstance;
        public static SoundEffectInstance gameClearInstance;
        public static SoundEffectInstance bigBulletInstance;

        private GameState gameStates;
        #endregion
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asset names used in LoadContent, such as "Audio/Jump", are resolved relative to this
            // folder.
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // The game always opens on the menu; this is set before base.Initialize, which in XNA
            // calls LoadContent, so the state is ready before the first Update.
            gameStates = GameState.GameMenu;
            base.Initialize();
        }

     
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            jumpSound = Content.Load<SoundEffect>("Audio/Jump");
            clickSound = Content.Load<SoundEffect>("Audio/Click");
            switchSound = Content.Load<SoundEffect>("Audio/Switch");
            hurtSound = Content.Load<SoundEffect>("Audio/Hurt");
            pickHeartSound = Content.Load<SoundEffect>("Audio/PickHeart");
            gameoverSound = Content.Load<SoundEffect>("Audio/GameOver");
            gameoverInstance = gameoverSound.CreateInstance();
            gameClearSound = Content.Load<SoundEffect>("Audio/GameClear");
            gameClearInstance = gameClearSound.CreateInstance();

            backgroundSound = Content.Load<SoundEffect>("Audio/Background");
            backgroundInstance = backgroundSound.CreateInstance();
            // Keeps playing until the GameOver or GameClear case in Update stops it.
            backgroundInstance.IsLooped = true;

            menuSound = Content.Load<SoundEffect>("Audio/Menu");
            menuInstance = menuSound.CreateInstance();
            menuInstance.IsLooped = true;

            bigBulletSound = Content.Load<SoundEffect>("Audio/BigBulletBurn");
            bigBulletInstance = bigBulletSound.CreateInstance();
            bigBulletInstance.IsLooped = true;
            
            // Both screens load their own assets from the shared ContentManager.
            gamePlay = new GamePlay(Content);
            gameMenu = new GameMenu(Content);
        }

        protected override void UnloadContent()
        {
        }


        protected override void Update(GameTime gameTime)
        {
            switch (gameStates)
            {
                case GameState.GameMenu:
                    // Play is called on every menu frame rather than once on entry, so the menu
                    // music also starts again after returning from gameplay.
                    menuInstance.Play();
                    gameMenu.Update();
                    // Read after gameMenu.Update so a choice made this frame takes effect in the
                    // same frame.
                    switch (gameMenu.MenuStates)
                    {
                        case GameMenu.MenuState.InMenu:
                            break;
                        case GameMenu.MenuState.GameStart:
                            menuInstance.Stop();
                            // On the next frame gamePlay.Update runs first, then the Starting case
                            // below resets the game and moves it to Playing.
                            gamePlay.GamePlayStates = GamePlay.GamePlayState.Starting;
                            gameStates = GameState.GamePlay;
                            break;
                        case GameMenu.MenuState.ExitGame:
                            this.Exit();
                            break;
                    }
                    break;
                case GameState.GamePlay:
                    // Updated before its state is read, so a state change made inside GamePlay
                    // this frame is handled at once.
                    gamePlay.Update(gameTime);
                    switch (gamePlay.GamePlayStates)
                    {
                        case GamePlay.GamePlayState.Starting:
                            // Starting lasts one frame: the music starts, a new game is set up,
                            // and the state moves straight to Playing.
                            backgroundInstance.Play();
                            gamePlay.SetNewGame();
                            gamePlay.GamePlayStates = GamePlay.GamePlayState.Playing;
                            break;
                        case GamePlay.GamePlayState.Playing:
                            break;
                        case GamePlay.GamePlayState.GameOver:
                            // Runs on every frame while the state stays GameOver, since this case
                            // leaves the state unchanged; the looping big-bullet sound is stopped
                            // with the background.
                            backgroundInstance.Stop();
                            bigBulletInstance.Stop();
                            break;
                        case GamePlay.GamePlayState.GameClear:
                            backgroundInstance.Stop();
                            bigBulletInstance.Stop();
                            break;
                        case GamePlay.GamePlayState.Ended:
                            // The menu is put back to InMenu so it starts idle rather than holding
                            // the GameStart value that led into gameplay.
                            gameMenu.MenuStates = GameMenu.MenuState.InMenu;
                            gameStates = GameState.GameMenu;
                            break;
                    }
                    break;
            }
            base.Update(gameTime);
        }



        protected override void Draw(GameTime gameTime)
        {
            // Each frame is cleared to the fixed RGB color (156, 195, 206) before the active
            // screen draws.
            GraphicsDevice.Clear(new Color(156, 195, 206));

            switch (gameStates)
            {
                case GameState.GameMenu:
                    // No Begin or End is called here, so each screen must open and close the
                    // SpriteBatch itself.
                    gameMenu.Draw(spriteBatch);
                    break;
                case GameState.GamePlay:
                    gamePlay.Draw(spriteBatch);
                    break;
            }
            base.Draw(gameTime);
        }

    }
}
