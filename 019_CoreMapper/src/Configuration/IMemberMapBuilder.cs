using Core.Mapper.Converters;

namespace Core.Mapper.Configuration;

/// <summary>
/// Further settings of a member just mapped.
/// </summary>
public interface IMemberMapBuilder
{
    /// <summary>
    /// The member's value is stored as the converter's Convert gives it, and read back through
    /// ConvertBack.
    /// </summary>
    IMemberMapBuilder UseTypeConverter<TConverter>() where TConverter : ITypeConverter, new();
}
