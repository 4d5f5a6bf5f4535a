using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace tmxCode
{
    /// <summary>
    /// A Tiled TMX map with one tileset and CSV layers; draws layer 0 and answers the gid at a
    /// pixel of any layer.
    /// </summary>
    class Tmx
    {
        private TileSet tileSet;
        private Image image;
        private Texture2D tileTexture;
        private Layer[] layers;

        private int mapWidth;
        private int mapHeight;
        private int tileWidth;
        private int tileHeight;
        public int MapWidth { get { return this.mapWidth; } }
        public int MapHeight { get { return this.mapHeight; } }
        public int TileWidth { get { return this.tileWidth; } }
        public int TileHeight { get { return this.tileHeight; } }

        /// <summary>
        /// The view's offset in the map, in pixels.
        /// </summary>
        public Vector2 scroll;

        /// <summary>
        /// Reads content.RootDirectory/name.tmx; the tileset image is loaded as content from the
        /// map's folder.
        /// </summary>
        public Tmx(ContentManager content, string name)
        {
            XElement map;
            using (Stream stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, name + ".tmx")))
            {
                map = XDocument.Load(stream).Root;
            }
            mapWidth = (int)map.Attribute(Layer.Width);
            mapHeight = (int)map.Attribute(Layer.Height);
            tileWidth = (int)map.Attribute(TileSet.Tilewidth);
            tileHeight = (int)map.Attribute(TileSet.Tileheight);

            XElement set = map.Element("tileset");
            tileSet = new TileSet((int)set.Attribute(TileSet.Tilewidth), (int)set.Attribute(TileSet.Tileheight),
                (int)set.Attribute(TileSet.Firstgid), (string)set.Attribute(TileSet.Name));
            XElement img = set.Element("image");
            image = new Image((string)img.Attribute(Image.Source), (int)img.Attribute(Image.Width),
                (int)img.Attribute(Image.Height));
            tileTexture = content.Load<Texture2D>(Path.Combine(Path.GetDirectoryName(name),
                Path.GetFileNameWithoutExtension(image.source)));

            layers = map.Elements("layer").Select(ReadLayer).ToArray();
        }

        private static Layer ReadLayer(XElement element)
        {
            Layer layer = new Layer();
            layer.width = (int)element.Attribute(Layer.Width);
            layer.height = (int)element.Attribute(Layer.Height);
            layer.mapStr = element.Element("data").Value;
            layer.MapSizeSet();
            string[] gids = layer.mapStr.Split(new[] { ',', '\n', '\r', ' ' },
                StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < gids.Length; i++)
            {
                layer.map[i / layer.width, i % layer.width] = int.Parse(gids[i]);
            }
            return layer;
        }

        /// <summary>
        /// The gid of layer 0 at pixel (x, y).
        /// </summary>
        public int GetChip(int x, int y)
        {
            return GetChip(x, y, 0);
        }

        /// <summary>
        /// The gid of a layer at pixel (x, y); 0 for a point outside the map.
        /// </summary>
        public int GetChip(int x, int y, int layer)
        {
            if (x < 0 || y < 0 || x >= mapWidth * TileWidth || y >= mapHeight * TileHeight)
            {
                return 0;
            }
            return layers[layer].map[y / TileHeight, x / TileWidth];
        }

        /// <summary>
        /// Draws the tiles of layer 0 that fall in a width x height view at scroll, moved by
        /// -scroll.
        /// </summary>
        public void Draw(int width, int height, SpriteBatch spriteBatch)
        {
            int columns = image.width / tileSet.tilewidth;
            int left = Math.Max(0, (int)scroll.X / TileWidth);
            int top = Math.Max(0, (int)scroll.Y / TileHeight);
            int right = Math.Min(mapWidth - 1, ((int)scroll.X + width) / TileWidth);
            int bottom = Math.Min(mapHeight - 1, ((int)scroll.Y + height) / TileHeight);
            for (int row = top; row <= bottom; row++)
            {
                for (int column = left; column <= right; column++)
                {
                    int index = layers[0].map[row, column] - tileSet.firstgid;
                    if (index < 0)
                    {
                        continue;
                    }
                    Rectangle source = new Rectangle(index % columns * tileSet.tilewidth,
                        index / columns * tileSet.tileheight, tileSet.tilewidth, tileSet.tileheight);
                    Vector2 position = new Vector2(column * TileWidth - scroll.X, row * TileHeight - scroll.Y);
                    spriteBatch.Draw(tileTexture, position, source, Color.White);
                }
            }
        }
    }
}
