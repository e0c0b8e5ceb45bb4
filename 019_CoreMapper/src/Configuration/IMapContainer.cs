/*
 * Finds the class map registered for a type, reporting whether one exists.
 */
namespace Core.Mapper.Configuration;

public interface IMapContainer
{
    bool TryGetMap(Type type, out IClassMap map);
}
