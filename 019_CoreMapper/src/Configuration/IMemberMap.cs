using Core.Mapper.Converters;

namespace Core.Mapper.Configuration;

/// <summary>
/// One stored member of a mapped class: its key in the storage, how it is stored, and how to read
/// and write it on an instance.
/// </summary>
public interface IMemberMap
{
    string Name { get; }

    MemberMapKind Kind { get; }

    Type ValueType { get; }

    /// <summary>
    /// Null when the value is stored as it is.
    /// </summary>
    ITypeConverter TypeConverter { get; }

    object GetValue(object instance);

    void SetValue(object instance, object value);
}
