/*
 * Binding converter that turns a magnet mode into its display name through ToDisplayName.
 */
using Core.Binding.Converters;
using Mobile.Domain.Drawings.Magnet;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Converters;

/// <summary>
/// The display name of a magnet mode.
/// </summary>
public sealed class MagnetTypeToStringConverter : ValueConverter<MagnetType, string>
{
    /// <summary>
    /// The constructor is private, so this shared instance is the only one.
    /// </summary>
    public static readonly MagnetTypeToStringConverter Instance = new();

    private MagnetTypeToStringConverter()
    {
    }

    /// <summary>
    /// Unboxing to MagnetType throws when the value is null or is not a MagnetType.
    /// </summary>
    public object Convert(object value, object parameter) => TypedConvert((MagnetType)value, parameter);

    protected override string TypedConvert(MagnetType value, object parameter) => value.ToDisplayName();
}
