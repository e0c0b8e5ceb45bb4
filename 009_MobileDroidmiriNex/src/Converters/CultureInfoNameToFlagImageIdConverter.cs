using System.Globalization;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The flag drawable of a language: a culture name ("en-GB", "de") is taken to its country (for a
/// neutral culture, the country of its specific culture, "de" → DE) and that country's flag is
/// looked up. Null when the name is empty or unknown, or no flag drawable exists.
/// </summary>
public sealed class CultureInfoNameToFlagImageIdConverter : ValueConverter<string, int?>
{
    public static readonly CultureInfoNameToFlagImageIdConverter Instance = new();

    private CultureInfoNameToFlagImageIdConverter()
    {
    }

    protected override int? TypedConvert(string value, object parameter)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        try
        {
            var culture = CultureInfo.CreateSpecificCulture(value);
            if (culture.LCID == CultureInfo.InvariantCulture.LCID || string.IsNullOrEmpty(culture.Name))
            {
                return null;
            }

            return CountryCodeToFlagImageIdConverter.Convert(new RegionInfo(culture.Name).TwoLetterISORegionName);
        }
        catch (System.ArgumentException)
        {
            // CultureNotFoundException derives from ArgumentException: an unknown name has no flag.
            return null;
        }
    }
}
