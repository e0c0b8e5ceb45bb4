using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class NullToGoneNotNullToVisibleConverter : ValueConverter<object, ViewStates>
{
    public static readonly NullToGoneNotNullToVisibleConverter Instance = new();

    private NullToGoneNotNullToVisibleConverter()
    {
    }

    /// <summary>
    /// Any non-null value shows the view; null hides it without keeping its space.
    /// </summary>
    protected override ViewStates TypedConvert(object value, object parameter)
        => value != null ? ViewStates.Visible : ViewStates.Gone;
}
