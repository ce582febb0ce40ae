/*
 * Holds native constants, structures and entry points as plain P/Invoke declarations, with no
 * logic beyond RECT's two helpers. The structures use sequential layout, so they are marshalled
 * field by field in declared order to match the native structures. Reordering or retyping a field
 * would corrupt every call that passes it.
 */
using System;
using System.Runtime.InteropServices;

namespace OcarinaRoomEditor
{
    /// <summary>
    /// The Windows messages, structures and calls that ImagePanel uses to draw a themed border.
    /// </summary>
    internal static class Win32
    {
        public const int WM_NCCALCSIZE = 0x0083;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_THEMECHANGED = 0x031A;
        public const int WS_EX_CLIENTEDGE = 0x00000200;
        public const int WVR_VALIDRECTS = 0x0400;
        public const int EP_EDITTEXT = 1;
        public const int ETS_NORMAL = 1;

        [StructLayout( LayoutKind.Sequential )]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT( int left, int top, int right, int bottom )
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            /// <summary>
            /// Grows the rectangle by width on the left and right and by height on the top and
            /// bottom, and negative values shrink it, so Inflate(-2, -2) turns (0, 0, 10, 10) into
            /// (2, 2, 8, 8).
            /// </summary>
            public void Inflate( int width, int height )
            {
                Left -= width;
                Top -= height;
                Right += width;
                Bottom += height;
            }
        }

        [StructLayout( LayoutKind.Sequential )]
        public struct NCCALCSIZE_PARAMS
        {
            /// <summary>
            /// When WM_NCCALCSIZE asks for valid areas, this holds the proposed window rectangle on
            /// entry and must hold the new client rectangle on return.
            /// </summary>
            public RECT rgrc0;
            public RECT rgrc1;
            public RECT rgrc2;
            public IntPtr lppos;
        }

        [StructLayout( LayoutKind.Sequential )]
        public struct DLLVersionInfo
        {
            /// <summary>
            /// DllGetVersion needs this set to the structure's size in bytes before the call.
            /// </summary>
            public int cbSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformID;
        }

        /// <summary>
        /// A device context from GetWindowDC covers the whole window, frame included, and must be
        /// handed back through ReleaseDC.
        /// </summary>
        [DllImport( "user32.dll" )]
        public static extern IntPtr GetWindowDC( IntPtr hWnd );

        [DllImport( "user32.dll" )]
        public static extern int ReleaseDC( IntPtr hWnd, IntPtr hDC );

        [DllImport( "user32.dll" )]
        public static extern bool GetWindowRect( IntPtr hWnd, out RECT rect );

        [DllImport( "gdi32.dll" )]
        public static extern int ExcludeClipRect( IntPtr hDC, int left, int top, int right, int bottom );

        /// <summary>
        /// Returns IntPtr.Zero when no theme data matches the class list, and a non-zero handle
        /// must be closed with CloseThemeData.
        /// </summary>
        [DllImport( "uxtheme.dll", CharSet = CharSet.Unicode )]
        public static extern IntPtr OpenThemeData( IntPtr hWnd, string classList );

        [DllImport( "uxtheme.dll" )]
        public static extern int CloseThemeData( IntPtr hTheme );

        [DllImport( "uxtheme.dll" )]
        public static extern int GetThemeBackgroundContentRect( IntPtr hTheme, IntPtr hDC, int partId, int stateId, ref RECT boundingRect, out RECT contentRect );

        [DllImport( "uxtheme.dll" )]
        public static extern int IsThemeBackgroundPartiallyTransparent( IntPtr hTheme, int partId, int stateId );

        [DllImport( "uxtheme.dll" )]
        public static extern int DrawThemeParentBackground( IntPtr hWnd, IntPtr hDC, ref RECT rect );

        [DllImport( "uxtheme.dll" )]
        public static extern int DrawThemeBackground( IntPtr hTheme, IntPtr hDC, int partId, int stateId, ref RECT rect, IntPtr clipRect );

        [DllImport( "uxtheme.dll" )]
        public static extern bool IsThemeActive();

        [DllImport( "uxtheme.dll" )]
        public static extern bool IsAppThemed();

        [DllImport( "comctl32.dll" )]
        public static extern int DllGetVersion( ref DLLVersionInfo version );
    }
}
