/*
 * Read-only contract for a card of a position's core facts as preformatted strings: side, status,
 * quantity, symbol, dates, entry price, id and margin, with captions for the symbol and quantity
 * rows.
 */
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsInfoCardViewModel : INotifyPropertyChanged, IDisposable
	{
		string TradeSide { get; }

		string Status { get; }

		string LastUpdateDateTime { get; }

		string Quantity { get; }

		string SymbolName { get; }

		string OpenDateTime { get; }

		string EntryPrice { get; }

		string PositionIdString { get; }

		string Margin { get; }

		string SymbolTitle { get; }

		string QuantityTitle { get; }
	}
}
