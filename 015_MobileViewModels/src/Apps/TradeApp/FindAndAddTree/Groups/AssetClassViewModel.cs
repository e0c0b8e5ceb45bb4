/*
 * Expandable group for one asset class. Its items are the default category's symbol view models
 * joined by ConcatArrays with the asset class's symbol category view models. The name comes from
 * the asset class. The group owns every item and disposes them all when it is disposed.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree.Groups;

public class AssetClassViewModel : ExpandableSymbolsGroupViewModelBase, IAssetClassViewModel
{
    private readonly IDisposable[] _items;

    public AssetClassViewModel(
        IAssetClass assetClass,
        ICollection<IDisposable> defaultCategorySymbols, 
        ICollection<IDisposable> symbolCategories,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mobileRelayCommandFactory)
    {

        _items = defaultCategorySymbols.ConcatArrays(symbolCategories);
        Name = assetClass.Name;
    }

    /// <summary>
    /// Returns the array built in the constructor.
    /// </summary>
    public override IEnumerable<object> Items => _items;

    public override string Name { get; }

    #region Overrides of ViewModel

    public override void Dispose()
    {
        // Disposes the children before the base class.
        _items.DisposeAll();
        base.Dispose();
    }

    #endregion
}
