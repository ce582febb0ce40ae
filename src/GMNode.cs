using System.Windows.Forms;

namespace OcarinaRoomEditor {
    /// <summary>
    /// One entry of a project's resource tree. Its Name is the name stored in the file.
    /// </summary>
    public class GMNode : TreeNode {
        public int NodeType { get; set; }
        public int ResourceType { get; set; }
        public int ResourceIndex { get; set; }
        public int ChildCount { get; set; }
    }
}
