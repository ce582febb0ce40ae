namespace OcarinaRoomEditor {
    /// <summary>
    /// One of the eight background layers of a room.
    /// </summary>
    public class GMParallax {
        public bool Visible { get; set; }
        public bool Foreground { get; set; }
        public int BackgroundId { get; set; } = -1;
        public int X { get; set; }
        public int Y { get; set; }
        public bool TileHorizontally { get; set; }
        public bool TileVertically { get; set; }
        public int HorizontalSpeed { get; set; }
        public int VerticalSpeed { get; set; }
        public bool Stretch { get; set; }
    }
}
