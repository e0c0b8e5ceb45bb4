/*
 * Formats the realized results and fees of a copy deal for the results-and-fee card. One
 * formatter, created for the deposit currency, writes each amount with a sign prefix. When the
 * deal has no close position detail, every amount becomes a dash. Swap and commission visibility
 * and the swap title come from providers in both cases.
 */
using Core.Tools.NotifyPropertyChanged;
using JetBrains.Annotations;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.ResultsAndFee;

public sealed class CopyDealDetailsResultsAndFeeCardViewModel : ViewModel, IDealDetailsResultsAndFeeCardViewModel, IViewModel
{
    [UsedImplicitly]
	public string RealizedSwaps { get; }

	public string RealizedSwapsTitle { get; }

    [UsedImplicitly]
	public bool AreSwapsVisible { get; }

    [UsedImplicitly]
	public string RealizedBrokerCommission { get; }

    [UsedImplicitly]
	public string RealizedPartnerCommission { get; }

    [UsedImplicitly]
	public string RealizedCurrencyConversionFee { get; }

    [UsedImplicitly]
	public string RealizedCopyTradingCommission { get; }

    [UsedImplicitly]
	public bool AreCommissionsAndFeesVisible { get; }

    [UsedImplicitly]
	public string GrossRealizedPnL { get; }

    [UsedImplicitly]
	public string NetRealizedPnL { get; }

	public CopyDealDetailsResultsAndFeeCardViewModel(ICopyDeal deal, IAssetInfo? depositCurrencyInfo, IDealDetailsResultsFormatterFactory resultsFormatterFactory, IDealDetailsFieldsVisibilityProvider visibilityProvider, IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
	{
		IDealDetailsResultsFormatterFactory formatterFactory = resultsFormatterFactory;
		IAssetInfo? currency = depositCurrencyInfo;
		// The deposit currency may be null. It is the only deal-specific input given to the
		// formatter.
		IDealDetailsResultsFormatter formatter = formatterFactory.Create(currency, null, 0m);
		// The close position detail is the only source of realized amounts. Its absence puts a
		// dash in all seven amount fields.
		if (deal.ClosePositionDetail != null)
		{
			// A zero swap shows as a dash instead of a signed zero, and the conversion fee, which a copied
			// deal does not carry (it has only the rate), always does. The other amounts still format
			// zero as a number.
			RealizedSwaps = ((deal.ClosePositionDetail!.Swap == 0m) ? "–" : formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.Swap));
			RealizedBrokerCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.Commission);
			GrossRealizedPnL = formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.Profit);
			NetRealizedPnL = formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.NetProfit);
			// IntroducingBrokerCommission is shown as the partner commission.
			RealizedPartnerCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.IntroducingBrokerCommission);
			RealizedCurrencyConversionFee = "–";
			// MirroringCommission is shown as the copy-trading commission.
			RealizedCopyTradingCommission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.ClosePositionDetail!.MirroringCommission);
		}
		else
		{
			// Without a close position detail there are no amounts to format, so each field is a
			// dash.
			RealizedSwaps = "–";
			GrossRealizedPnL = "–";
			NetRealizedPnL = "–";
			RealizedBrokerCommission = "–";
			RealizedPartnerCommission = "–";
			RealizedCurrencyConversionFee = "–";
			RealizedCopyTradingCommission = "–";
		}
		// Visibility and the swap title are set after either branch, so they do not depend on
		// whether the deal carries a close position detail.
		AreSwapsVisible = visibilityProvider.AreSwapsVisible;
		AreCommissionsAndFeesVisible = visibilityProvider.AreCommissionsAndFeesVisible;
		RealizedSwapsTitle = brokerSpecificStringsProvider.RealizedSwaps;
	}
}
