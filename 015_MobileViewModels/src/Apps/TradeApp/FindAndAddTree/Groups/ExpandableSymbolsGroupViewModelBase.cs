using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree.Groups;

/// <summary>
/// This Abstract class is a common class between <see cref="AssetClassViewModel"/> and <see cref="SymbolCategoryViewModel"/>
/// but have recognizable name <see cref="Name"/> and can be expanded.
/// </summary>
public abstract class ExpandableSymbolsGroupViewModelBase : ExpandableViewModelBase<object>, IExpandableSymbolsViewModelGroup
{
    /// <summary>
    /// Items are typed as object so one group can list both symbol rows and nested category groups.
    /// </summary>
    protected ExpandableSymbolsGroupViewModelBase(IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mobileRelayCommandFactory)
    {
    }

    /// <summary>
    /// The name of this group that can be a symbol category name and/or a asset class name.
    /// </summary>
    public abstract string Name { get; }
}
