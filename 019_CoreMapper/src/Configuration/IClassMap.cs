/*
 * Describes one mapped type: its members, and how to create instances.
 */
namespace Core.Mapper.Configuration;

public interface IClassMap
{
    Type MappedType { get; }

    IReadOnlyList<IMemberMap> Members { get; }

    object CreateInstance();
}
