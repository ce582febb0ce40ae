using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace OcarinaRoomEditor
{
    public static class BitmapUtility
    {
        /// <summary>
        /// Decodes an image stored as zlib-compressed bitmap data. Returns null when the data
        /// cannot be decoded.
        /// </summary>
        public static Bitmap DataToBitmap( byte[] data )
        {
            try
            {
                MemoryStream image = new MemoryStream();
                // The 2-byte zlib header comes before the deflate stream.
                using ( DeflateStream inflater = new DeflateStream( new MemoryStream( data, 2, data.Length - 2 ), CompressionMode.Decompress ) )
                {
                    inflater.CopyTo( image );
                }
                // The bitmap reads from the stream for as long as it lives, so it stays open.
                image.Position = 0;
                return new Bitmap( image );
            }
            catch ( Exception )
            {
                return null;
            }
        }
    }
}
