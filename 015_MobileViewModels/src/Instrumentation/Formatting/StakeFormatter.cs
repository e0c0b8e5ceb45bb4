/*
 * Formats a stake in the deposit asset with zero decimals for JPY and two otherwise, optionally
 * followed by the translated asset name. The trim drops the trailing space when that translation
 * is empty.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(IStakeFormatter))]
public class StakeFormatter : IStakeFormatter
{
    public string Format(decimal stake, string depositAssetDisplayName, bool includeAssetName)
    {
        return FormatStake(stake, depositAssetDisplayName, includeAssetName);
    }

    private static string FormatStake(decimal stake, string depositAssetDisplayName, bool includeAssetName)
    {
        // Unlike MoneyFormatHelper.FormatMoneyWithCurrency, no non-breaking space conversion is
        // applied here.
        string stakeString = string.Format(MoneyFormatHelper.GetMoneyWithCurrencyFormatString(depositAssetDisplayName), stake);

        if (!includeAssetName)
        {
            return stakeString;
        }

        string translatedDepositAssetName = SymbolNameTranslator.Translate(depositAssetDisplayName, true);
        string result = (stakeString + " " + translatedDepositAssetName).Trim();
        return result;
    }
}
