/*
 * Contract for a deal details page in the copy app. It exposes a loading flag, a title, an
 * analytics screen id and six card view models, each showing one part of a deal: symbol, volume,
 * price, info, time, and results and fee. Changes are announced through INotifyPropertyChanged,
 * and the page is IDisposable.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails
{
    using System.Threading.Tasks;
    using Core.Container;
    using Core.Tools.Cancellation;
    using Core.Tools.Threading.Dispatcher;
    using LocalizedStrings;
    using Mobile.ViewModels.DealDetails.Symbol;
    using DealDetails.Cards.Volume;
    using Mobile.ViewModels.DealDetails.Price;
    using Mobile.ViewModels.DealDetails.Info;
    using Mobile.ViewModels.DealDetails.Time;
    using Mobile.ViewModels.DealDetails.ResultsAndFee;
    using Cards;
    using Services.Navigation;
    using Base;
    using Validation;

    public interface ICopyDealDetailsPageViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsLoading { get; }
        string AnalyticScreenId { get; }
        string Title { get; }
        IDealDetailsSymbolCardViewModel SymbolCardViewModel { get; }
        /// <summary>
        /// The volume card has its own copy-specific type, unlike the other cards, which use the
        /// shared deal details types.
        /// </summary>
        ICopyDealDetailsVolumeCardViewModel VolumeCardViewModel { get; }
        IDealDetailsPriceCardViewModel PriceCardViewModel { get; }
        IDealDetailsInfoCardViewModel InfoCardViewModel { get; }
        IDealDetailsTimeCardViewModel TimeCardViewModel { get; }
        IDealDetailsResultsAndFeeCardViewModel ResultsAndFeeCardViewModel { get; }
    }
}
