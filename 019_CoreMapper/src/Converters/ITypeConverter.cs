namespace Core.Mapper.Converters;

/// <summary>
/// Converts a member's value (SourceType) into what is stored (DestinationType), and back.
/// </summary>
public interface ITypeConverter
{
    Type SourceType { get; }

    Type DestinationType { get; }

    object Convert(object value);

    object ConvertBack(object value);
}
