namespace Core.Binding.Converters;

/// <summary>
/// A one-way converter built from a function, for bindings that convert with a lambda.
/// </summary>
public sealed class ExpressionConverter<TFrom, TTo> : ValueConverter<TFrom, TTo>
{
    private readonly Func<TFrom, TTo> _convert;

    public ExpressionConverter(Func<TFrom, TTo> convert)
    {
        _convert = convert ?? throw new ArgumentNullException(nameof(convert));
    }

    protected override TTo TypedConvert(TFrom value, object parameter)
    {
        return _convert(value);
    }
}
