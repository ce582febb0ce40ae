/*
 * Checks ImagePanel's scroll extent inside a shown form. It also checks that painting raises no
 * error, by catching any exception that reaches Application.ThreadException while DoEvents
 * dispatches messages.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using OcarinaRoomEditor;
using Xunit;

public class ImagePanelTests
{
    [Fact]
    public void ScrollExtentFollowsImageAndMagnifyWithNoPaintFailure()
    {
        Exception paintFailure = null;
        ThreadExceptionEventHandler handler = ( sender, e ) => paintFailure = e.Exception;
        Application.ThreadException += handler;
        try
        {
            using ( Form form = new Form() )
            {
                ImagePanel panel = new ImagePanel();
                panel.Dock = DockStyle.Fill;
                form.ClientSize = new Size( 400, 300 );
                form.Controls.Add( panel );
                form.Show();
                Application.DoEvents();

                panel.Image = new Bitmap( 800, 700 );
                Assert.Equal( new Size( 800, 700 ), panel.AutoScrollMinSize );
                panel.Magnify = true;
                // Magnify doubles the extent, so the 800x700 image needs 1600x1400 of scrolling.
                Assert.Equal( new Size( 1600, 1400 ), panel.AutoScrollMinSize );
                panel.Magnify = false;
                panel.Image = new Bitmap( 300, 200 );
                // An image smaller than the panel gives an extent equal to the client size, not to
                // the image size.
                Assert.Equal( panel.ClientSize, panel.AutoScrollMinSize );

                int resizes = 0;
                panel.Resize += ( sender, e ) => resizes++;
                form.ClientSize = new Size( 500, 400 );
                Assert.True( resizes > 0 );
                Application.DoEvents();
            }
        }
        finally
        {
            // The handler is removed even when an assertion fails, so it cannot catch exceptions
            // from later tests.
            Application.ThreadException -= handler;
        }
        Assert.Null( paintFailure );
    }
}
