using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace OcarinaRoomEditor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The room being edited, which the export writes into a project.
        /// </summary>
        public static Room LoadedRoom;

        /// <summary>
        /// The tile that painting puts into a cell.
        /// </summary>
        private int _tile;

        /// <summary>
        /// The shape that a drag on the room is drawing, or null.
        /// </summary>
        private Shape _shape;

        public MainForm()
        {
            InitializeComponent();
            modeBox.SelectedIndex = 0;
            layerBox.SelectedIndex = 0;
            ShowRoom( new Room( (int)widthBox.Value, (int)heightBox.Value ) );
        }

        /// <summary>
        /// Makes a room the loaded room and shows it, its tileset and its shapes.
        /// </summary>
        private void ShowRoom( Room room )
        {
            LoadedRoom = room;
            shapeList.Items.Clear();
            shapeList.Items.AddRange( room.Shapes.ToArray() );
            ShowTileset();
            DrawRoom();
        }

        /// <summary>
        /// Shows the tileset in the tileset panel with the picked tile outlined.
        /// </summary>
        private void ShowTileset()
        {
            if ( LoadedRoom.Tileset == null )
            {
                tilesetPanel.Image = null;
                return;
            }
            Bitmap view = new Bitmap( LoadedRoom.Tileset );
            using ( Graphics g = Graphics.FromImage( view ) )
            {
                Point position = LoadedRoom.TilePosition( _tile );
                g.DrawRectangle( Pens.White, position.X, position.Y, 15, 15 );
                g.DrawRectangle( Pens.Black, position.X + 1, position.Y + 1, 13, 13 );
            }
            tilesetPanel.Image = view;
        }

        /// <summary>
        /// Shows the room in the room panel: its color, the lower layer, the upper layer, then the
        /// shapes' outlines.
        /// </summary>
        private void DrawRoom()
        {
            Bitmap view = new Bitmap( LoadedRoom.Width, LoadedRoom.Height );
            using ( Graphics g = Graphics.FromImage( view ) )
            {
                g.Clear( LoadedRoom.RoomColor );
                DrawLayer( g, LoadedRoom.LowerLayer );
                DrawLayer( g, LoadedRoom.UpperLayer );
                foreach ( Shape shape in LoadedRoom.Shapes )
                {
                    g.DrawPolygon( Pens.Red, shape.Points );
                }
            }
            // A drag redraws the room at every move, so the view it replaces goes at once.
            Bitmap old = roomPanel.Image;
            roomPanel.Image = view;
            if ( old != null )
            {
                old.Dispose();
            }
        }

        private void DrawLayer( Graphics g, int[,] layer )
        {
            for ( int x = 0; x < layer.GetLength( 0 ); x++ )
            {
                for ( int y = 0; y < layer.GetLength( 1 ); y++ )
                {
                    if ( layer[x, y] != Room.Empty )
                    {
                        Point position = LoadedRoom.TilePosition( layer[x, y] );
                        g.DrawImage( LoadedRoom.Tileset, new Rectangle( x * 16, y * 16, 16, 16 ),
                            new Rectangle( position, new Size( 16, 16 ) ), GraphicsUnit.Pixel );
                    }
                }
            }
        }

        /// <summary>
        /// Maps a point on a panel to a pixel of its image, through the scroll position and, when
        /// magnified, the 2x scale. This matches how ImagePanel.OnPaint draws.
        /// </summary>
        private static Point ToImage( ImagePanel panel, Point location )
        {
            Point scroll = new Point( -panel.AutoScrollPosition.X, -panel.AutoScrollPosition.Y );
            if ( panel.Magnify )
            {
                return new Point( scroll.X / 2 + location.X / 2, scroll.Y / 2 + location.Y / 2 );
            }
            return new Point( scroll.X + location.X, scroll.Y + location.Y );
        }

        /// <summary>
        /// The grid point nearest to a pixel.
        /// </summary>
        private static Point ToGrid( Point point )
        {
            return new Point( ( point.X + 8 ) / 16 * 16, ( point.Y + 8 ) / 16 * 16 );
        }

        private void tilesetPanel_MouseDown( object sender, MouseEventArgs e )
        {
            Point point = ToImage( tilesetPanel, e.Location );
            if ( LoadedRoom.Tileset != null && point.X < LoadedRoom.Tileset.Width / 16 * 16 && point.Y < LoadedRoom.Tileset.Height / 16 * 16 )
            {
                _tile = point.Y / 16 * ( LoadedRoom.Tileset.Width / 16 ) + point.X / 16;
                ShowTileset();
            }
        }

        private void roomPanel_MouseDown( object sender, MouseEventArgs e )
        {
            Point point = ToImage( roomPanel, e.Location );
            if ( modeBox.SelectedIndex == 0 )
            {
                PaintCell( point, e.Button );
            }
            else if ( e.Button == MouseButtons.Left )
            {
                // The draw modes after Tiles follow the order of ShapeType.
                _shape = new Shape( (ShapeType)( modeBox.SelectedIndex - 1 ) );
                _shape.Points[0] = ToGrid( point );
                _shape.ResetShape();
                LoadedRoom.Shapes.Add( _shape );
                shapeList.Items.Add( _shape );
                DrawRoom();
            }
        }

        private void roomPanel_MouseMove( object sender, MouseEventArgs e )
        {
            Point point = ToImage( roomPanel, e.Location );
            if ( modeBox.SelectedIndex == 0 )
            {
                PaintCell( point, e.Button );
            }
            else if ( _shape != null && e.Button == MouseButtons.Left )
            {
                _shape.Points[2] = ToGrid( point );
                _shape.TranslateShape();
                // Setting the item again makes the list show its new text.
                shapeList.Items[shapeList.Items.Count - 1] = _shape;
                DrawRoom();
            }
        }

        private void roomPanel_MouseUp( object sender, MouseEventArgs e )
        {
            _shape = null;
        }

        /// <summary>
        /// A left button puts the picked tile into the cell under a pixel of the current layer, and
        /// a right button empties it.
        /// </summary>
        private void PaintCell( Point point, MouseButtons button )
        {
            int x = point.X / 16;
            int y = point.Y / 16;
            if ( LoadedRoom.Tileset == null || x >= LoadedRoom.Width / 16 || y >= LoadedRoom.Height / 16
                || ( button != MouseButtons.Left && button != MouseButtons.Right ) )
            {
                return;
            }
            int[,] layer = layerBox.SelectedIndex == 0 ? LoadedRoom.LowerLayer : LoadedRoom.UpperLayer;
            int tile = button == MouseButtons.Left ? _tile : Room.Empty;
            // A drag moves many times within one cell; only a change is drawn.
            if ( layer[x, y] != tile )
            {
                layer[x, y] = tile;
                DrawRoom();
            }
        }

        private void resetButton_Click( object sender, EventArgs e )
        {
            Shape shape = shapeList.SelectedItem as Shape;
            if ( shape != null )
            {
                shape.ResetShape();
                shapeList.Items[shapeList.SelectedIndex] = shape;
                DrawRoom();
            }
        }

        private void colorButton_Click( object sender, EventArgs e )
        {
            using ( ColorDialog dialog = new ColorDialog() )
            {
                dialog.Color = LoadedRoom.RoomColor;
                if ( dialog.ShowDialog( this ) == DialogResult.OK )
                {
                    LoadedRoom.RoomColor = dialog.Color;
                    DrawRoom();
                }
            }
        }

        private void newRoomMenuItem_Click( object sender, EventArgs e )
        {
            Room room = new Room( (int)widthBox.Value / 16 * 16, (int)heightBox.Value / 16 * 16 );
            room.Tileset = LoadedRoom.Tileset;
            ShowRoom( room );
        }

        private void openTilesetMenuItem_Click( object sender, EventArgs e )
        {
            using ( OpenFileDialog dialog = new OpenFileDialog() )
            {
                dialog.Filter = "Images (*.png;*.bmp;*.gif)|*.png;*.bmp;*.gif";
                if ( dialog.ShowDialog( this ) == DialogResult.OK )
                {
                    // A copy, so that the file is not held open.
                    using ( Bitmap file = new Bitmap( dialog.FileName ) )
                    {
                        LoadedRoom.Tileset = new Bitmap( file );
                    }
                    _tile = 0;
                    ShowTileset();
                    DrawRoom();
                }
            }
        }

        private void openRoomMenuItem_Click( object sender, EventArgs e )
        {
            using ( OpenFileDialog dialog = new OpenFileDialog() )
            {
                dialog.Filter = "Rooms (*.room)|*.room";
                if ( dialog.ShowDialog( this ) == DialogResult.OK )
                {
                    OpenRoom( dialog.FileName );
                }
            }
        }

        private void saveRoomMenuItem_Click( object sender, EventArgs e )
        {
            using ( SaveFileDialog dialog = new SaveFileDialog() )
            {
                dialog.Filter = "Rooms (*.room)|*.room";
                if ( dialog.ShowDialog( this ) == DialogResult.OK )
                {
                    SaveRoom( dialog.FileName );
                }
            }
        }

        private void OpenRoom( string path )
        {
            using ( FileStream stream = File.OpenRead( path ) )
            {
                ShowRoom( (Room)new BinaryFormatter().Deserialize( stream ) );
            }
        }

        private void SaveRoom( string path )
        {
            using ( FileStream stream = File.Create( path ) )
            {
                new BinaryFormatter().Serialize( stream, LoadedRoom );
            }
        }

        private void exportMenuItem_Click( object sender, EventArgs e )
        {
            using ( ExportForm exportForm = new ExportForm() )
            {
                if ( exportForm.OpenProject() )
                {
                    exportForm.ShowDialog( this );
                }
            }
        }

        private void exitMenuItem_Click( object sender, EventArgs e )
        {
            Close();
        }

        private void checkerboardMenuItem_CheckedChanged( object sender, EventArgs e )
        {
            tilesetPanel.CheckerBoard = checkerboardMenuItem.Checked;
            roomPanel.CheckerBoard = checkerboardMenuItem.Checked;
        }

        private void magnifyMenuItem_CheckedChanged( object sender, EventArgs e )
        {
            tilesetPanel.Magnify = magnifyMenuItem.Checked;
            roomPanel.Magnify = magnifyMenuItem.Checked;
        }
    }
}
