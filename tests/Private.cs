using System.Reflection;

/// <summary>
/// Reaches what the program keeps private: its windows' controls and handlers, and the rooms
/// that GMProject reads.
/// </summary>
static class Private
{
    private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

    public static T Field<T>( object owner, string name )
    {
        return (T)owner.GetType().GetField( name, Flags ).GetValue( owner );
    }

    public static object Call( object owner, string name, params object[] arguments )
    {
        return owner.GetType().GetMethod( name, Flags ).Invoke( owner, arguments );
    }
}
