using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The flag drawable of a currency: the country of an ISO currency code is its first two letters
/// ("USD" → US, "EUR" → EU). Null when the name is not a currency code or no flag drawable exists.
/// </summary>
public sealed class CurrencyNameToImageIdConverter : ValueConverter<string, int?>
{
    public static readonly CurrencyNameToImageIdConverter Instance = new();

    private CurrencyNameToImageIdConverter()
    {
    }

    public static int? Convert(string currencyName)
    {
        if (string.IsNullOrWhiteSpace(currencyName) || currencyName.Trim().Length != 3)
        {
            return null;
        }

        return CountryCodeToFlagImageIdConverter.Convert(currencyName.Trim().Substring(0, 2));
    }

    protected override int? TypedConvert(string value, object parameter) => Convert(value);
}
