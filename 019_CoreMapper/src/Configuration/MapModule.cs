namespace Core.Mapper.Configuration;

/// <summary>
/// A group of class maps. Maps are registered as factories and built on first use.
/// </summary>
public abstract class MapModule
{
    private readonly List<Func<IClassMap>> _factories = new();

    public IEnumerable<IClassMap> CreateMaps() => _factories.Select(factory => factory());

    protected void Register(Func<IClassMap> mapFactory)
    {
        _factories.Add(mapFactory);
    }

    /// <summary>
    /// Registers the map of the type T; the map built by the factory must map T.
    /// </summary>
    protected void Register<T>(Func<IClassMap> mapFactory)
    {
        _factories.Add(() =>
        {
            var map = mapFactory();
            if (map.MappedType != typeof(T))
            {
                throw new InvalidOperationException($"The map registered for {typeof(T).Name} maps {map.MappedType.Name}.");
            }

            return map;
        });
    }
}
