namespace Core.Mapper.Converters;

/// <summary>
/// Stores an enum as its number; a stored number with no member of that value is still cast back.
/// </summary>
public sealed class EnumToIntConverter<TEnum> : ITypeConverter where TEnum : struct, Enum
{
    public Type SourceType => typeof(TEnum);

    public Type DestinationType => typeof(int);

    public object Convert(object value) => value is TEnum enumValue ? System.Convert.ToInt32(enumValue) : 0;

    public object ConvertBack(object value) => value switch
    {
        TEnum enumValue => enumValue,
        null => default(TEnum),
        _ => (TEnum)Enum.ToObject(typeof(TEnum), System.Convert.ToInt64(value)),
    };
}
