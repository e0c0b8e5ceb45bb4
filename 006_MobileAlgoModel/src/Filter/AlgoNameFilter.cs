using System;
using System.Linq;

namespace Mobile.AlgoModel.Filter;

/// <summary>
/// A name matches when every word of the keyword starts a word of the name, ignoring case:
/// "mov av" matches "Moving Average", "ma" matches "MA Crossover". An empty keyword matches all.
/// </summary>
public sealed class AlgoNameFilter : IAlgoNameFilter
{
    private static readonly char[] _separators = { ' ', '-', '_', '.', '(', ')', ',', '/' };

    public bool Matches(string keyword, string algoName)
    {
        if (string.IsNullOrWhiteSpace(keyword))
        {
            return true;
        }

        if (string.IsNullOrEmpty(algoName))
        {
            return false;
        }

        if (algoName.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        var nameWords = algoName.Split(_separators, StringSplitOptions.RemoveEmptyEntries);
        var keywordWords = keyword.Split(_separators, StringSplitOptions.RemoveEmptyEntries);

        return keywordWords.All(keywordWord =>
            nameWords.Any(nameWord => nameWord.StartsWith(keywordWord, StringComparison.OrdinalIgnoreCase)));
    }
}
