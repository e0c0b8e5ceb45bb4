/*
 * Gives the overview card the provider's main details view model and a translated USD currency
 * code, both computed once in the constructor.
 */
using System;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Core.Container;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

[Export(InstanceKind.Singleton, typeof(IStrategyProviderDetailsCardViewModel))]
public class StrategyProviderDetailsCardViewModel : ViewModel, IStrategyProviderDetailsCardViewModel
{
    private const string UsdCode = "USD";

    public StrategyProviderDetailsCardViewModel(IStrategyProviderContext strategyProviderContext,
        Func<IStrategyProvider, IStrategyProviderMainDetailsViewModel> strategyProviderMainDetailsViewModelFactory,
        ISymbolNameTranslatorService symbolNameTranslatorService)
    {
        MainDetailsViewModel = strategyProviderMainDetailsViewModelFactory.Invoke(strategyProviderContext.StrategyProvider);
        // The fixed USD code is passed through the symbol name translator, so the displayed code
        // is whatever that service returns.
        UsdCurrencyCode = symbolNameTranslatorService.Translate(UsdCode);
    }

    public string UsdCurrencyCode { get; }

    public IStrategyProviderMainDetailsViewModel MainDetailsViewModel { get; }

    public override void Dispose()
    {
        // The main details view model is created here, so this card disposes it.
        MainDetailsViewModel.Dispose();

        base.Dispose();
    }
}
