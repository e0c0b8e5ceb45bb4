/*
 * Expandable group for one symbol category. Its items are the passed symbol view models, and its
 * initial expanded state and name are read from the category. Disposing the group disposes every
 * item.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Commands;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree.Groups;

public class SymbolCategoryViewModel : ExpandableSymbolsGroupViewModelBase, ISymbolCategoryViewModel
{
    private readonly ICollection<IDisposable> _items;

    public SymbolCategoryViewModel(ISymbolCategory symbolCategory, ICollection<IDisposable> symbolViewModels, IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mobileRelayCommandFactory)
    {
        // The collection is stored as given, and this group disposes its items, so the caller
        // should not dispose them separately.
        _items = symbolViewModels;
        // Expanded is read once; later changes on the category are not followed.
        IsExpanded = symbolCategory.Expanded;
        Name = symbolCategory.Name;
    }

    public override IEnumerable<object> Items => _items;

    /// <summary>
    /// The name of this symbol category.
    /// </summary>
    public override string Name { get; }

    #region Overrides of ViewModel

    public override void Dispose()
    {
        _items.DisposeAll();
        base.Dispose();
    }

    #endregion
}
