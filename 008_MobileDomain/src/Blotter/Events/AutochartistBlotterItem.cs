/*
 * Blotter entry that pairs an Autochartist result with its symbol model. Both are stored
 * read-only, while the base class keeps the id and time.
 */
namespace Mobile.Domain.Blotter.Events;

using Autochartist;
using Symbols;

public class AutochartistBlotterItem : BlotterItemBase, IAutochartistBlotterItem
{
    /// <summary>
    /// Qualified with Events because the field's own name hides the enum type inside this class.
    /// </summary>
    public static readonly BlotterItemType BlotterItemType = Events.BlotterItemType.Autochartist;

    public AutochartistBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, ISymbol symbolModel,
        IAutochartist autochartist)
        : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        Autochartist = autochartist;
        SymbolModel = symbolModel;
    }

    public IAutochartist Autochartist { get; }
    public ISymbol SymbolModel { get; }
}
