/*
 * Maps a copying status to the status icon shown beside it.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Apps.CopyApp.Copying;

namespace Mobile.Droid.miriNex.Converters;

public sealed class CopyingStatusToImageIdConverter : ValueConverter<CopyingStatus, int>
{
    private CopyingStatusToImageIdConverter()
    {
    }

    /// <summary>
    /// SourceDisconnected and Disconnected share the same error icon. The partial, full and
    /// stop-out states each have their own icon. Any value not listed throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected override int TypedConvert(CopyingStatus value, object parameter)
    {
        return value switch
        {
            CopyingStatus.PartiallyCopying => Resource.Drawable.ct_copying_partially,
            CopyingStatus.FullyCopying => Resource.Drawable.ct_copying_fully,
            CopyingStatus.StopsOut => Resource.Drawable.ct_copying_stop_out,
            CopyingStatus.SourceDisconnected or CopyingStatus.Disconnected => Resource.Drawable.ic_ct_copying_error_x22,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly CopyingStatusToImageIdConverter Instance = new CopyingStatusToImageIdConverter();
}
