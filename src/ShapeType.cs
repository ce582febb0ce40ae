namespace OcarinaRoomEditor
{
    /// <summary>
    /// The kinds of scalable shape that Shape draws.
    /// </summary>
    public enum ShapeType
    {
        Rectangle,
        Triangle
    }
}
