namespace Core.Mapper.Configuration;

/// <summary>
/// How a mapped member is stored: as a plain value, as the number of an enum, or as a nested
/// object, list or dictionary mapped by the maps of its item types.
/// </summary>
public enum MemberMapKind
{
    Value,
    Nullable,
    IntEnum,
    NullableIntEnum,
    Reference,
    Collection,
    Dictionary,
}
