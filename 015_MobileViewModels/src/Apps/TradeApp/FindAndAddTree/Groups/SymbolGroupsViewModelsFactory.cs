/*
 * Creates the two kinds of expandable symbol group and passes each one the relay command factory
 * that their shared base class needs. The caller supplies the child view models already built. The
 * created group takes ownership of them and disposes them with itself.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree.Groups;

[Export(typeof(ISymbolGroupsViewModelsFactory))]
public class SymbolGroupsViewModelsFactory : ISymbolGroupsViewModelsFactory
{
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public SymbolGroupsViewModelsFactory(IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// The symbolViewModels collection becomes the category group's items.
    /// </summary>
    public ISymbolCategoryViewModel CreateSymbolCategoryViewModel(ISymbolCategory symbolCategory, ICollection<IDisposable> symbolViewModels)
    {
        return new SymbolCategoryViewModel(symbolCategory, symbolViewModels, _mobileRelayCommandFactory);
    }

    /// <summary>
    /// The default category symbols and the category groups are both given to the new asset class
    /// group, which joins them into its items.
    /// </summary>
    public IAssetClassViewModel CreateAssetClassViewModel(IAssetClass assetClass, ICollection<IDisposable> defaultCategorySymbols, ICollection<IDisposable> symbolCategories)
    {
        return new AssetClassViewModel(assetClass, defaultCategorySymbols, symbolCategories, _mobileRelayCommandFactory);
    }
}
