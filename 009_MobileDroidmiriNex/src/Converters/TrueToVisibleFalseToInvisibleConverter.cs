/*
 * Maps true to Visible and false to Invisible, so the hidden view still takes its layout space.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrueToVisibleFalseToInvisibleConverter : ValueConverter<bool, ViewStates>
{
    public static readonly TrueToVisibleFalseToInvisibleConverter Instance = new();

    private TrueToVisibleFalseToInvisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(bool value, object parameter)
        => value ? ViewStates.Visible : ViewStates.Invisible;
}
