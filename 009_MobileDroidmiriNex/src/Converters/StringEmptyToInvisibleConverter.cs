using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Hides a text view (keeping its room) while its text is null or empty.
/// </summary>
public sealed class StringEmptyToInvisibleConverter : ValueConverter<string, ViewStates>
{
    public static readonly StringEmptyToInvisibleConverter Instance = new();

    private StringEmptyToInvisibleConverter()
    {
    }

    protected override ViewStates TypedConvert(string value, object parameter) => string.IsNullOrEmpty(value) ? ViewStates.Invisible : ViewStates.Visible;
}
