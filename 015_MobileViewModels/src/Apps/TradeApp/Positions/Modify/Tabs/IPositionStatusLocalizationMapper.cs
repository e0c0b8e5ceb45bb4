/*
 * Maps a nullable position status to text, and text back to a status.
 */
using Mobile.Domain.Trade;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs
{
	public interface IPositionStatusLocalizationMapper
	{
		string ToString(PositionStatus? value);

		PositionStatus ToValue(string value);
	}
}
