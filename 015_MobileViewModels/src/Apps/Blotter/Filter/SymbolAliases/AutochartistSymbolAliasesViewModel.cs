/*
 * Autochartist variant of the symbol-alias filter screen. The shared base view model does all the
 * loading, option building and applying. This class supplies only three things: which alias to
 * read from each SymbolAlias, the blotter item type passed to each option, and the analytics
 * screen id.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;

[Export<AutochartistSymbolAliasesViewModel>]
public class AutochartistSymbolAliasesViewModel : SymbolAliasesViewModelBase
{
    /// <summary>
    /// Every dependency is handed unchanged to the base constructor; nothing is stored here.
    /// </summary>
    public AutochartistSymbolAliasesViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        ILazySymbolAliasesRepository lazySymbolAliasesRepository,
        ILazyLightSymbolRepository lazyLightSymbolRepository,
        IBlotterFilterRepository blotterFilterRepository,
        IMutableFilterFactory mutableFilterFactory,
        IBlotterFilterUpdatingServiceFactory blotterFilterUpdatingServiceFactory,
        IFilterOptionFactory filterOptionFactory,
        IFilterGroupViewModelFactory filterGroupViewModelFactory,
        INavigationService navigationService,
        IBlotterItemRepository blotterItemRepository,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, lazySymbolAliasesRepository,
            lazyLightSymbolRepository, blotterFilterRepository, mutableFilterFactory, blotterFilterUpdatingServiceFactory,
            filterOptionFactory, filterGroupViewModelFactory, navigationService, blotterItemRepository, mobileRelayCommandFactory,
            validationAdapterFactory)
    {
    }

    /// <summary>
    /// The base keeps only aliases whose Autochartist alias HasChars, and merges aliases that share
    /// the same Autochartist alias into a single option.
    /// </summary>
    protected override Func<SymbolAlias, string> AliasGetter { get; } = alias => alias.AutochartistAlias;

    public override string AnalyticScreenId => "AutochartistSymbolAliases";

    /// <summary>
    /// The base passes this, together with each alias and the mutable filter, to the option factory
    /// when it builds the option list.
    /// </summary>
    protected override BlotterItemType ItemType => BlotterItemType.AutochartistItem;
}
