/*
 * Holds a Tmx map chosen by level number and draws it with the fixed values 800 and 480. Only
 * level 1 is tied to an asset, "Map/Map1"; for any other level mapStruct stays null and MapStruct
 * returns null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using tmxCode;

namespace Game1020
{
    class Map
    {
        private Tmx mapStruct;
        public Tmx MapStruct { get { return this.mapStruct; } }
        
        public Map(int level, ContentManager content)
        {
            LoadMapByLevel(level, content);
        }

        /// <summary>
        /// The level number picks the asset name; adding a level means adding a case here.
        /// </summary>
        private void LoadMapByLevel(int level, ContentManager content)
        {
           switch (level)
            {
                case (1):
                    this.mapStruct = new Tmx(content, "Map/Map1");
                    break;
                default:
                    break;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            this.mapStruct.Draw(800, 480, spriteBatch);
        }
    }
}
