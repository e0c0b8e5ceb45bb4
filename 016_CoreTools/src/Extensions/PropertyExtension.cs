namespace Core.Tools.Extensions;

public static class PropertyExtension
{
    /// <summary>
    /// Takes a property's value only so that its getter runs (and any check in it); the value is
    /// not used.
    /// </summary>
    public static void ForcePropertyGetter<T>(T value)
    {
        _ = value;
    }
}
