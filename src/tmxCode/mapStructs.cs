/*
 * Plain data holders for a map in the TMX format: a tile set, an image, a layer grid, a placed
 * object and four corner gids. Each string constant holds the TMX attribute name that matches the
 * field beside it. All are structs, so each assignment copies the value.
 */
using Microsoft.Xna.Framework;

namespace tmxCode
{
    internal struct TileSet
    {
        public const string Firstgid = "firstgid";
        public const string Name = "name";
        public const string Tilewidth = "tilewidth";
        public const string Tileheight = "tileheight";

        public int tilewidth;
        public int tileheight;
        /// <summary>
        /// In TMX, this is the global tile ID given to the set's first tile.
        /// </summary>
        public int firstgid;
        public string name;

        public TileSet (int _tileWidth, int _tileHeight, int _firstGid, string _name)
        {
            tilewidth = _tileWidth;
            tileheight = _tileHeight;
            firstgid = _firstGid;
            name = _name;
        }
    }

    internal struct Image
    {
        public const string Source = "source";
        public const string Width = "width";
        public const string Height = "height";

        public string source;
        public int width;
        public int height;

        public Image(string _source, int _width, int _height)
        {
            source = _source;
            width = _width;
            height = _height;
        }
    }

    internal struct Layer
    {
        public const string Width = "width";
        public const string Height = "height";

        public int width;
        public int height;
        /// <summary>
        /// map is indexed [row, column], that is [y, x], as MapSizeSet allocates it.
        /// </summary>
        public string mapStr;
        public int[,] map;

        /// <summary>
        /// Must be called after width and height are set. It allocates a new zero-filled grid and
        /// drops any earlier one. Because Layer is a struct, calling this on a copy changes only
        /// that copy.
        /// </summary>
        public void MapSizeSet()
        {
            map = new int[height, width];
        }
    }

    internal struct ObjectArray
    {
        public const string Gid = "gid";
        public const string X = "x";
        public const string Y = "y";

        public Vector2 pos;
        public int gid;

        /// <summary>
        /// The integer x and y become the float components of pos.
        /// </summary>
        public void SetData(int _gid, int _x, int _y)
        {
            gid = _gid;
            pos.X = _x;
            pos.Y = _y;
        }
    }

    internal struct Hit4Gid
    {
        public int LeftTop;
        public int RightTop;
        public int LeftBottom;
        public int RightBottom;

        /// <summary>
        /// Parameters are assigned in a different order from the list, but each goes to the field
        /// of the same name, so the order of the arguments is what counts.
        /// </summary>
        public Hit4Gid(int LeftTop, int RightTop, int LeftBottom, int RightBottom)
        {
            this.LeftTop = LeftTop;
            this.LeftBottom = LeftBottom;
            this.RightTop = RightTop;
            this.RightBottom = RightBottom;
        }
    }
}
