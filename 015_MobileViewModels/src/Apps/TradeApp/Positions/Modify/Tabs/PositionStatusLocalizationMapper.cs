using System;
using Core.Container;
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// Localized names of the position statuses (a new position is shown as opening). A missing
/// status maps to a dash.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPositionStatusLocalizationMapper))]
public sealed class PositionStatusLocalizationMapper : IPositionStatusLocalizationMapper
{
	private const string Dash = "—";

	public string ToString(PositionStatus? value) => value switch
	{
		PositionStatus.Open => MobileStrings.Open,
		PositionStatus.Closed => MobileStrings.Closed,
		PositionStatus.New => MobileStrings.Opening,
		_ => Dash
	};

	public PositionStatus ToValue(string value)
	{
		foreach (var status in Enum.GetValues<PositionStatus>())
		{
			if (ToString(status) == value)
				return status;
		}
		throw new ArgumentOutOfRangeException(nameof(value), value, "Not a position status name");
	}
}
