/*
 * Maps each MagnetType (Disabled, Weak or Strong) to its drawable id through the single Instance.
 * A value outside these three throws ArgumentOutOfRangeException.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The drawable of a magnet mode, as the chart options sheet shows it.
/// </summary>
public sealed class MagnetTypeToImageIdConverter : ValueConverter<MagnetType, int>
{
    public static readonly MagnetTypeToImageIdConverter Instance = new();

    private MagnetTypeToImageIdConverter()
    {
    }

    protected override int TypedConvert(MagnetType value, object parameter)
    {
        // An undefined enum value, such as one cast from an int, reaches the default arm and
        // throws instead of returning some image.
        return value switch
        {
            MagnetType.Disabled => Resource.Drawable.ic_magnet_off,
            MagnetType.Weak => Resource.Drawable.ic_magnet_weak,
            MagnetType.Strong => Resource.Drawable.ic_magnet_strong,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}
