using System;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;
using Mobile.ViewModels.DealDetails.Volume;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;

/// <summary>
/// Details screen of a closing deal of the account's history.
/// </summary>
public class DealDetailsView : DealDetailsView<DealDetailsViewModel>
{
    protected override Expression<Func<DealDetailsViewModel, bool>> IsLoading => vm => vm.IsLoading;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsSymbolCardViewModel>> SymbolCard => vm => vm.SymbolCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsVolumeCardViewModel>> VolumeCard => vm => vm.VolumeCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsPriceCardViewModel>> PriceCard => vm => vm.PriceCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsInfoCardViewModel>> InfoCard => vm => vm.InfoCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsTimeCardViewModel>> TimeCard => vm => vm.TimeCardViewModel;
    protected override Expression<Func<DealDetailsViewModel, IDealDetailsResultsAndFeeCardViewModel>> ResultsCard => vm => vm.ResultsAndFeeCardViewModel;
}

/// <summary>
/// Details screen of a closing deal (the account's or a copied one): its cards (symbol, volume,
/// price, info, time, results and fees), each a titled group of "label: value" lines; a line that
/// its card hides is gone.
/// </summary>
public abstract class DealDetailsView<TViewModel> : BaseFullScreenFragment<TViewModel> where TViewModel : class, INavigatableViewModel
{
    protected override int LayoutId => Resource.Layout.DealDetailsView;

    protected abstract Expression<Func<TViewModel, bool>> IsLoading { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsSymbolCardViewModel>> SymbolCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsVolumeCardViewModel>> VolumeCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsPriceCardViewModel>> PriceCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsInfoCardViewModel>> InfoCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsTimeCardViewModel>> TimeCard { get; }
    protected abstract Expression<Func<TViewModel, IDealDetailsResultsAndFeeCardViewModel>> ResultsCard { get; }

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindVisibility(ProgressBar, IsLoading);

        Title(Resource.Id.dealDetails_symbolCardTitle, MobileStrings.Symbol);
        Line(bindingSet, Resource.Id.dealDetails_symbolName, SymbolCard, c => $"{c.SymbolNameTitle}: {c.SymbolName}");
        Line(bindingSet, Resource.Id.dealDetails_symbolDescription, SymbolCard, c => $"{c.SymbolDescriptionTitle}: {c.SymbolDescription}");
        Line(bindingSet, Resource.Id.dealDetails_openingDirection, SymbolCard, c => $"{MobileStrings.DealDetails_OpeningDirection}: {c.OpeningDirection}");
        Line(bindingSet, Resource.Id.dealDetails_closingDirection, SymbolCard, c => $"{MobileStrings.DealDetails_ClosingDirection}: {c.ClosingDirection}", c => c.IsClosingDirectionVisible);

        Title(Resource.Id.dealDetails_volumeCardTitle, MobileStrings.Volume);
        Line(bindingSet, Resource.Id.dealDetails_requestedSize, VolumeCard, c => $"{c.RequestedSizeTitle}: {c.RequestedSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_openingSize, VolumeCard, c => $"{c.OpeningSizeTitle}: {c.OpeningSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_filledSize, VolumeCard, c => $"{c.FilledSizeTitle}: {c.FilledSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_usdVolume, VolumeCard, c => $"{MobileStrings.DealDetails_ClosingUSDVolume}: {c.ClosingUsdVolume}", c => c.AreUsdVolumesVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientBuys, VolumeCard, c => $"{MobileStrings.Buy}: {c.ClientBuysVolume}", c => c.AreBuySellFieldsVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientSells, VolumeCard, c => $"{MobileStrings.Sell}: {c.ClientSellsVolume}", c => c.AreBuySellFieldsVisible);

        Title(Resource.Id.dealDetails_priceCardTitle, MobileStrings.Price);
        Line(bindingSet, Resource.Id.dealDetails_entryPrice, PriceCard, c => $"{MobileStrings.EntryPrice}: {c.EntryPrice}", c => c.IsEntryPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_openingPrice, PriceCard, c => $"{MobileStrings.OpeningPrice}: {c.OpeningPrice}", c => c.IsOpeningPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingPrice, PriceCard, c => $"{MobileStrings.ClosingPrice}: {c.ClosingPrice}", c => c.IsClosingPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_spotPrice, PriceCard, c => $"{MobileStrings.SpotPrice}: {c.SpotPrice}", c => c.IsSpotPriceVisible);

        Title(Resource.Id.dealDetails_infoCardTitle, MobileStrings.Info);
        Line(bindingSet, Resource.Id.dealDetails_dealId, InfoCard, c => c.DealID);
        Line(bindingSet, Resource.Id.dealDetails_status, InfoCard, c => c.StatusString);
        Line(bindingSet, Resource.Id.dealDetails_requestingOrder, InfoCard, c => c.RequestingOrder, c => c.IsRequestingOrderVisible);
        Line(bindingSet, Resource.Id.dealDetails_resultingPosition, InfoCard, c => c.ResultingPosition);
        Line(bindingSet, Resource.Id.dealDetails_positionImpact, InfoCard, c => c.PositionImpact, c => c.IsPositionImpactVisible);
        Line(bindingSet, Resource.Id.dealDetails_channel, InfoCard, c => c.Channel, c => c.IsChannelVisible);
        Line(bindingSet, Resource.Id.dealDetails_label, InfoCard, c => c.Label, c => c.AreLabelAndCommentVisible);
        Line(bindingSet, Resource.Id.dealDetails_comment, InfoCard, c => $"{MobileStrings.Comment}: {c.Comment}", c => c.AreLabelAndCommentVisible);

        Title(Resource.Id.dealDetails_timeCardTitle, MobileStrings.Date);
        Line(bindingSet, Resource.Id.dealDetails_openingTime, TimeCard, c => $"{MobileStrings.Opening}: {c.OpeningTime}");
        Line(bindingSet, Resource.Id.dealDetails_matchingTime, TimeCard, c => c.MatchingTime, c => c.IsMatchingTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_executionTime, TimeCard, c => c.ExecutionTime, c => c.IsExecutionTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingTime, TimeCard, c => $"{MobileStrings.Closing}: {c.ClosingTime}", c => c.IsClosingTimeVisible);

        Title(Resource.Id.dealDetails_resultsCardTitle, MobileStrings.Fees);
        Line(bindingSet, Resource.Id.dealDetails_swaps, ResultsCard, c => $"{c.RealizedSwapsTitle}: {c.RealizedSwaps}", c => c.AreSwapsVisible);
        Line(bindingSet, Resource.Id.dealDetails_brokerCommission, ResultsCard, c => $"{MobileStrings.RealisedBrokerCommissionShort}: {c.RealizedBrokerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_partnerCommission, ResultsCard, c => $"{MobileStrings.RealisedPartnerCommissionShort}: {c.RealizedPartnerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_conversionFee, ResultsCard, c => $"{MobileStrings.RealisedConversionFeeShort}: {c.RealizedCurrencyConversionFee}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_copyTradingCommission, ResultsCard, c => $"{MobileStrings.RealisedCopyingCommissionShort}: {c.RealizedCopyTradingCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_grossProfit, ResultsCard, c => $"{MobileStrings.RealisedGrossPnLShort}: {c.GrossRealizedPnL}");
        Line(bindingSet, Resource.Id.dealDetails_netProfit, ResultsCard, c => $"{MobileStrings.RealisedNetPnLShort}: {c.NetRealizedPnL}");
    }

    private void Title(int id, string title) => FindViewById<TextView>(id).Text = title;

    /// <summary>
    /// One line of a card: its text while the card is there and shows the line, else gone.
    /// </summary>
    private void Line<TCard>(BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet, int id,
                             Expression<Func<TViewModel, TCard>> card, Func<TCard, string> text, Func<TCard, bool> isVisible = null)
        where TCard : class
    {
        bindingSet.BindOneWay(FindViewById<TextView>(id), (v, c) =>
        {
            var shown = c != null && (isVisible?.Invoke(c) ?? true);
            v.Text = shown ? text(c) : string.Empty;
            v.Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
        }, card);
    }
}
