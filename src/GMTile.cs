namespace OcarinaRoomEditor {
    /// <summary>
    /// A tile of a room: the part of a background drawn at a position and depth.
    /// </summary>
    public class GMTile {
        public int X { get; set; }
        public int Y { get; set; }
        public int BackgroundId { get; set; }
        public int BackgroundX { get; set; }
        public int BackgroundY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Depth { get; set; }
        public int Id { get; set; }
        public bool Locked { get; set; }
    }
}
