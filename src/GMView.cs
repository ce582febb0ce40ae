/*
 * Holds one view's settings. A new view is disabled, and its ObjectToFollow starts at -1.
 */
namespace OcarinaRoomEditor {
    /// <summary>
    /// One of the eight views of a room.
    /// </summary>
    public class GMView {
        public bool Enabled { get; set; }
        public int ViewX { get; set; }
        public int ViewY { get; set; }
        /// <summary>
        /// The view and the port both default to 640 by 480, so a new view maps its area onto the
        /// port at a scale of one.
        /// </summary>
        public int ViewWidth { get; set; } = 640;
        public int ViewHeight { get; set; } = 480;
        public int PortX { get; set; }
        public int PortY { get; set; }
        public int PortWidth { get; set; } = 640;
        public int PortHeight { get; set; } = 480;
        public int HorizontalBorder { get; set; }
        public int VerticalBorder { get; set; }
        public int HorizontalSpeed { get; set; }
        public int VerticalSpeed { get; set; }
        public int ObjectToFollow { get; set; } = -1;
    }
}
