/*
 * Both tests start from the same painted room and differ in the project file they write first and
 * in the choice made before export. One names a new room to add; the other picks an existing room
 * to overwrite with renumbering. The tile positions and ids asserted here follow the counting in
 * Room.GetGMTiles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OcarinaRoomEditor;
using Xunit;

/// <summary>
/// Exports MainForm.LoadedRoom through the export window's own handlers, then reads the written
/// project back with a fresh GMProject.
/// </summary>
public class ExportTests
{
    private static GMTile Tile( int id )
    {
        return new GMTile { X = 16, Y = 16, Width = 16, Height = 16, Depth = 5, Id = id };
    }

    /// <summary>
    /// Paints a 64x32 room as the window does: tile 5 on the lower layer, tile 11 on the upper.
    /// </summary>
    private static void LoadPaintedRoom()
    {
        // The 64x48 tileset is four 16-pixel columns wide, so tile 5 lies at (16, 16) and tile 11
        // at (48, 32). Cell [1, 0] lands at pixel (16, 0) and cell [2, 1] at (32, 16).
        Room room = new Room( 64, 32 );
        room.Tileset = new Bitmap( 64, 48 );
        room.RoomColor = Color.FromArgb( 0x10, 0x20, 0x30 );
        room.LowerLayer[1, 0] = 5;
        room.UpperLayer[2, 1] = 11;
        MainForm.LoadedRoom = room;
    }

    private static void Export( string path, Action<ExportForm, GMNode> choose )
    {
        using ( ExportForm form = new ExportForm() )
        {
            Assert.True( (bool)Private.Call( form, "ReadProject", path ) );
            // Index 0 is the first listed background. In the first test that is the tileset at
            // array position 1, which is why the exported tiles carry BackgroundId 1.
            Private.Field<ListBox>( form, "backgroundList" ).SelectedIndex = 0;
            choose( form, (GMNode)Private.Field<GMProject>( form, "_project" ).RootNode.Nodes[ProjectFile.RoomsNode] );
            // Calling OnClick raises the button's Click event, so the export handler runs as it
            // would for a user's click.
            Private.Call( Private.Field<Button>( form, "exportButton" ), "OnClick", EventArgs.Empty );
        }
    }

    private static GMProject Read( string path )
    {
        GMProject project = new GMProject();
        Assert.True( project.ReadGMProject( path ) );
        return project;
    }

    private static List<GMRoom> Rooms( GMProject project )
    {
        return Private.Field<List<GMRoom>>( project, "_rooms" );
    }

    [Fact]
    public void ExportAsANewRoomTakesTheSlotAfterAMissingOne()
    {
        string path = GMProjectTests.TempFile();
        ProjectFile.Write( path, 600, new[] { null, GMProjectTests.Background( "tiles", true, 64 ) },
            new[] { GMProjectTests.ProjectRoom( 0, "first", Tile( 10000003 ) ), null }, 10000003 );
        LoadPaintedRoom();

        Export( path, ( form, rooms ) => Private.Field<TextBox>( form, "nameBox" ).Text = "added" );

        GMProject project = Read( path );
        // New tile ids count on from the file's last id 10000003, so the two painted tiles get
        // 10000004 and 10000005. The project's last id ends at the higher of them, and the
        // existing room keeps 10000003.
        Assert.Equal( 3, project.LastRoomId );
        Assert.Equal( 10000005, Private.Field<int>( project, "_lastTileId" ) );
        GMRoom first = Rooms( project )[0];
        Assert.Equal( 10000003, Assert.Single( first.Tiles ).Id );
        GMRoom added = Rooms( project )[1];
        // 0x302010 holds the room color's red 0x10 in the low byte and its blue 0x30 in the high
        // byte.
        Assert.Equal( new object[] { 2, "added", 64, 32, 0x302010 }, new object[] { added.Id, added.Name, added.Width, added.Height, added.BackgroundColor } );
        Assert.Equal( 2, added.Tiles.Count );
        Assert.Equal( new[] { 16, 0, 1, 16, 16, 1000000, 10000004 },
            new[] { added.Tiles[0].X, added.Tiles[0].Y, added.Tiles[0].BackgroundId, added.Tiles[0].BackgroundX, added.Tiles[0].BackgroundY, added.Tiles[0].Depth, added.Tiles[0].Id } );
        Assert.Equal( new[] { 32, 16, 48, 32, 0, 10000005 },
            new[] { added.Tiles[1].X, added.Tiles[1].Y, added.Tiles[1].BackgroundX, added.Tiles[1].BackgroundY, added.Tiles[1].Depth, added.Tiles[1].Id } );
        GMNode node = (GMNode)project.RootNode.Nodes[ProjectFile.RoomsNode].Nodes[1];
        Assert.Equal( new object[] { "added", 3, 4, 2 }, new object[] { node.Name, node.NodeType, node.ResourceType, node.ResourceIndex } );
        File.Delete( path );
    }

    [Fact]
    public void OverwritingWithRenumberingReencodesAndRenumbersEveryRoom()
    {
        string path = GMProjectTests.TempFile();
        ProjectFile.Write( path, 701, new[] { GMProjectTests.Background( "tiles", true, 64 ) },
            new[] { GMProjectTests.ProjectRoom( 0, "first", Tile( 10000050 ) ), GMProjectTests.ProjectRoom( 1, "second", Tile( 10000060 ), Tile( 10000070 ) ) },
            10000070 );
        LoadPaintedRoom();

        Export( path, ( form, rooms ) =>
        {
            // Selecting the first room's node makes the export overwrite that room, so the rooms
            // node still has two children afterwards.
            Private.Field<TreeView>( form, "treeView" ).SelectedNode = rooms.Nodes[0];
            Private.Field<CheckBox>( form, "refactorBox" ).Checked = true;
        } );

        byte[] data = File.ReadAllBytes( path );
        Assert.InRange( BitConverter.ToInt32( data, 16 + 4 * BitConverter.ToInt32( data, 8 ) ), 3328, 28927 );
        GMProject project = Read( path );
        Assert.Equal( 2, project.LastRoomId );
        GMRoom first = Rooms( project )[0];
        // The overwritten room keeps its name, caption and speed from the file but takes the
        // painted room's 64x32 size.
        Assert.Equal( new object[] { "first", "Kept", 45, 64, 32 }, new object[] { first.Name, first.Caption, first.Speed, first.Width, first.Height } );
        Assert.Equal( new[] { 1000000, 0 }, first.Tiles.ConvertAll( tile => tile.Depth ) );
        // With renumbering, every tile gets a new id counting from 10000001 in room order. The
        // second room's tiles therefore follow the first room's, although their old ids were
        // larger.
        Assert.Equal( new[] { 10000001, 10000002 }, first.Tiles.ConvertAll( tile => tile.Id ) );
        Assert.Equal( new[] { 10000003, 10000004 }, Rooms( project )[1].Tiles.ConvertAll( tile => tile.Id ) );
        Assert.Equal( 2, project.RootNode.Nodes[ProjectFile.RoomsNode].Nodes.Count );
        File.Delete( path );
    }
}
