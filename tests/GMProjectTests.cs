/*
 * Builds the project fixtures that ExportTests also uses and checks what GMProject reads back from
 * a written file. Only backgrounds marked as tilesets are listed, with their pixels intact, and
 * each room appears as a node in the resource tree.
 */
using System.Drawing;
using System.IO;
using OcarinaRoomEditor;
using Xunit;

public class GMProjectTests
{
    internal static string TempFile()
    {
        return Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
    }

    internal static GMBackground Background( string name, bool tileset, int width )
    {
        Bitmap image = new Bitmap( width, 32 );
        // One coloured pixel lets a test confirm that the image data, not only its size, survives
        // writing and reading.
        image.SetPixel( 17, 1, Color.Red );
        return new GMBackground { Name = name, UseAsTileset = tileset, Image = image };
    }

    internal static GMRoom ProjectRoom( int id, string name, params GMTile[] tiles )
    {
        GMRoom room = new GMRoom { Id = id, Name = name, Width = 320, Height = 240, Caption = "Kept", Speed = 45 };
        room.Tiles.AddRange( tiles );
        return room;
    }

    [Theory]
    [InlineData( 600, 11 )]
    [InlineData( 701, 12 )]
    public void OpenListsTilesetBackgroundsAndTheResourceTree( int version, int topNodes )
    {
        string path = TempFile();
        // The null first entries leave empty slots, and the tileset at array position 2 is read
        // back with id 2.
        ProjectFile.Write( path, version,
            new[] { null, Background( "sky", false, 48 ), Background( "tiles", true, 64 ) },
            new[] { null, ProjectRoom( 1, "first" ) }, 10000005 );
        GMProject project = new GMProject();

        Assert.True( project.ReadGMProject( path ) );

        GMBackground tileset = Assert.Single( project.Backgrounds );
        Assert.Equal( 2, tileset.Id );
        Assert.Equal( "tiles", tileset.Name );
        Assert.Equal( new Size( 64, 32 ), tileset.Image.Size );
        Assert.Equal( Color.Red.ToArgb(), tileset.Image.GetPixel( 17, 1 ).ToArgb() );
        Assert.Equal( 2, project.LastRoomId );
        // The two format versions produce different numbers of top-level tree nodes, as given by
        // topNodes.
        Assert.Equal( topNodes, project.RootNode.Nodes.Count );
        GMNode roomNode = (GMNode)project.RootNode.Nodes[ProjectFile.RoomsNode].Nodes[0];
        Assert.Equal( "first", roomNode.Text );
        Assert.Equal( "room.png", roomNode.ImageKey );
        Assert.Equal( Color.Green, roomNode.ForeColor );
        Assert.Equal( "", project.RootNode.Nodes[0].ImageKey );
        File.Delete( path );
    }
}
