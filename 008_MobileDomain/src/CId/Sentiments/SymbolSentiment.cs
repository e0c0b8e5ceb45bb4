/*
 * Holds buy and sell percentages for one symbol and raises Updated after every change, even when
 * the values are the same.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.CId.Sentiments;

public class SymbolSentiment : ISymbolSentiment
{
    public event Action? Updated;

    /// <summary>
    /// Starts obsolete with no data. MarkAsObsolete keeps the last percentages and HasData, so
    /// stale numbers stay readable.
    /// </summary>
    public bool IsObsolete { get; private set; } = true;
    public bool HasData { get; private set; }
    public decimal SellPercentage { get; private set; }
    public decimal BuyPercentage { get; private set; }

    public void MarkAsObsolete()
    {
        IsObsolete = true;
        Updated.Raise();
    }

    public void Update(decimal buyPercentage, decimal sellPercentage)
    {
        BuyPercentage = buyPercentage;
        SellPercentage = sellPercentage;
        HasData = true;
        IsObsolete = false;
        Updated.Raise();
    }
}
