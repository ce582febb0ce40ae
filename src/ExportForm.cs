using System;
using System.IO;
using System.Windows.Forms;

namespace OcarinaRoomEditor
{
    /// <summary>
    /// Exports the loaded room's tiles into a project, over a room that is picked in the project's
    /// tree or as a new room.
    /// </summary>
    public partial class ExportForm : Form
    {
        /// <summary>
        /// The project as read when the window opened, whose tree the export writes.
        /// </summary>
        private GMProject _project;
        private string _path;

        public ExportForm()
        {
            InitializeComponent();
            treeImages.Images.Add( "room.png", Properties.Resources.room );
        }

        /// <summary>
        /// Asks for a project and reads it. Returns false, having said why where GMProject has not,
        /// when there is nothing to export or no project was read.
        /// </summary>
        public bool OpenProject()
        {
            // WriteGMProject takes the id of the last exported tile, so it needs one.
            if ( MainForm.LoadedRoom.GetGMTiles( 0, 0, 0, 0 ).Count == 0 )
            {
                MessageBox.Show( "The room has no tiles to export." );
                return false;
            }
            using ( OpenFileDialog dialog = new OpenFileDialog() )
            {
                dialog.Filter = "Game Maker projects (*.gmk;*.gm6;*.gmd)|*.gmk;*.gm6;*.gmd";
                return dialog.ShowDialog() == DialogResult.OK && ReadProject( dialog.FileName );
            }
        }

        private bool ReadProject( string path )
        {
            _path = path;
            _project = new GMProject();
            if ( !_project.ReadGMProject( path ) )
            {
                return false;
            }
            _project.RootNode.Text = Path.GetFileName( path );
            treeView.Nodes.Add( _project.RootNode );
            _project.RootNode.Expand();
            backgroundList.Items.AddRange( _project.Backgrounds.ToArray() );
            return true;
        }

        private void backgroundList_SelectedIndexChanged( object sender, EventArgs e )
        {
            GMBackground background = backgroundList.SelectedItem as GMBackground;
            backgroundPanel.Image = background == null ? null : background.Image;
        }

        private void exportButton_Click( object sender, EventArgs e )
        {
            // No room has id -1, so the export adds a new room unless a room is selected.
            int roomId = -1;
            GMNode selected = treeView.SelectedNode as GMNode;
            if ( selected != null && selected.NodeType == 3 && selected.ResourceType == 4 )
            {
                roomId = selected.ResourceIndex;
            }
            else
            {
                GMNode node = new GMNode();
                node.NodeType = 3;
                node.ResourceType = 4;
                node.ResourceIndex = _project.LastRoomId;
                node.Name = nameBox.Text;
                node.Text = nameBox.Text;
                foreach ( GMNode top in _project.RootNode.Nodes )
                {
                    if ( top.ResourceType == 4 )
                    {
                        top.Nodes.Add( node );
                        break;
                    }
                }
            }
            GMBackground background = backgroundList.SelectedItem as GMBackground;
            // The reading project's position and swap table are spent, and WriteGMProject reads
            // the file again itself.
            new GMProject().WriteGMProject( _path, _project.RootNode, background == null ? -1 : background.Id, roomId,
                nameBox.Text, (int)lowerDepthBox.Value, (int)upperDepthBox.Value, refactorBox.Checked );
            Close();
        }
    }
}
