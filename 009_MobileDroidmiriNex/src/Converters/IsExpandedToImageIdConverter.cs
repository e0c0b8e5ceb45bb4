using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The arrow of an expandable row: pointing up while expanded (tap to collapse), down while
/// collapsed.
/// </summary>
public sealed class IsExpandedToImageIdConverter : ValueConverter<bool, int>
{
    public static readonly IsExpandedToImageIdConverter Instance = new();

    private IsExpandedToImageIdConverter()
    {
    }

    protected override int TypedConvert(bool value, object parameter) => value ? Resource.Drawable.ic_chevron_up : Resource.Drawable.ic_chevron_down;
}
