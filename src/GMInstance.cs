namespace OcarinaRoomEditor {
    /// <summary>
    /// An object instance placed in a room.
    /// </summary>
    public class GMInstance {
        public int X { get; set; }
        public int Y { get; set; }
        public int ObjectId { get; set; }
        public int Id { get; set; }
        public string CreationCode { get; set; }
        public bool Locked { get; set; }
    }
}
