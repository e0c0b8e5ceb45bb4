/*
 * Normalises a comma-separated id list into a ", "-joined list of the nonzero ids that parse as
 * long.
 */
using System.Linq;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy;

public static class BalanceHistoryIdFormatter
{
    internal static string Format(string balanceHistoryIdString)
    {
        if (balanceHistoryIdString.IsNullOrEmpty())
            return string.Empty;

        return balanceHistoryIdString.Split(',')
            .Select(id =>
            {
                // A part that fails to parse leaves 0, so "12,abc,7" becomes "12, 7".
                long.TryParse(id, out var parsedId);
                return parsedId;
            })
            .Except(0L)
            .JoinToString(", ");
    }
}
