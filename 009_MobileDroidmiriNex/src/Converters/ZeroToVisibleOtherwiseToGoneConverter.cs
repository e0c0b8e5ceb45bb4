/*
 * Shows the view only when the value is exactly zero. Any other value, negative included, gives
 * Gone.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ZeroToVisibleOtherwiseToGoneConverter : ValueConverter<int, ViewStates>
{
    public static readonly ZeroToVisibleOtherwiseToGoneConverter Instance = new();

    private ZeroToVisibleOtherwiseToGoneConverter()
    {
    }

    protected override ViewStates TypedConvert(int value, object parameter)
        => value == 0 ? ViewStates.Visible : ViewStates.Gone;
}
