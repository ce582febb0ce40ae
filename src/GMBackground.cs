using System.Drawing;

namespace OcarinaRoomEditor {
    /// <summary>
    /// A background of a project, as GMProject lists it for use as a tileset.
    /// </summary>
    public class GMBackground {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool UseAsTileset { get; set; }
        public Bitmap Image { get; set; }
    }
}
