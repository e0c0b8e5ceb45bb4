using System;
using System.Globalization;
using Mobile.Domain.Extensions;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

/// <summary>
/// Stop loss and take profit of the position with their distances from the entry price in pips;
/// a dash where the protection is not set. Refreshed on every update of the position.
/// </summary>
public sealed class PositionDetailsProtectionsCardViewModel : ViewModel, IPositionDetailsProtectionsCardViewModel
{
	private const string Dash = "—";

	private readonly IPosition _position;

	public PositionDetailsProtectionsCardViewModel(IPosition position)
	{
		_position = position;
		_position.Updated += OnPositionUpdated;
	}

	public string StopLoss => FormatPrice(_position.StopLoss);

	public string LanmeTor => FormatPrice(_position.LanmeTor);

	public string DistanceInPipsForStopLoss => FormatDistanceInPips(_position.StopLoss);

	public string DistanceInPipsForLanmeTor => FormatDistanceInPips(_position.LanmeTor);

	public string StopLossDistancePipsTitle => MobileStrings.StopLossDistancePips;

	public string LanmeTorDistancePipsTitle => MobileStrings.LanmeTorDistancePips;

	private string FormatPrice(decimal? price) => price.ToQuote(_position.Symbol).GetFormattedPriceOrDefault(Dash);

	private string FormatDistanceInPips(decimal? price)
	{
		if (price == null)
			return Dash;

		var pips = Math.Abs(price.Value - _position.EntryPrice) / _position.Symbol.DigitsInfo.PipSize;
		return Math.Round(pips, 1).ToString("0.#", CultureInfo.CurrentCulture);
	}

	private void OnPositionUpdated(IPosition position) => RaiseAllPropertiesChanged();

	public override void Dispose()
	{
		_position.Updated -= OnPositionUpdated;
		base.Dispose();
	}
}
