/*
 * Static helpers turning volumes and quantities into text. The short form abbreviates exact
 * thousands and millions with k and m and otherwise prints the number with zero or two decimals.
 * The long form prints the full number with grouping. Both place the translated units after the
 * number, or before it when the base asset is a currency, and trim, so empty units leave just the
 * number. Quantities are delegated to QuantityFormatExtensions or the decimal extension.
 */
using System.Globalization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Services.AssetClass;
using Mobile.Domain.Copy;
using Mobile.Domain.Extensions;
using Math = System.Math;

namespace Mobile.ViewModels.Instrumentation.Formatting;

public static class SizeFormatHelper
{
    /// <summary>
    /// Divisor and threshold for the k abbreviation; the next field serves m.
    /// </summary>
    private static decimal Thousand = 1000m;
    private static decimal Million = 1000000m;
    /// <summary>
    /// In these formats {0} is the volume and {1} the translated units; currency formats put the
    /// units first, others last.
    /// </summary>
    private const string CurrencyFormatWithDecimals = "{1} {0:n2}";
    private const string OtherFormatWithDecimals = "{0:n2} {1}";
    private const string CurrencyFormat = "{1} {0:n0}";
    private const string OtherFormat = "{0:n0} {1}";

    /// <summary>
    /// Without a postfix only the number is returned. A null symbol gives the number with no units.
    /// unitsInTheEnd forces units after the number even for a currency base asset.
    /// </summary>
    public static string GetShortVolume(this decimal volume, ICIdSymbolInfo symbol, bool includePostfix = true, bool unitsInTheEnd = false, CultureInfo cultureInfo = null)
    {
        string volumeString = GetForexShortVolume(volume, cultureInfo);

        if(!includePostfix)
        {
            return volumeString;
        }

        if(symbol == null)
        {
            return AddAssetName(volumeString, String.Empty, AssetType.Other);
        }

        if(unitsInTheEnd)
        {
            return AddAssetName(volumeString, symbol.BaseAssetName, AssetType.Other);
        }

        return AddAssetName(volumeString, symbol.BaseAssetName, symbol.BaseAssetType);
    }

    /// <summary>
    /// Same flow as the overload above, but reads the symbol's MeasurementUnits and its base
    /// asset's type.
    /// </summary>
    public static string GetShortVolume(this decimal volume, ISymbol symbol, bool includePostfix = true, bool unitsInTheEnd = false, CultureInfo cultureInfo = null)
    {
        string volumeString = GetForexShortVolume(volume, cultureInfo);

        if(!includePostfix)
        {
            return volumeString;
        }

        if(symbol == null)
        {
            return AddAssetName(volumeString, String.Empty, AssetType.Other);
        }

        if(unitsInTheEnd)
        {
            return AddAssetName(volumeString, symbol.MeasurementUnits, AssetType.Other);
        }

        return AddAssetName(volumeString, symbol.MeasurementUnits, symbol.BaseAsset.AssetType);
    }

    public static string GetShortVolume(this decimal volume, string measurementUnits, AssetType baseAssetType, CultureInfo cultureInfo = null)
    {
        string volumeString = GetForexShortVolume(volume, cultureInfo);

        return AddAssetName(volumeString, measurementUnits, baseAssetType);
    }

    /// <summary>
    /// The short number followed by the measurement units, as for assets that are not currencies.
    /// </summary>
    public static string GetShortVolume(this decimal volume, string measurementUnits)
    {
        return GetShortVolume(volume, measurementUnits, AssetType.Other);
    }

    /// <summary>
    /// Number only: empty units leave nothing after the trim.
    /// </summary>
    public static string GetShortVolume(this decimal volume, CultureInfo cultureInfo = null)
    {
        return GetShortVolume(volume, string.Empty, AssetType.Other, cultureInfo);
    }

    public static string GetForexShortVolume(decimal volume, CultureInfo cultureInfo = null)
    {
        // Abbreviation applies only to exact multiples of 1000; 1500 fails this test and prints as
        // 1,500. Zero passes it but neither size check, so it ends as 0 below.
        if(Decimal.Remainder(volume, Thousand) == 0)
        {
            if(Math.Abs(volume) >= Million)
            {
                var miliions = volume / Million;
                
                // Up to four decimals with trailing zeros dropped: 1250000 gives 1.25m, 2000000
                // gives 2m, and -2000000 gives -2m via Math.Abs.
                return miliions.ToString("0.####'m'", cultureInfo);
            }
            
            if(Math.Abs(volume) >= Thousand)
            {
                var thousands = volume / Thousand;

                // Here the volume is a whole number of thousands below a million, so the quotient
                // is an integer: 250000 gives 250k.
                return thousands.ToString("0.#'k'", cultureInfo);
            }
        }

        // Whole values use n0 and fractional ones n2: 999.5 gives 999.50 and 1234.567 gives
        // 1,234.57 under en-US.
        if(Decimal.Truncate(volume) == volume)
        {
            return volume.ToString("n0");
        }

        return volume.ToString("n2");
    }

    public static string ConvertToLongVolumeString(decimal volume, ISymbol symbol, bool includeUnits = true)
    {
        return ConvertToLongVolumeString(
            volume,
            symbol.BaseAsset.AssetType,
            includeUnits ? symbol.MeasurementUnits : String.Empty);
    }

    public static string ConvertToLongVolumeString(decimal volume, AssetType assetType, string measurementUnits)
    {
        string format;
        // Fractional volumes get two decimals and whole ones none: 0.5 with non-currency units
        // reads 0.50 followed by the units, and 1500 as a currency reads the units, then 1,500.
        if (Decimal.Truncate(volume) != volume)
        {
            format = assetType == AssetType.Currency ? CurrencyFormatWithDecimals : OtherFormatWithDecimals;
        }
        else
        {
            format = assetType == AssetType.Currency ? CurrencyFormat : OtherFormat;
        }

        // Trim removes the stray space left when the translated units are empty.
        return
            string.Format(format, volume, SymbolNameTranslator.Translate(measurementUnits, true))
                .Trim();
    }

    private static string AddAssetName(string volume, string assetName, AssetType assetType)
    {
        // Null becomes empty before translation.
        string displayAssetName = string.IsNullOrEmpty(assetName) ? string.Empty : assetName;

        // Currency units go before the number, any other asset type after it.
        string format = assetType == AssetType.Currency ? "{1} {0}" : "{0} {1}";

        string result = string.Format(format, volume, SymbolNameTranslator.Translate(displayAssetName, true)).Trim();
        return result;
    }

    /// <summary>
    /// Routes to the lots postfix by passing isFakeSpreadBetting as false.
    /// </summary>
    [Obsolete("Use overridden method with isFakeSpreadBetting parameter")]
    public static string QuantityToString(this decimal quantity, bool includePostfix = false)
    {
        return quantity.QuantityToString(includePostfix, isFakeSpreadBetting: false);
    }
    
    /// <summary>
    /// The postfix form defers to QuantityFormatExtensions, which picks stakes or lots from
    /// isFakeSpreadBetting.
    /// </summary>
    public static string QuantityToString(this decimal quantity, bool includePostfix, bool isFakeSpreadBetting)
    {
        return includePostfix
            ? quantity.QuantityToStringWithPostfix(isFakeSpreadBetting)
            : quantity.ToStringWithSpaceAndPointSeparatorsRoundedToTwoDecimalPlaces();
    }
}
