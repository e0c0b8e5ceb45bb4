/*
 * Maps each app kind to the drawable id of its icon, so bound views can show the icon for the
 * current app.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Domain.Services.App;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class AppKindToImageIdConverter : ValueConverter<AppKind, int>
{
    /// <summary>
    /// AppKind.Unknown has its own gray icon. Only enum values outside the listed cases throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected override int TypedConvert(AppKind value, object parameter)
    {
        return value switch
        {
            AppKind.Unknown => Resource.Drawable.HeartbeatGrayImageIcon,
            AppKind.PriceRadar => Resource.Drawable.HeartbeatHomeImageIcon,
            AppKind.Indices => Resource.Drawable.HeartbeatGcImageIcon,
            AppKind.Copying => Resource.Drawable.HeartbeatCtsImageIcon,
            AppKind.MarketEssentials => Resource.Drawable.HeartbeatLseImageIcon,
            AppKind.FindersAlert => Resource.Drawable.HeartbeatCoreImageIcon,
            AppKind.FindersScreen => Resource.Drawable.BbImageIcon,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly AppKindToImageIdConverter Instance = new AppKindToImageIdConverter();
}
