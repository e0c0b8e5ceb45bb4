using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The inverse of TrueToVisibleFalseToGoneConverter: false shows the view, true removes it from
/// the layout.
/// </summary>
public sealed class FalseToVisibleTrueToGoneConverter : ValueConverter<bool, ViewStates>
{
    public static readonly FalseToVisibleTrueToGoneConverter Instance = new();

    private FalseToVisibleTrueToGoneConverter()
    {
    }

    public ViewStates Convert(bool value) => value ? ViewStates.Gone : ViewStates.Visible;

    protected override ViewStates TypedConvert(bool value, object parameter) => Convert(value);
}
