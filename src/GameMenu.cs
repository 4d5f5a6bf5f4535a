/*
 * Runs the title menu: a highlight bar toggles between two fixed positions on Up or Down, and
 * Enter moves the menu into GameStart or ExitGame depending on where the bar sits. Update must run
 * once per frame before MenuStates is read, because it samples the keyboard and compares the
 * result with the previous sample to detect presses. Draw opens and closes its own SpriteBatch
 * batch. Once the state leaves InMenu, Update ignores input until MenuStates is set back from
 * outside.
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
    /// <summary>
    /// GameMenu class is made
    /// </summary>
    class GameMenu
    {
        //field
        Texture2D backgroundTex;
        Texture2D selectBarTex;
        Texture2D startMenuText;
        /// <summary>
        /// selectPos always holds a copy of selectPos1 or selectPos2, which lets the exact Vector2
        /// comparisons in Update tell the two options apart.
        /// </summary>
        Vector2 selectPos;
        Vector2 selectPos1;
        Vector2 selectPos2;
        KeyboardState key;
        KeyboardState oldKey;
        MenuState menuStates;

        /// <summary>
        /// menu state enum
        /// </summary>
        public enum MenuState
        {
            InMenu,
            GameStart,
            ExitGame
        }

        //getter setter
        public MenuState MenuStates
        {
            get { return this.menuStates; }
            set { this.menuStates = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="content"></param>
        public GameMenu(ContentManager content)
        {
            backgroundTex = content.Load<Texture2D>("GameMenu/StartMenu");
            selectBarTex = content.Load<Texture2D>("GameMenu/SelectBar");
            startMenuText = content.Load<Texture2D>("GameMenu/StartMenuText");

            selectPos1 = new Vector2(334, 284);
            selectPos2 = new Vector2(334, 335);
            selectPos = selectPos1;

            menuStates = MenuState.InMenu;
        }

        /// <summary>
        /// update method
        /// </summary>
        public void Update()
        {
            // The previous state must be saved before the new read; reversing these two lines
            // would make both states equal, and no key would ever trigger. On the first call
            // oldKey is the default state with no keys down, so a key held at startup counts as
            // one press.
            oldKey = key;
            key = Keyboard.GetState();

            switch (menuStates)
            {
                //state InMenu
                case MenuState.InMenu:

                    //press up and down key
                    if (TriggerKey(Keys.Up) || TriggerKey(Keys.Down))
                    {
                        //play sound
                        Game1.switchSound.Play();
                        
                        //switch selew bar position
                        if (selectPos == selectPos1)
                        {
                            selectPos = selectPos2;
                        }
                        else
                        {
                            selectPos = selectPos1;
                        }
                    }

                    //press enter key
                    if (TriggerKey(Keys.Enter))
                    {
                        //play sound
                        Game1.clickSound.Play();

                        //select bar on position 1
                        if (selectPos == selectPos1)
                        {
                            // Only one branch can match, because selectPos is not changed here.
                            // The bar at 334, 284 starts the game, and the one at 334, 335 exits.
                            menuStates = MenuState.GameStart;
                        }

                        //select bar on position 2
                        if (selectPos == selectPos2)
                        {
                            menuStates = MenuState.ExitGame;
                        }
                    }
                    break;

                //state GameStart
                case MenuState.GameStart:
                    break;

                //state ExitGame
                case MenuState.ExitGame:
                    break;
            }
        }

        /// <summary>
        /// draw method
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Because Draw calls Begin itself, it must not be called inside another open batch.
            // The menu text is drawn last, so it lies over the select bar.
            spriteBatch.Begin();
            spriteBatch.Draw(backgroundTex, Vector2.Zero, Color.White);
            spriteBatch.Draw(selectBarTex, selectPos, Color.White);
            spriteBatch.Draw(startMenuText, Vector2.Zero, Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Make press down simple
        /// </summary>
        /// <param name="keyTrigger"></param>
        /// <returns></returns>
        private bool TriggerKey(Keys keyTrigger)
        {
            // Returns true only on the frame the key goes from up to down, so holding Up moves the
            // bar once rather than every frame.
            if (key.IsKeyDown(keyTrigger) && oldKey.IsKeyUp(keyTrigger))
            {
                return true;
            }
            return false;
        }
    }
}
