/*
 * Each test builds a fresh MainForm, whose constructor replaces the static MainForm.LoadedRoom.
 * The test then feeds the form mouse events or private calls and checks that static room. Mouse
 * calls a panel's protected OnMouse methods, so the form's panel handlers receive the events, and
 * the coordinates pass through ToImage, PaintCell and ToGrid as real input would.
 */
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using OcarinaRoomEditor;
using Xunit;

/// <summary>
/// Drives the main window through its own handlers, as a user's clicks reach them.
/// </summary>
public class MainFormTests
{
    private static void Mouse( MainForm form, string panel, string handler, MouseButtons button, int x, int y )
    {
        Private.Call( Private.Field<ImagePanel>( form, panel ), handler, new MouseEventArgs( button, 1, x, y, 0 ) );
    }

    private static void Click( MainForm form, string panel, MouseButtons button, int x, int y )
    {
        Mouse( form, panel, "OnMouseDown", button, x, y );
        Mouse( form, panel, "OnMouseUp", button, x, y );
    }

    [Fact]
    public void PaintingOnBothLayersReachesTheRoomAndItsTiles()
    {
        using ( MainForm form = new MainForm() )
        {
            MainForm.LoadedRoom.Tileset = new Bitmap( 64, 48 );
            // The 64x48 tileset is four tiles wide, so pixel (20, 20) picks tile 1 * 4 + 1 = 5,
            // and (60, 40) later picks 2 * 4 + 3 = 11.
            Click( form, "tilesetPanel", MouseButtons.Left, 20, 20 );
            Click( form, "roomPanel", MouseButtons.Left, 40, 20 );
            Private.Field<ComboBox>( form, "layerBox" ).SelectedIndex = 1;
            Click( form, "tilesetPanel", MouseButtons.Left, 60, 40 );
            // The press at (5, 50) fills upper cell (0, 3) and the move to (21, 50) fills (1, 3).
            // The right click then empties (1, 3) again.
            Mouse( form, "roomPanel", "OnMouseDown", MouseButtons.Left, 5, 50 );
            Mouse( form, "roomPanel", "OnMouseMove", MouseButtons.Left, 21, 50 );
            Click( form, "roomPanel", MouseButtons.Right, 21, 50 );
            Private.Field<ToolStripMenuItem>( form, "magnifyMenuItem" ).Checked = true;
            // With magnify on, ToImage halves (100, 70) to pixel (50, 35), which is cell (3, 2).
            Click( form, "roomPanel", MouseButtons.Left, 100, 70 );

            Room room = MainForm.LoadedRoom;
            Assert.Equal( 5, room.LowerLayer[2, 1] );
            Assert.Equal( 11, room.UpperLayer[0, 3] );
            Assert.Equal( Room.Empty, room.UpperLayer[1, 3] );
            Assert.Equal( 11, room.UpperLayer[3, 2] );
            var tiles = room.GetGMTiles( 10000005, 3, 1000000, 0 );
            Assert.Equal( 3, tiles.Count );
            // Tile 5 sits at (16, 16) in the tileset, and ids count on from 10000005, so the
            // lower-layer tile gets 10000006.
            Assert.Equal( new[] { 32, 16, 16, 16, 16, 16, 1000000, 10000006, 3 },
                new[] { tiles[0].X, tiles[0].Y, tiles[0].BackgroundX, tiles[0].BackgroundY, tiles[0].Width, tiles[0].Height, tiles[0].Depth, tiles[0].Id, tiles[0].BackgroundId } );
            // The upper layer follows, row by row: the magnified click's cell comes before the other.
            Assert.Equal( new[] { 48, 32, 48, 32, 0, 10000007 }, new[] { tiles[1].X, tiles[1].Y, tiles[1].BackgroundX, tiles[1].BackgroundY, tiles[1].Depth, tiles[1].Id } );
            Assert.Equal( new[] { 0, 48, 10000008 }, new[] { tiles[2].X, tiles[2].Y, tiles[2].Id } );
        }
    }

    [Fact]
    public void DraggingOnTheRoomDrawsAShapeOnTheGrid()
    {
        using ( MainForm form = new MainForm() )
        {
            Private.Field<ComboBox>( form, "modeBox" ).SelectedIndex = 1;
            // ToGrid rounds (37, 21) to the nearest grid point: (37 + 8) / 16 * 16 = 32 and (21 +
            // 8) / 16 * 16 = 16. The move's (83, 70) likewise becomes (80, 64).
            Mouse( form, "roomPanel", "OnMouseDown", MouseButtons.Left, 37, 21 );
            Mouse( form, "roomPanel", "OnMouseMove", MouseButtons.Left, 83, 70 );
            Mouse( form, "roomPanel", "OnMouseUp", MouseButtons.Left, 83, 70 );
            // This move comes after MouseUp and has no button pressed, so the shape must stay as
            // the drag left it.
            Mouse( form, "roomPanel", "OnMouseMove", MouseButtons.None, 200, 200 );

            Shape shape = Assert.Single( MainForm.LoadedRoom.Shapes );
            Assert.Equal( "Rectangle: 32, 16, 80, 64", shape.ToString() );
            Assert.Equal( new Point( 32, 64 ), shape.Points[3] );
            Assert.Same( shape, Assert.Single( Private.Field<ListBox>( form, "shapeList" ).Items.Cast<object>() ) );
        }
    }

    [Fact]
    public void SavingThenOpeningGivesBackTheSameRoom()
    {
        string path = GMProjectTests.TempFile();
        Room saved;
        using ( MainForm form = new MainForm() )
        {
            saved = MainForm.LoadedRoom;
            saved.RoomColor = Color.FromArgb( 16, 32, 48 );
            saved.Tileset = new Bitmap( 32, 16 );
            saved.Tileset.SetPixel( 20, 3, Color.Red );
            saved.LowerLayer[1, 2] = 1;
            // Tile 0 is a real tile, unlike Room.Empty, so the round trip must keep this cell
            // distinct from the untouched ones.
            saved.UpperLayer[3, 4] = 0;
            saved.Shapes.Add( new Shape( ShapeType.Triangle ) );
            Private.Call( form, "SaveRoom", path );
        }
        using ( MainForm form = new MainForm() )
        {
            // OpenRoom replaces the room that this form's constructor loaded, and the shape list
            // must then show only the opened room's single shape.
            Private.Call( form, "OpenRoom", path );

            Room opened = MainForm.LoadedRoom;
            Assert.Equal( new Size( saved.Width, saved.Height ), new Size( opened.Width, opened.Height ) );
            Assert.Equal( saved.RoomColor, opened.RoomColor );
            Assert.Equal( Color.Red.ToArgb(), opened.Tileset.GetPixel( 20, 3 ).ToArgb() );
            Assert.Equal( saved.LowerLayer, opened.LowerLayer );
            Assert.Equal( saved.UpperLayer, opened.UpperLayer );
            Assert.Equal( saved.Shapes[0].Points, Assert.Single( opened.Shapes ).Points );
            Assert.Single( Private.Field<ListBox>( form, "shapeList" ).Items );
        }
        File.Delete( path );
    }
}
