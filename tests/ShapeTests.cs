/*
 * Tests how Shape rebuilds its points so rectangles and triangles stay axis-aligned after
 * TranslateShape and ResetShape.
 */
using System.Drawing;
using OcarinaRoomEditor;
using Xunit;

public class ShapeTests
{
    [Fact]
    public void ResetAndTranslateKeepBothShapesAxisAligned()
    {
        Shape rectangle = new Shape( ShapeType.Rectangle );
        Assert.Equal( "Rectangle: 0, 0, 16, 16", rectangle.ToString() );
        // TranslateShape derives corners 1 and 3 from these two, e.g. (80, 48) takes corner 2's x
        // and corner 0's y.
        rectangle.Points[0] = new Point( 32, 48 );
        rectangle.Points[2] = new Point( 80, 64 );
        rectangle.TranslateShape();
        Assert.Equal( new[] { new Point( 32, 48 ), new Point( 80, 48 ), new Point( 80, 64 ), new Point( 32, 64 ) }, rectangle.Points );
        // Reset keeps corner 0 and rebuilds a 16-unit square from it: 32 + 16 = 48, 48 + 16 = 64.
        rectangle.ResetShape();
        Assert.Equal( "Rectangle: 32, 48, 48, 64", rectangle.ToString() );
        Assert.Equal( new Point( 48, 48 ), rectangle.Points[1] );
        Assert.Equal( new Point( 32, 64 ), rectangle.Points[3] );

        Shape triangle = new Shape( ShapeType.Triangle );
        triangle.Points[0] = new Point( 32, 48 );
        triangle.Points[2] = new Point( 80, 64 );
        triangle.TranslateShape();
        // The middle point takes corner 0's x and corner 2's y.
        Assert.Equal( "Triangle: 32, 48, 32, 64, 80, 64", triangle.ToString() );
        triangle.ResetShape();
        Assert.Equal( "Triangle: 32, 48, 32, 64, 48, 64", triangle.ToString() );
    }
}
