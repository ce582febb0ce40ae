using System;
using System.Collections.Generic;
using System.Drawing;

namespace OcarinaRoomEditor
{
    /// <summary>
    /// The room being edited: its size in pixels, its color, the tileset its tiles come from, a
    /// lower and an upper layer of tile numbers on a 16-pixel grid, and its shapes.
    /// </summary>
    [Serializable()]
    public class Room
    {
        /// <summary>
        /// The tile number of an empty cell.
        /// </summary>
        public const int Empty = -1;

        public int Width { get; }
        public int Height { get; }
        public Color RoomColor { get; set; }
        public Bitmap Tileset { get; set; }
        /// <summary>
        /// Tile numbers by column, then row. Tile n of the tileset counts its 16x16 cells left to
        /// right, then top to bottom.
        /// </summary>
        public int[,] LowerLayer { get; }
        public int[,] UpperLayer { get; }
        public List<Shape> Shapes { get; }

        /// <summary>
        /// Constructs an empty room of the specified size in pixels, which are multiples of 16.
        /// </summary>
        public Room( int width, int height )
        {
            Width = width;
            Height = height;
            RoomColor = Color.Black;
            LowerLayer = new int[width / 16, height / 16];
            UpperLayer = new int[width / 16, height / 16];
            for ( int x = 0; x < width / 16; x++ )
            {
                for ( int y = 0; y < height / 16; y++ )
                {
                    LowerLayer[x, y] = Empty;
                    UpperLayer[x, y] = Empty;
                }
            }
            Shapes = new List<Shape>();
        }

        /// <summary>
        /// Returns one tile for each filled cell, the lower layer first, then the upper, with ids
        /// counting on from lastTileId.
        /// </summary>
        public List<GMTile> GetGMTiles( int lastTileId, int backgroundId, int lowerDepth, int upperDepth )
        {
            List<GMTile> tiles = new List<GMTile>();
            AddTiles( tiles, LowerLayer, lastTileId, backgroundId, lowerDepth );
            AddTiles( tiles, UpperLayer, lastTileId, backgroundId, upperDepth );
            return tiles;
        }

        /// <summary>
        /// The pixel position of a tile in the tileset.
        /// </summary>
        public Point TilePosition( int tile )
        {
            int columns = Tileset.Width / 16;
            return new Point( tile % columns * 16, tile / columns * 16 );
        }

        private void AddTiles( List<GMTile> tiles, int[,] layer, int lastTileId, int backgroundId, int depth )
        {
            for ( int y = 0; y < layer.GetLength( 1 ); y++ )
            {
                for ( int x = 0; x < layer.GetLength( 0 ); x++ )
                {
                    if ( layer[x, y] != Empty )
                    {
                        Point position = TilePosition( layer[x, y] );
                        GMTile tile = new GMTile();
                        tile.X = x * 16;
                        tile.Y = y * 16;
                        tile.Width = 16;
                        tile.Height = 16;
                        tile.BackgroundId = backgroundId;
                        tile.BackgroundX = position.X;
                        tile.BackgroundY = position.Y;
                        tile.Depth = depth;
                        tile.Id = lastTileId + tiles.Count + 1;
                        tiles.Add( tile );
                    }
                }
            }
        }
    }
}
