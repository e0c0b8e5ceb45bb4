/*
 * Contract for a card of a position's open results: gross and net profit, swap, conversion fee and
 * broker, partner and follower commissions as strings, with flags for the commission and swap
 * rows.
 */
using Core.Tools.NotifyPropertyChanged;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsUnrealizedPnLCardViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		string BrokerCommission { get; }
		string PartnerCommission { get; }
		string FollowerCommission { get; }
		string PnlConversionFee { get; }
		string GrossProfit { get; }
		string NetProfit { get; }
		string Swap { get; }
		string UnrealizedSwapsTitle { get; }
		bool IsCommissionsVisible { get; }
		bool IsSwapVisible { get; }
	}
}
