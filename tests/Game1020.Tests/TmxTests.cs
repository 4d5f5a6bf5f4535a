/*
 * Checks Tmx on a 6 by 3 level: the sizes, the gids read from both layers, zero off the map, and
 * that Draw puts layer 0 at the scrolled place. Each script makes its own Tmx and runs at the
 * first update.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using tmxCode;
using Xunit;

namespace Game1020.Tests
{
    public class TmxTests
    {
        /// <summary>
        /// Row 2 gives layer 0 the gids 1, 2, 1; 'P' at (0, 0) and 'h' at (3, 1) give layer 1 the
        /// gids 100 and 3.
        /// </summary>
        static readonly string Root = Play.Level("tmx",
            "P.....",
            "...h..",
            "#=#...");

        [Fact]
        public void ReadsSizesAndTheGidsOfBothLayers()
        {
            Play.Run(Root, game => Read(game));
        }

        static IEnumerable Read(Game1 game)
        {
            Tmx tmx = new Tmx(game.Content, "Map/Map1");
            Assert.Equal(new[] { 6, 3, 32, 32 }, new[] { tmx.MapWidth, tmx.MapHeight, tmx.TileWidth, tmx.TileHeight });
            Assert.Equal(Vector2.Zero, tmx.scroll);
            // Pixel (63, 95) is the last of tile (1, 2), gid 2; pixel (96, 64) is the first of
            // tile (3, 2), which is empty.
            Assert.Equal(new[] { 1, 2, 1, 0, 0 }, new[] { tmx.GetChip(0, 64), tmx.GetChip(63, 95), tmx.GetChip(64, 64),
                tmx.GetChip(96, 64), tmx.GetChip(0, 0) });
            Assert.Equal(new[] { 100, 3, 0 }, new[] { tmx.GetChip(31, 31, 1), tmx.GetChip(100, 40, 1), tmx.GetChip(0, 64, 1) });
            // 192 and 96 are the map's width and height in pixels, the first points past it.
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { tmx.GetChip(-1, 64), tmx.GetChip(0, -1), tmx.GetChip(192, 64), tmx.GetChip(0, 96) });
            yield break;
        }

        [Fact]
        public void DrawsLayerZeroMovedByScroll()
        {
            Play.Run(Root, game => Draw(game));
        }

        static IEnumerable Draw(Game1 game)
        {
            Tmx tmx = new Tmx(game.Content, "Map/Map1");
            tmx.scroll = new Vector2(32, 0);
            Color[] pixels = new Color[800 * 480];
            using (RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 800, 480))
            using (SpriteBatch spriteBatch = new SpriteBatch(game.GraphicsDevice))
            {
                game.GraphicsDevice.SetRenderTarget(target);
                game.GraphicsDevice.Clear(Color.Transparent);
                spriteBatch.Begin();
                tmx.Draw(800, 480, spriteBatch);
                spriteBatch.End();
                game.GraphicsDevice.SetRenderTarget(null);
                target.GetData(pixels);
            }
            // The ground tiles at columns 1 and 2 land at x 0 to 63; layer 1 draws nothing.
            Assert.Equal(255, pixels[70 * 800 + 0].A);
            Assert.Equal(255, pixels[70 * 800 + 63].A);
            Assert.Equal(0, pixels[70 * 800 + 64].A);
            // x 70 plus the scroll of 32 is column 3, and y 40 is row 1, where the layer-1 heart
            // mark is.
            Assert.Equal(0, pixels[40 * 800 + 70].A);
            yield break;
        }
    }
}
