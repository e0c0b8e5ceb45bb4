namespace Core.Mapper;

/// <summary>
/// Converts mementoes to stored objects and back through their class maps.
/// </summary>
public interface IStorageTranslator
{
    /// <summary>
    /// Null when the memento's type has no class map.
    /// </summary>
    DynamicVariantType TryTranslateToStorage(object memento);

    /// <summary>
    /// Null when the identity's type has no class map.
    /// </summary>
    object TryToTranslateToMemento(string identity, DynamicVariantType storage);
}
