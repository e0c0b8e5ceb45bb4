/*
 * Appends a localized postfix to a quantity after a space. The public overload chooses the stakes
 * string for fake spread betting and the lots string otherwise. The private overload does the
 * formatting.
 */
using Mobile.Domain.Extensions;
using Mobile.LocalizedStrings;
namespace Mobile.ViewModels.Instrumentation.Formatting;

public static class QuantityFormatExtensions
{
    public static string QuantityToStringWithPostfix(this decimal quantity, bool isFakeSpreadBetting = false)
    {
        return QuantityToStringWithPostfix(quantity, isFakeSpreadBetting ? MobileStrings.Stakes : MobileStrings.LotsAsObjective);
    }

    private static string QuantityToStringWithPostfix(this decimal quantity, string postfix)
    {
        return $"{quantity.ToStringWithSpaceAndPointSeparatorsRoundedToTwoDecimalPlaces()} {postfix}";
    }
}
