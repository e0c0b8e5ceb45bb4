using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A null or empty text hides its view (gone); any other text shows it.
/// </summary>
public sealed class NullOrEmptyStringToGoneOtherwiseVisibleConverter : ValueConverter<string, ViewStates>
{
    public static readonly NullOrEmptyStringToGoneOtherwiseVisibleConverter Instance = new();

    private NullOrEmptyStringToGoneOtherwiseVisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(string value, object parameter) =>
        string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
}
