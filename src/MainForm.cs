using System.Drawing;
using System.Windows.Forms;

namespace OcarinaRoomEditor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The room being edited, which the export writes into a project.
        /// </summary>
        public static Room LoadedRoom;

        public MainForm()
        {
            InitializeComponent();
            LoadedRoom = new Room( 640, 480 );
            DrawRoom();
        }

        /// <summary>
        /// Shows the room in the room panel.
        /// </summary>
        private void DrawRoom()
        {
            Bitmap view = new Bitmap( LoadedRoom.Width, LoadedRoom.Height );
            using ( Graphics g = Graphics.FromImage( view ) )
            {
                g.Clear( LoadedRoom.RoomColor );
            }
            roomPanel.Image = view;
        }
    }
}
