/*
 * Fills the shared deal details price card for a copy deal. It shows only entry and closing
 * prices, and both are formatted to the symbol's digits when the deal has a close position detail.
 * Without that detail, both show a dash. Every other price field is empty or hidden, and the
 * entry-price click command can never run.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Cancellation;
using JetBrains.Annotations;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.DealDetails.Price;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Price;

public sealed class CopyDealDetailsPriceCardViewModel : ViewModel, IDealDetailsPriceCardViewModel, IViewModel, IDisposable
{
    [UsedImplicitly]
	public string EntryPrice { get; }

    [UsedImplicitly]
	public string EntryPriceSource => string.Empty;

    [UsedImplicitly]
	public string OppositeEntryPrice => string.Empty;

    [UsedImplicitly]
	public string OpeningPrice => string.Empty;

    [UsedImplicitly]
	public string ClosingPrice { get; }

    [UsedImplicitly]
	public string ClosingPriceSource => string.Empty;

    [UsedImplicitly]
	public string OppositeClosingPrice => string.Empty;

    [UsedImplicitly]
	public string SpotPrice => string.Empty;

    [UsedImplicitly]
	public bool IsSpotPriceVisible => false;

    [UsedImplicitly]
	public bool IsOpeningPriceVisible => false;

    [UsedImplicitly]
	public bool IsClosingPriceVisible => true;

    [UsedImplicitly]
	public bool IsEntryPriceVisible => true;

    public IMobileCommand EntryPriceClickCommand { get; }

	public CopyDealDetailsPriceCardViewModel(ICopyDeal deal, IMobileRelayCommandFactory mobileRelayCommandFactory)
	{
		// The entry price comes from the close position detail, while the closing price is the
		// deal's own execution price. The null-conditional chain turns a missing detail into null,
		// and that null becomes the dash.
		EntryPrice = deal.ClosePositionDetail?.EntryPrice.ToQuote(deal.Symbol.DigitsInfo).GetFormattedPrice() ?? "–";
		ClosingPrice = ((deal.ClosePositionDetail != null) ? deal.ExecutionPrice.ToQuote(deal.Symbol.DigitsInfo).GetFormattedPrice() : "–");
		// The action is empty and can-execute always returns false, so the command stays disabled.
		EntryPriceClickCommand = mobileRelayCommandFactory.Create(delegate
		{
		}, () => false, true);
	}

	/// <summary>
	/// There is nothing to load asynchronously: every value is set in the constructor.
	/// </summary>
	public Task Initialize(IPublicCancellationToken token)
	{
		return Task.CompletedTask;
	}

	public override void Dispose()
	{
		EntryPriceClickCommand.Dispose();
		base.Dispose();
	}
}
