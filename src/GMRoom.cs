/*
 * Holds a room's settings, background layers, views, object instances and tiles as plain
 * properties with public setters, except for the collections. The constructor fills both
 * eight-slot arrays, so code that reads Parallaxs or Views never meets a null slot. Defaults such
 * as a 16 by 16 snap, a speed of 30 and an empty caption and creation code give each new room
 * usable values before anything is read into it.
 */
using System.Collections.Generic;

namespace OcarinaRoomEditor {
    /// <summary>
    /// A room of a project. A new one holds what a new room gets, so that it can be written as it
    /// stands: eight backgrounds, eight views and no instances or tiles.
    /// </summary>
    public class GMRoom {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; }
        public int Height { get; set; }
        public int SnapX { get; set; } = 16;
        public int SnapY { get; set; } = 16;
        public bool IsometricGrid { get; set; }
        public int Speed { get; set; } = 30;
        public bool Persistent { get; set; }
        public int BackgroundColor { get; set; }
        public bool DrawBackgroundColor { get; set; }
        public string CreationCode { get; set; } = "";
        /// <summary>
        /// Always eight slots with no setter: the array cannot be replaced, so its entries are
        /// changed in place.
        /// </summary>
        public GMParallax[] Parallaxs { get; } = new GMParallax[8];
        public bool EnableViews { get; set; }
        public GMView[] Views { get; } = new GMView[8];
        public List<GMInstance> Instances { get; } = new List<GMInstance>();
        /// <summary>
        /// Unlike Instances, this list has a setter, so the whole tile list can be swapped for
        /// another list at once.
        /// </summary>
        public List<GMTile> Tiles { get; set; } = new List<GMTile>();
        public bool RememberWindowSize { get; set; }
        public int EditorWidth { get; set; }
        public int EditorHeight { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowObjects { get; set; }
        public bool ShowTiles { get; set; }
        public bool ShowBackgrounds { get; set; }
        public bool ShowForegrounds { get; set; }
        public bool ShowViews { get; set; }
        public bool DeleteUnderlyingObjects { get; set; }
        public bool DeleteUnderlyingTiles { get; set; }
        public int TileWidth { get; set; }
        public int TileHeight { get; set; }
        public int HorizontalSeperation { get; set; }
        public int VerticalSeperation { get; set; }
        public int HorizontalOffset { get; set; }
        public int VerticalOffset { get; set; }
        public int CurrentTab { get; set; }
        public int ScrollBarX { get; set; }
        public int ScrollBarY { get; set; }

        /// <summary>
        /// Puts a default object in each of the eight slots of both arrays, so no layer or view
        /// starts out null.
        /// </summary>
        public GMRoom() {
            for (int i = 0; i < 8; i++) {
                Parallaxs[i] = new GMParallax();
                Views[i] = new GMView();
            }
        }
    }
}
