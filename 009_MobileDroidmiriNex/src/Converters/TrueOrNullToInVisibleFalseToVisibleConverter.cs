/*
 * Hides the view with Gone, which also gives up its layout space, when the value is true or null.
 * Only false gives Visible.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrueOrNullToInVisibleFalseToVisibleConverter : ValueConverter<bool?, ViewStates>
{
    public static readonly TrueOrNullToInVisibleFalseToVisibleConverter Instance = new();

    private TrueOrNullToInVisibleFalseToVisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(bool? value, object parameter)
        => value == null || value == true ? ViewStates.Gone : ViewStates.Visible;
}
