using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using OcarinaRoomEditor;

/// <summary>
/// Writes small project files in the layout that GMProject reads, with no resources but
/// backgrounds and rooms. Version 701 files get seed -1, so that nothing in them is encoded.
/// </summary>
class ProjectFile
{
    /// <summary>
    /// The top-level tree node that holds the rooms.
    /// </summary>
    public const int RoomsNode = 4;

    private readonly MemoryStream _data = new MemoryStream();

    /// <summary>
    /// Writes a project. A null background or room is a missing slot; room nodes go under the
    /// top-level node RoomsNode.
    /// </summary>
    public static void Write( string path, int version, GMBackground[] backgrounds, GMRoom[] rooms, int lastTileId )
    {
        ProjectFile file = new ProjectFile();
        file.Int( 1234321, version );
        if ( version == 701 )
        {
            file.Int( 1, 1, 7, -1, 7 ); // one filler int each side of seed -1
        }
        file.Int( 0 );
        file.Zeros( 4 ); // name
        file.Int( version == 701 ? 702 : 600 );
        file.Zeros( version == 701 ? 46 : 40 ); // settings
        file.Int( 400, 0, 400, 0, 400, backgrounds.Length ); // sounds, sprites
        foreach ( GMBackground background in backgrounds )
        {
            file.Bool( background != null );
            if ( background != null )
            {
                file.Str( background.Name );
                file.Int( 543, background.Image.Width, background.Image.Height, 0, 0, 0 );
                file.Bool( background.UseAsTileset );
                file.Int( 16, 16, 0, 0, 0, 0, 1, 0 );
                byte[] image = Compress( background.Image );
                file.Int( image.Length );
                file._data.Write( image, 0, image.Length );
            }
        }
        file.Int( 420, 0, 400, 0, 540, 0, 500, 0, 400, 0 ); // paths, scripts, fonts, timelines, objects
        file.Int( 420, rooms.Length );
        foreach ( GMRoom room in rooms )
        {
            file.Bool( room != null );
            if ( room != null )
            {
                file.Room( room );
            }
        }
        file.Int( 100000, lastTileId );
        if ( version == 701 )
        {
            file.Int( 620, 0, 700, 0, 600 ); // include files, extensions
        }
        else
        {
            file.Int( 600 );
        }
        file.Zeros( 12 ); // game information
        file.Int( 500, 0, version == 701 ? 700 : 540, 0 );
        for ( int i = 0; i < ( version == 701 ? 12 : 11 ); i++ )
        {
            file.Int( 1, i, 0 );
            file.Str( "Group" + i );
            if ( i != RoomsNode )
            {
                file.Int( 0 );
                continue;
            }
            file.Int( Array.FindAll( rooms, room => room != null ).Length );
            foreach ( GMRoom room in rooms )
            {
                if ( room != null )
                {
                    file.Int( 3, 4, room.Id );
                    file.Str( room.Name );
                    file.Int( 0 );
                }
            }
        }
        File.WriteAllBytes( path, file._data.ToArray() );
    }

    /// <summary>
    /// Stores an image as zlib data: the 2-byte header, then the deflated bitmap.
    /// </summary>
    private static byte[] Compress( Bitmap image )
    {
        MemoryStream data = new MemoryStream();
        data.WriteByte( 0x78 );
        data.WriteByte( 0x9C );
        using ( DeflateStream deflater = new DeflateStream( data, CompressionMode.Compress, true ) )
        {
            image.Save( deflater, ImageFormat.Bmp );
        }
        return data.ToArray();
    }

    /// <summary>
    /// A room in the 541 format, its backgrounds, views and instances left empty.
    /// </summary>
    private void Room( GMRoom room )
    {
        Str( room.Name );
        Int( 541 );
        Str( room.Caption );
        Int( room.Width, room.Height, room.SnapX, room.SnapY, 0, room.Speed, 0, room.BackgroundColor, 0 );
        Str( room.CreationCode );
        Int( 8 );
        Zeros( 8 * 10 );
        Int( 0, 8 );
        Zeros( 8 * 14 );
        Int( 0, room.Tiles.Count );
        foreach ( GMTile tile in room.Tiles )
        {
            Int( tile.X, tile.Y, tile.BackgroundId, tile.BackgroundX, tile.BackgroundY, tile.Width, tile.Height, tile.Depth, tile.Id, 0 );
        }
        Zeros( 14 );
    }

    private void Int( params int[] values )
    {
        foreach ( int value in values )
        {
            _data.Write( BitConverter.GetBytes( value ), 0, 4 );
        }
    }

    private void Zeros( int count )
    {
        Int( new int[count] );
    }

    private void Bool( bool value )
    {
        Int( value ? 1 : 0 );
    }

    private void Str( string text )
    {
        Int( text.Length );
        _data.Write( Encoding.ASCII.GetBytes( text ), 0, text.Length );
    }
}
