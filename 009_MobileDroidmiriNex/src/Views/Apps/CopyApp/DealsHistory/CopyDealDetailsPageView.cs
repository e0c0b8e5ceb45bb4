/*
 * Shows the details of one copied deal by reusing the trade app's DealDetailsView. Each override
 * hands the base view an expression that picks the loading flag or one card view model from
 * CopyDealDetailsPageViewModel. The base class can therefore work with the cards without knowing
 * this view model type.
 */
using System;
using System.Linq.Expressions;
using Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;
using Mobile.ViewModels.DealDetails.Volume;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.DealsHistory
{
    /// <summary>
    /// Details of a copied deal that a strategy's or follower's History row opens: the cards of the account's deal details.
    /// </summary>
    public class CopyDealDetailsPageView : DealDetailsView<CopyDealDetailsPageViewModel>
    {
        /// <summary>
        /// These are expressions rather than compiled delegates, so the receiving code gets the
        /// member path itself and not only a way to read a value.
        /// </summary>
        protected override Expression<Func<CopyDealDetailsPageViewModel, bool>> IsLoading => vm => vm.IsLoading;
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsSymbolCardViewModel>> SymbolCard => vm => vm.SymbolCardViewModel;
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsVolumeCardViewModel>> VolumeCard => vm => vm.VolumeCardViewModel;
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsPriceCardViewModel>> PriceCard => vm => vm.PriceCardViewModel;
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsInfoCardViewModel>> InfoCard => vm => vm.InfoCardViewModel;
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsTimeCardViewModel>> TimeCard => vm => vm.TimeCardViewModel;
        /// <summary>
        /// The results card is fed from ResultsAndFeeCardViewModel, the one override whose name
        /// differs from the property it reads.
        /// </summary>
        protected override Expression<Func<CopyDealDetailsPageViewModel, IDealDetailsResultsAndFeeCardViewModel>> ResultsCard => vm => vm.ResultsAndFeeCardViewModel;
    }
}
