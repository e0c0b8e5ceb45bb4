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

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;

/// <summary>
/// Details screen of a closing deal: its cards (symbol, volume, price, info, time, results and
/// fees), each a titled group of "label: value" lines; a line that its card hides is gone.
/// </summary>
public class DealDetailsView : BaseFullScreenFragment<DealDetailsViewModel>
{
    protected override int LayoutId => Resource.Layout.DealDetailsView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindVisibility(ProgressBar, vm => vm.IsLoading);

        Title(Resource.Id.dealDetails_symbolCardTitle, MobileStrings.Symbol);
        Line(bindingSet, Resource.Id.dealDetails_symbolName, vm => vm.SymbolCardViewModel, c => $"{c.SymbolNameTitle}: {c.SymbolName}");
        Line(bindingSet, Resource.Id.dealDetails_symbolDescription, vm => vm.SymbolCardViewModel, c => $"{c.SymbolDescriptionTitle}: {c.SymbolDescription}");
        Line(bindingSet, Resource.Id.dealDetails_openingDirection, vm => vm.SymbolCardViewModel, c => $"{MobileStrings.DealDetails_OpeningDirection}: {c.OpeningDirection}");
        Line(bindingSet, Resource.Id.dealDetails_closingDirection, vm => vm.SymbolCardViewModel, c => $"{MobileStrings.DealDetails_ClosingDirection}: {c.ClosingDirection}", c => c.IsClosingDirectionVisible);

        Title(Resource.Id.dealDetails_volumeCardTitle, MobileStrings.Volume);
        Line(bindingSet, Resource.Id.dealDetails_requestedSize, vm => vm.VolumeCardViewModel, c => $"{c.RequestedSizeTitle}: {c.RequestedSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_openingSize, vm => vm.VolumeCardViewModel, c => $"{c.OpeningSizeTitle}: {c.OpeningSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_filledSize, vm => vm.VolumeCardViewModel, c => $"{c.FilledSizeTitle}: {c.FilledSizeValue}");
        Line(bindingSet, Resource.Id.dealDetails_usdVolume, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.DealDetails_ClosingUSDVolume}: {c.ClosingUsdVolume}", c => c.AreUsdVolumesVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientBuys, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.Buy}: {c.ClientBuysVolume}", c => c.AreBuySellFieldsVisible);
        Line(bindingSet, Resource.Id.dealDetails_clientSells, vm => vm.VolumeCardViewModel, c => $"{MobileStrings.Sell}: {c.ClientSellsVolume}", c => c.AreBuySellFieldsVisible);

        Title(Resource.Id.dealDetails_priceCardTitle, MobileStrings.Price);
        Line(bindingSet, Resource.Id.dealDetails_entryPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.EntryPrice}: {c.EntryPrice}", c => c.IsEntryPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_openingPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.OpeningPrice}: {c.OpeningPrice}", c => c.IsOpeningPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.ClosingPrice}: {c.ClosingPrice}", c => c.IsClosingPriceVisible);
        Line(bindingSet, Resource.Id.dealDetails_spotPrice, vm => vm.PriceCardViewModel, c => $"{MobileStrings.SpotPrice}: {c.SpotPrice}", c => c.IsSpotPriceVisible);

        Title(Resource.Id.dealDetails_infoCardTitle, MobileStrings.Info);
        Line(bindingSet, Resource.Id.dealDetails_dealId, vm => vm.InfoCardViewModel, c => c.DealID);
        Line(bindingSet, Resource.Id.dealDetails_status, vm => vm.InfoCardViewModel, c => c.StatusString);
        Line(bindingSet, Resource.Id.dealDetails_requestingOrder, vm => vm.InfoCardViewModel, c => c.RequestingOrder, c => c.IsRequestingOrderVisible);
        Line(bindingSet, Resource.Id.dealDetails_resultingPosition, vm => vm.InfoCardViewModel, c => c.ResultingPosition);
        Line(bindingSet, Resource.Id.dealDetails_positionImpact, vm => vm.InfoCardViewModel, c => c.PositionImpact, c => c.IsPositionImpactVisible);
        Line(bindingSet, Resource.Id.dealDetails_channel, vm => vm.InfoCardViewModel, c => c.Channel, c => c.IsChannelVisible);
        Line(bindingSet, Resource.Id.dealDetails_label, vm => vm.InfoCardViewModel, c => c.Label, c => c.AreLabelAndCommentVisible);
        Line(bindingSet, Resource.Id.dealDetails_comment, vm => vm.InfoCardViewModel, c => $"{MobileStrings.Comment}: {c.Comment}", c => c.AreLabelAndCommentVisible);

        Title(Resource.Id.dealDetails_timeCardTitle, MobileStrings.Date);
        Line(bindingSet, Resource.Id.dealDetails_openingTime, vm => vm.TimeCardViewModel, c => $"{MobileStrings.Opening}: {c.OpeningTime}");
        Line(bindingSet, Resource.Id.dealDetails_matchingTime, vm => vm.TimeCardViewModel, c => c.MatchingTime, c => c.IsMatchingTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_executionTime, vm => vm.TimeCardViewModel, c => c.ExecutionTime, c => c.IsExecutionTimeVisible);
        Line(bindingSet, Resource.Id.dealDetails_closingTime, vm => vm.TimeCardViewModel, c => $"{MobileStrings.Closing}: {c.ClosingTime}", c => c.IsClosingTimeVisible);

        Title(Resource.Id.dealDetails_resultsCardTitle, MobileStrings.Fees);
        Line(bindingSet, Resource.Id.dealDetails_swaps, vm => vm.ResultsAndFeeCardViewModel, c => $"{c.RealizedSwapsTitle}: {c.RealizedSwaps}", c => c.AreSwapsVisible);
        Line(bindingSet, Resource.Id.dealDetails_brokerCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedBrokerCommissionShort}: {c.RealizedBrokerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_partnerCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedPartnerCommissionShort}: {c.RealizedPartnerCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_conversionFee, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedConversionFeeShort}: {c.RealizedCurrencyConversionFee}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_copyTradingCommission, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedCopyingCommissionShort}: {c.RealizedCopyTradingCommission}", c => c.AreCommissionsAndFeesVisible);
        Line(bindingSet, Resource.Id.dealDetails_grossProfit, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedGrossPnLShort}: {c.GrossRealizedPnL}");
        Line(bindingSet, Resource.Id.dealDetails_netProfit, vm => vm.ResultsAndFeeCardViewModel, c => $"{MobileStrings.RealisedNetPnLShort}: {c.NetRealizedPnL}");
    }

    private void Title(int id, string title) => FindViewById<TextView>(id).Text = title;

    /// <summary>
    /// One line of a card: its text while the card is there and shows the line, else gone.
    /// </summary>
    private void Line<TCard>(BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet, int id,
                             Expression<Func<DealDetailsViewModel, TCard>> card, Func<TCard, string> text, Func<TCard, bool> isVisible = null)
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
