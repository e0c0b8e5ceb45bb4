using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Shows a currency's icon only when the currency has a flag drawable.
/// </summary>
public sealed class CurrencyNameToIconVisibilityConverter : ValueConverter<string, ViewStates>
{
    public static readonly CurrencyNameToIconVisibilityConverter Instance = new();

    private CurrencyNameToIconVisibilityConverter()
    {
    }

    protected override ViewStates TypedConvert(string value, object parameter)
        => CurrencyNameToImageIdConverter.Convert(value).HasValue ? ViewStates.Visible : ViewStates.Gone;
}
