using System;
using System.Text;
using System.Drawing;

namespace OcarinaRoomEditor
{
    /// <summary>
    /// A class that handles the scalable shape drawing mode of the application. I didn't use a polymorphic
    /// structure (an Abstract sort-of base class), because for the scope of the project, I felt it was overkill.
    /// There are certainly much better ways of doing this functionality, but none quite as terse.
    /// </summary>
    [Serializable()]
    public class Shape
    {

        ShapeType _shapeMode;

        Point[] _points;
        public Point[] Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public ShapeType ShapeMode
        {
            get { return _shapeMode; }
            set { _shapeMode = value; }
        }

        /// <summary>
        /// Constructs a new Shape of the specified type in its default configuration.
        /// </summary>
        /// <param name="type">The type of shape to create.</param>
        public Shape(ShapeType type)
        {
            switch (type)
            {
                case ShapeType.Rectangle:
                    _points = new Point[4];
                    _points[0] = new Point(0, 0);
                    _points[1] = new Point(16, 0);
                    _points[2] = new Point(16, 16);
                    _points[3] = new Point(0, 16);
                    break;

                case ShapeType.Triangle:
                    _points = new Point[3];
                    _points[0] = new Point(0, 0);
                    _points[1] = new Point(0, 16);
                    _points[2] = new Point(16, 16);
                    break;
            }
            _shapeMode = type;
        }

        /// <summary>
        /// Resets the shape to its default configuration.
        /// </summary>
        public void ResetShape()
        {
            // Indexing assumes Points holds four entries for a rectangle and three for a triangle,
            // matching ShapeMode. The Points setter does not enforce this.
            switch (_shapeMode)
            {
                case ShapeType.Rectangle:
                    // Point 0 stays where it is and the shape goes back to 16 by 16 from there.
                    // With point 0 at (32,48), point 2 becomes (48,64).
                    _points[1].X = _points[0].X + 16;
                    _points[1].Y = _points[0].Y;
                    _points[2].X = _points[0].X + 16;
                    _points[2].Y = _points[0].Y + 16;
                    _points[3].X = _points[0].X;
                    _points[3].Y = _points[0].Y + 16;
                    break;

                case ShapeType.Triangle:
                    _points[1].X = _points[0].X;
                    _points[1].Y = _points[0].Y + 16;
                    _points[2].X = _points[0].X + 16;
                    _points[2].Y = _points[0].Y + 16;
                    break;
            }
        }

        /// <summary>
        /// Updates the floating ~vertices~ of the shape to match the current configuration. What? Not like
        /// these methods are doing something complex.
        /// </summary>
        public void TranslateShape()
        {
            // Only points 0 and 2 are treated as free corners; the rest are rebuilt from them so
            // the shape stays axis-aligned after a drag.
            switch (_shapeMode)
            {
                case ShapeType.Rectangle:
                    // For a rectangle, point 1 takes X from point 2 and Y from point 0, and point
                    // 3 does the reverse. With 0 at (32,48) and 2 at (80,64), point 1 becomes
                    // (80,48) and point 3 becomes (32,64).
                    _points[1].X = _points[2].X;
                    _points[1].Y = _points[0].Y;
                    _points[3].X = _points[0].X;
                    _points[3].Y = _points[2].Y;
                    break;

                case ShapeType.Triangle:
                    // Point 1 keeps the right angle of the triangle below point 0 and level with
                    // point 2. With 0 at (32,48) and 2 at (80,64), point 1 becomes (32,64).
                    _points[1].X = _points[0].X;
                    _points[1].Y = _points[2].Y;
                    break;
            }
        }

        /// <summary>
        /// Returns a string representative of this Shape.
        /// </summary>
        /// <returns>A System.String that represents this Shape.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(_shapeMode.ToString());
            builder.Append(": ");
            switch (_shapeMode)
            {
                case ShapeType.Rectangle:
                    // A rectangle prints only corners 0 and 2, since the other two follow from
                    // them. The default prints "Rectangle: 0, 0, 16, 16".
                    builder.Append(_points[0].X.ToString());
                    builder.Append(", ");
                    builder.Append(_points[0].Y.ToString());
                    builder.Append(", ");
                    builder.Append(_points[2].X.ToString());
                    builder.Append(", ");
                    builder.Append(_points[2].Y.ToString());
                    break;

                case ShapeType.Triangle:
                    builder.Append(_points[0].X.ToString());
                    builder.Append(", ");
                    builder.Append(_points[0].Y.ToString());
                    builder.Append(", ");
                    builder.Append(_points[1].X.ToString());
                    builder.Append(", ");
                    builder.Append(_points[1].Y.ToString());
                    builder.Append(", ");
                    builder.Append(_points[2].X.ToString());
                    builder.Append(", ");
                    builder.Append(_points[2].Y.ToString());
                    break;
            }

            return builder.ToString();
        }
    }
}
