/*
 * Volume card for a deal, with requested, opening and filled sizes and their titles. It also shows
 * USD volumes and client buy and sell volumes, and each of those two groups has its own visibility
 * flag.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.DealDetails.Volume;

public interface IDealDetailsVolumeCardViewModel : IViewModel
{
    string FilledSizeTitle { get; }
    string FilledSizeValue { get; }
    string OpeningSizeValue { get; }
    string OpeningSizeTitle { get; }
    string ClosingUsdVolume { get; }
    string RequestedSizeValue { get; }
    string RequestedSizeTitle { get; }
    string FilledUsdVolume { get; }
    bool AreUsdVolumesVisible { get; }
    bool AreBuySellFieldsVisible { get; }
    string ClientBuysVolume { get; }
    string ClientSellsVolume { get; }
}
