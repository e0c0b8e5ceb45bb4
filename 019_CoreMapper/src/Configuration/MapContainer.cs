namespace Core.Mapper.Configuration;

/// <summary>
/// The class maps of all registered modules, found by mapped type. A type mapped twice keeps the
/// map registered last.
/// </summary>
public class MapContainer : IMapContainer
{
    private readonly Dictionary<Type, IClassMap> _maps = new();

    public bool TryGetMap(Type type, out IClassMap map) => _maps.TryGetValue(type, out map);

    protected void RegisterModule<TModule>() where TModule : MapModule, new()
    {
        foreach (var map in new TModule().CreateMaps())
        {
            _maps[map.MappedType] = map;
        }
    }
}
