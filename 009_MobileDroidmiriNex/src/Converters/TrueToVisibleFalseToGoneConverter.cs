/*
 * Maps true to Visible and false to Gone. The public Convert applies the same rule outside
 * bindings, and TypedConvert forwards to it.
 */
using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrueToVisibleFalseToGoneConverter : ValueConverter<bool, ViewStates>
{
    public static readonly TrueToVisibleFalseToGoneConverter Instance = new();

    private TrueToVisibleFalseToGoneConverter()
    {
    }

    public ViewStates Convert(bool value) => value ? ViewStates.Visible : ViewStates.Gone;

    protected override ViewStates TypedConvert(bool value, object parameter) => Convert(value);
}
