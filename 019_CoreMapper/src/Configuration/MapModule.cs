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
}
