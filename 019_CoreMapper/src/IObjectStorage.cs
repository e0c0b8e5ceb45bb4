namespace Core.Mapper;

/// <summary>
/// The stored members of one object, by name.
/// </summary>
public interface IObjectStorage
{
    /// <summary>
    /// The stored value, or null when there is none.
    /// </summary>
    object GetData(string name);

    void SetData(string name, object value);
}
