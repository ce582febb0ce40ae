/*
 * A scrolling Windows Forms panel that shows a bitmap, optionally over a checkerboard and at
 * double size, inside a themed edit-box style border. Changing Image, CheckerBoard or Magnify, or
 * resizing, calls UpdateBackBuffer, which composes an unmagnified buffer at least as large as the
 * client area and sets the scroll extent. OnPaint then copies the visible part of that buffer and
 * scales it by two when magnified. WndProc routes the non-client size and paint messages to
 * WmNccalcsize, which shrinks the client area to the theme's content rectangle and records the
 * border widths in _borderRect, and to WmNcpaint, which uses those widths to paint only the border
 * ring.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OcarinaRoomEditor
{
    public class ImagePanel : Panel
    {
        private bool _checkerBoard;
        private bool _magnify;
        /// <summary>
        /// Per-side border thicknesses, not coordinates, written by WmNccalcsize and read by
        /// WmNcpaint; all zero until a themed size calculation succeeds.
        /// </summary>
        private Win32.RECT _borderRect;

        private Bitmap _image;

        /// <summary>
        /// Starts as a placeholder so UpdateBackBuffer and Dispose always have a bitmap to dispose;
        /// every rebuild replaces it.
        /// </summary>
        private Bitmap _backBuffer = new Bitmap( 32, 32 );

        public Bitmap Image
        {
            get
            {
                return _image;
            }
            set
            {
                // The reference is stored as given, and UpdateBackBuffer calls SetResolution on
                // it, so the caller's bitmap has its DPI changed.
                _image = value;
                UpdateBackBuffer();
            }
        }

        public bool CheckerBoard
        {
            get
            {
                return _checkerBoard;
            }
            set
            {
                _checkerBoard = value;
                UpdateBackBuffer();
            }
        }

        public bool Magnify
        {
            get
            {
                return _magnify;
            }
            set
            {
                _magnify = value;
                UpdateBackBuffer();
            }
        }

        public ImagePanel()
        {
            InitializeComponent();
            AutoScroll = true;
            BorderStyle = BorderStyle.Fixed3D;
            // Lets the panel take focus, which OnMouseEnter requests so that keyboard and wheel
            // input reach it.
            SetStyle( ControlStyles.Selectable, true );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // AutoScrollPosition is negative once scrolled, so negating it gives the offset into
            // the buffer: scrolled 40 pixels right gives X = -40 and position.X = 40.
            Point position = new Point( -AutoScrollPosition.X, -AutoScrollPosition.Y );
            Rectangle screenRect = ClientRectangle;

            // Nearest-neighbour sampling keeps pixels as sharp blocks when the image is doubled.
            e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;

            if ( _magnify )
            {
                // The buffer is unmagnified, so device scroll offsets are halved into buffer
                // pixels: a scroll of 40 reads from buffer column 20, and integer division drops
                // an odd pixel.
                e.Graphics.ScaleTransform( 2, 2 );
                position.X /= 2;
                position.Y /= 2;
                screenRect.Width += 1;
                screenRect.Height += 1;
            }

            if ( _backBuffer != null )
            {
                // The source rectangle is one client area of buffer pixels taken at the scroll
                // offset; without magnification this is a one-to-one copy.
                e.Graphics.DrawImage( _backBuffer, screenRect, position.X, position.Y, ClientSize.Width, ClientSize.Height, GraphicsUnit.Pixel );
            }
        }

        /// <summary>
        /// OnPaint fills the client rectangle from the buffer, so erasing the background first
        /// would only add flicker.
        /// </summary>
        protected override void OnPaintBackground( PaintEventArgs e )
        {
            // Do nothing
        }

        protected override void OnMouseEnter( EventArgs e )
        {
            base.OnMouseEnter( e );
            Focus();
        }

        protected override void WndProc( ref Message m )
        {
            switch ( m.Msg )
            {
                // Both non-client handlers call the base procedure themselves before adjusting its
                // result.
                case Win32.WM_NCPAINT:
                    WmNcpaint( ref m );
                    break;

                case Win32.WM_NCCALCSIZE:
                    WmNccalcsize( ref m );
                    break;

                // When theme changes, need to redraw
                case Win32.WM_THEMECHANGED:
                    // UpdateStyles re-reads CreateParams, so whether the client-edge style is
                    // removed follows the new theme state.
                    UpdateStyles();
                    break;

                default:
                    base.WndProc( ref m );
                    break;
            }
        }

        protected override void  OnResize( EventArgs eventargs )
        {
            base.OnResize( eventargs );
            // Both the buffer size and the scroll extent depend on the client size.
            UpdateBackBuffer();
        }

        /// <summary>
        /// Rebuilds the unmagnified buffer and the scroll extent, then repaints. The old buffer is
        /// disposed just before the new one is assigned, so a paint that the scroll extent change
        /// brings on still draws a live buffer, and _backBuffer is never left null.
        /// </summary>
        public void UpdateBackBuffer()
        {
            // This screen graphics object is used only for its DPI, then disposed and replaced by
            // a graphics object on the new buffer.
            Graphics g = CreateGraphics();
            Bitmap checkerBoard = global::OcarinaRoomEditor.Properties.Resources.checker_board;
            TextureBrush checkerBrush = new TextureBrush( checkerBoard );

            if ( _image != null )
            {
                if ( _magnify )
                {
                    // When magnified, the extent is exactly twice the image and is not padded to
                    // the client size; an extent smaller than the client simply shows no scroll
                    // bars.
                    this.AutoScrollMinSize = new Size( _image.Size.Width * 2, _image.Size.Height * 2 );
                }
                else
                {
                    this.AutoScrollMinSize = GetSize( _image.Width, _image.Height );
                }

                // Matching the image DPI to the screen makes DrawImageUnscaled draw one image
                // pixel per buffer pixel instead of rescaling by a DPI mismatch.
                _image.SetResolution( g.DpiX, g.DpiY );
                g.Dispose();


                // Example: a 100x50 image in a 300x200 client gives a 300x200 buffer, and a 400x50
                // image gives 400x200.
                Size size = GetSize( _image.Width, _image.Height );
                System.Diagnostics.Debug.Assert( size.Width > 0 );
                System.Diagnostics.Debug.Assert( size.Height > 0 );

                _backBuffer.Dispose();
                // Premultiplied ARGB is the pixel format GDI+ draws fastest.
                _backBuffer = new Bitmap( size.Width, size.Height, PixelFormat.Format32bppPArgb );
                g = Graphics.FromImage( _backBuffer );
                // Layering white, then the tiled checkerboard, then the image makes transparent
                // image pixels show the checkerboard or white.
                g.Clear( Color.White );
                if ( _checkerBoard )
                {
                    g.FillRectangle( checkerBrush, new Rectangle( 0, 0, size.Width, size.Height ) );
                }
                g.DrawImageUnscaled( _image, new Point( 0, 0 ) );
            }
            else
            {
                g.Dispose();
                // With no image the scroll position resets and the extent equals the client area,
                // so no scroll bars appear.
                this.AutoScrollPosition = new Point( 0, 0 );
                this.AutoScrollMinSize = this.ClientSize;
                _backBuffer.Dispose();
                // A bitmap cannot have a zero dimension, which a minimized or collapsed panel
                // would otherwise produce.
                _backBuffer = new Bitmap( Math.Max( 1, ClientSize.Width ), Math.Max( 1, ClientSize.Height ), PixelFormat.Format32bppPArgb );
                g = Graphics.FromImage( _backBuffer );
                g.Clear( Color.White );
                if ( _checkerBoard )
                {
                    // ClientRectangle starts at 0,0, so this covers the whole buffer.
                    g.FillRectangle( checkerBrush, ClientRectangle );
                }
            }

            g.Dispose();
            checkerBrush.Dispose();
            checkerBoard.Dispose();

            // Queues OnPaint so the new buffer reaches the screen.
            Invalidate();
        }

        /// <summary>
        /// Pads each dimension independently up to the client size and never shrinks it.
        /// </summary>
        private Size GetSize( int width, int height )
        {
            Size size = new Size( width, height );
            if ( size.Width < ClientSize.Width )
            {
                size.Width = ClientSize.Width;
            }
            if ( size.Height < ClientSize.Height )
            {
                size.Height = ClientSize.Height;
            }
            return size;
        }

        private void WmNccalcsize( ref Message m )
        {
            // Defer to base implementation for borders
            base.WndProc( ref m );

            // With no themed border, the base result is left untouched.
            if ( RenderWithVisualStyles() )
            {
                // Get non-client (NC) size parameters
                Win32.NCCALCSIZE_PARAMS crp = (Win32.NCCALCSIZE_PARAMS)
                    Marshal.PtrToStructure( m.LParam, typeof( Win32.NCCALCSIZE_PARAMS ) );
                Win32.RECT rect;

                // Need device context to trick theme drawing
                IntPtr hDC = Win32.GetWindowDC( this.Handle );
                // The EDIT class supplies the text-box border look that this panel borrows.
                IntPtr hTheme = Win32.OpenThemeData( Handle, "EDIT" );

                // We can call GetThemeBackgroundContentRect only if 
                // we have a theme defined for EDIT
                if ( Win32.GetThemeBackgroundContentRect( hTheme, hDC,
                     Win32.EP_EDITTEXT, Win32.ETS_NORMAL, ref crp.rgrc0, out rect ) == 0 )
                {
                    // Shrink them by one pixel to give sunken border sunken
                    // contents
                    rect.Inflate( -1, -1 );

                    // Copy back
                    _borderRect = new Win32.RECT( rect.Left - crp.rgrc0.Left, rect.Top - crp.rgrc0.Top,
                        crp.rgrc0.Right - rect.Right, crp.rgrc0.Bottom - rect.Bottom );
                    // Example: a proposed rectangle of (0,0,200,100) with theme content of
                    // (2,2,198,98), shrunk to (3,3,197,97), stores borders of 3 on every side and
                    // becomes the new client area.
                    crp.rgrc0 = rect;

                    // Write back			
                    Marshal.StructureToPtr( crp, m.LParam, false );

                    // Tell to keep our borders
                    m.Result = new IntPtr( Win32.WVR_VALIDRECTS );
                }

                // Clean-up resources
                Win32.CloseThemeData( hTheme );
                // The theme handle and the DC are released whether or not the content rectangle
                // was found.
                Win32.ReleaseDC( this.Handle, hDC );
            }
        }

        private void WmNcpaint( ref Message m )
        {
            // First give default implementation
            base.WndProc( ref m );

            // Then, draw themed borders on top
            if ( RenderWithVisualStyles() )
            {
                int state;

                // A disabled panel is drawn in a different theme state, so the border reflects
                // Enabled.
                if ( this.Enabled )
                {
                    state = Win32.ETS_NORMAL;
                }
                else
                {
                    state = 4;
                }

                Win32.RECT rect;
                Win32.GetWindowRect( this.Handle, out rect );
                // Right and Bottom must become width and height before Left and Top are zeroed; a
                // window spanning (100,50)-(300,150) becomes (0,0,200,100).
                rect.Right = rect.Right - rect.Left;
                rect.Bottom = rect.Bottom - rect.Top;
                rect.Top = rect.Left = 0;

                IntPtr hDC = Win32.GetWindowDC( this.Handle );
                Win32.RECT innerRect = rect;
                innerRect.Left += _borderRect.Left;
                innerRect.Top += _borderRect.Top;
                innerRect.Right -= _borderRect.Right;
                innerRect.Bottom -= _borderRect.Bottom;
                // Clipping out the client interior limits the themed drawing to the border ring,
                // so the image underneath is not painted over.
                Win32.ExcludeClipRect( hDC, innerRect.Left, innerRect.Top,
                    innerRect.Right, innerRect.Bottom );

                IntPtr hTheme = Win32.OpenThemeData( Handle, "EDIT" );

                // Draw parent background (for the rounded corners) if theme 
                // uses transparency?
                if ( Win32.IsThemeBackgroundPartiallyTransparent( hTheme, Win32.EP_EDITTEXT, Win32.ETS_NORMAL ) != 0 )
                {
                    // The parent background fills what shows through transparent parts of the
                    // theme's border, such as rounded corners.
                    Win32.DrawThemeParentBackground( Handle, hDC, ref rect );
                }

                // Draw background and border
                Win32.DrawThemeBackground( hTheme, hDC, Win32.EP_EDITTEXT, state, ref rect,
                    IntPtr.Zero );

                // Clean-up
                Win32.CloseThemeData( hTheme );
                Win32.ReleaseDC( this.Handle, hDC );

                // Tell, we've handled the NC drawing
                m.Result = IntPtr.Zero;
            }
        }

        /// <summary>
        /// When Application exposes RenderWithVisualStyles its value is returned directly;
        /// otherwise the code requires an NT platform at version 5.1 or later, a reported DLL major
        /// version above 5, and an active theme that applies to the application, and returns false
        /// in every other case.
        /// </summary>
        private bool VisualStylesEnabled()
        {
            Type type = typeof( Application );

            // .NET 1.1
            System.Reflection.PropertyInfo prop = type.GetProperty( "RenderWithVisualStyles" );
            if ( prop == null )
            {
                // Might affect performance, but is safe;
                System.OperatingSystem os = System.Environment.OSVersion;

                // Windows XP or later?
                if ( os.Platform == System.PlatformID.Win32NT &&
                     ( ( os.Version.Major == 5 && os.Version.Minor >= 1 ) ||
                       os.Version.Major > 5 ) )
                {
                    Win32.DLLVersionInfo info = new Win32.DLLVersionInfo();
                    info.cbSize = Marshal.SizeOf( typeof( Win32.DLLVersionInfo ) );

                    if ( 0 == Win32.DllGetVersion( ref info ) )
                    {
                        return info.dwMajorVersion > 5 && Win32.IsThemeActive() &&
                            Win32.IsAppThemed();
                    }
                }

                return false;
            }

            // .NET 2.0
            return (bool) prop.GetValue( null, null );
        }

        private bool RenderWithVisualStyles()
        {
            // Only the Fixed3D style gets the themed border; any other style leaves all border
            // sizing and painting to the base procedure.
            return BorderStyle == BorderStyle.Fixed3D && VisualStylesEnabled();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                if ( RenderWithVisualStyles() )
                {
                    // Suppress built-in border background
                    if ( ( ret.ExStyle & Win32.WS_EX_CLIENTEDGE ) ==
                        Win32.WS_EX_CLIENTEDGE )
                    {
                        // The flag is tested first because XOR would add it if it were absent;
                        // removing it stops Windows drawing its own sunken edge under the themed
                        // one.
                        ret.ExStyle ^= Win32.WS_EX_CLIENTEDGE;
                    }
                }
                return ret;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Only the panel's own buffer is disposed here; the panel never disposes the
                // bitmap assigned to Image.
                _backBuffer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ImagePanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ResumeLayout( false );
        }

        #endregion
    }
}
