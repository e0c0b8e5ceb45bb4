/*
 * Results and fees card showing realized swaps with a title, several commissions and fees, and
 * gross and net realized PnL as text. Swaps and the fee group each have their own visibility flag.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.DealDetails.ResultsAndFee;

public interface IDealDetailsResultsAndFeeCardViewModel : IViewModel
{
    string RealizedSwaps { get; }
    string RealizedSwapsTitle { get; }
    bool AreSwapsVisible { get; }
    string RealizedBrokerCommission { get; }
    string RealizedPartnerCommission { get; }
    string RealizedCurrencyConversionFee { get; }
    string RealizedCopyTradingCommission { get; }
    bool AreCommissionsAndFeesVisible { get; }
    string GrossRealizedPnL { get; }
    string NetRealizedPnL { get; }
}
