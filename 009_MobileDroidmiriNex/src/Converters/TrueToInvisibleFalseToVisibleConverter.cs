/*
 * Maps true to Invisible, which hides the view but keeps its layout space, and false to Visible.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrueToInvisibleFalseToVisibleConverter : ValueConverter<bool, ViewStates>
{
    public static readonly TrueToInvisibleFalseToVisibleConverter Instance = new();

    private TrueToInvisibleFalseToVisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(bool value, object parameter)
        => value ? ViewStates.Invisible : ViewStates.Visible;
}
