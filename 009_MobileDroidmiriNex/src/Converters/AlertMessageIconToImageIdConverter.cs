/*
 * Maps an alert icon value to the drawable resource id for that icon, for use in data binding.
 * Only the single shared instance is available because the constructor is private.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Controls.Alerts;

namespace Mobile.Droid.miriNex.Converters;

public sealed class AlertMessageIconToImageIdConverter : ValueConverter<AlertMessageIcon?, int?>
{
    private AlertMessageIconToImageIdConverter()
    {
    }

    /// <summary>
    /// A null icon yields a null id rather than an exception. Any enum value not listed here throws
    /// ArgumentOutOfRangeException. AlertMessageIcon.Copy reuses the NoPositionsImageIcon drawable
    /// rather than a notification drawable.
    /// </summary>
    protected override int? TypedConvert(AlertMessageIcon? value, object parameter)
    {
        return value switch
        {
            AlertMessageIcon.CheckMark => Resource.Drawable.NotificationsCheckMark,
            AlertMessageIcon.ErrorRound => Resource.Drawable.NotificationsError,
            AlertMessageIcon.Ban => Resource.Drawable.NotificationsBan,
            AlertMessageIcon.TriangleWarning => Resource.Drawable.NotificationsTriangleWarning,
            AlertMessageIcon.TriangleWarningWhite => Resource.Drawable.NotificationsWarningWhite,
            AlertMessageIcon.TriangleError => Resource.Drawable.NotificationsTriangleError,
            AlertMessageIcon.TriangleCheckMark => Resource.Drawable.NotificationsTriangleCheckMark,
            AlertMessageIcon.TriangleBan => Resource.Drawable.NotificationsTriangleBan,
            AlertMessageIcon.TriangleFilledOut => Resource.Drawable.NotificationsTriangleFilledOut,
            AlertMessageIcon.Copy => Resource.Drawable.NoPositionsImageIcon,
            null => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly AlertMessageIconToImageIdConverter Instance = new AlertMessageIconToImageIdConverter();
}
