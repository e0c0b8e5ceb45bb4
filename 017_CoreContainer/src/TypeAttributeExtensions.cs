namespace Core.Container;

public static class TypeAttributeExtensions
{
    /// <summary>
    /// True when the type, or a base type for an inherited attribute, carries an attribute of type T.
    /// </summary>
    public static bool HasAttribute<T>(this Type type) where T : Attribute => type.IsDefined(typeof(T), inherit: true);
}
