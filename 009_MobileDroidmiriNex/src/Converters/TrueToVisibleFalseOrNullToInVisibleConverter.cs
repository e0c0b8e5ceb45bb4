/*
 * Shows the view only for true. False and null both give Gone, so the hidden view also gives up
 * its layout space.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrueToVisibleFalseOrNullToInVisibleConverter : ValueConverter<bool?, ViewStates>
{
    public static readonly TrueToVisibleFalseOrNullToInVisibleConverter Instance = new();

    private TrueToVisibleFalseOrNullToInVisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(bool? value, object parameter)
        => value == true ? ViewStates.Visible : ViewStates.Gone;
}
