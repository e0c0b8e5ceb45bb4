/*
 * Wraps one historical copy deal for a list row. The constructor reads the deal once and fixes the
 * symbol name, opening side, net profit and its formatted text. It also builds the time and size
 * value sources and a command that opens the deal details page. Values tied to the closing detail
 * stay null or empty when the deal has none. Dispose releases the two time value sources before
 * calling the base.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory
{
    using System;
    using Core.Binding.Core;
    using Domain.Copy.StrategyProviders.History;
    using Domain.Symbols;
    using Instrumentation.Formatting;
    using Commands.Navigation;
    using LocalizedStrings;
    using Base;
    using Domain.Traders;
    using Mobile.ViewModels.ValueSources;
    using Mobile.ViewModels.ValueSources.Threading;

    public class CopyDealViewModel : ViewModel, ICopyDealViewModel
    {
        public CopyDealViewModel(ICopyDeal copyDeal,
                                 IAssetInfo strategyProviderDepositCurrencyInfo,
                                 IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
                                 ICopyFormattedSizeValueSourceViewModelFactory copyFormattedSizeValueSourceViewModelFactory,
                                 INavigationCommandFactory navigationCommandFactory,
                                 IMoneyFormatter moneyFormatter)
        {
            Deal = copyDeal;
            SymbolName = copyDeal.Symbol.Name;
            Side = copyDeal.GetOpeningDirection();
            // Null when ClosePositionDetail is null; the NetPL.HasValue check below depends on
            // this.
            NetPL = copyDeal.ClosePositionDetail?.NetProfit;
            // Opening time comes from the close detail, so a deal without one gets a value source
            // built from null; closing time uses the deal's own ExecutionTime instead.
            OpeningTime = userOffsetTimeValueSourceFactory.CreateViewModel(copyDeal.ClosePositionDetail?.PositionOpenTime);
            ClosingTime = userOffsetTimeValueSourceFactory.CreateViewModel(copyDeal.ExecutionTime);
            // The parameter carries this same deal and currency info; the details page closes
            // itself if either of them is null.
            ShowDetailsCommand = navigationCommandFactory.Create(typeof(DealDetails.CopyDealDetailsPageViewModel),
                                                                new DealDetails.CopyDealDetailsPageViewModelParameter
                                                                {
                                                                    CopyDeal = copyDeal,
                                                                    ProviderCurrencyInfo = strategyProviderDepositCurrencyInfo
                                                                });
            FormattedSize = copyFormattedSizeValueSourceViewModelFactory.Create(copyDeal.Symbol, Domain.Sizes.Size.FromVolume(copyDeal.FilledVolume, 1));
            // Uses the provider deposit currency's Digits as the precision; with no net profit the
            // text is an empty string rather than null.
            NetPLFormatted = NetPL.HasValue ? moneyFormatter.FormatWithPrecision(NetPL.Value, strategyProviderDepositCurrencyInfo.Digits) : string.Empty;

        }

        public ICopyDeal Deal { get; }

        public string SymbolName { get; }

        public TradeSide Side { get;  }

        public IThreadSafeValueSourceViewModel<string> FormattedSize { get;  }

        public decimal? NetPL { get;  }

        public string NetPLFormatted { get; }
        
        public IThreadSafeValueSourceViewModel<DateTime?> OpeningTime { get;  }

        public IThreadSafeValueSourceViewModel<DateTime?> ClosingTime { get;  }

        public IMobileCommand ShowDetailsCommand { get;  }

        public override void Dispose()
        {
            OpeningTime.Dispose();
            ClosingTime.Dispose();
            base.Dispose();
        }
    }
}
