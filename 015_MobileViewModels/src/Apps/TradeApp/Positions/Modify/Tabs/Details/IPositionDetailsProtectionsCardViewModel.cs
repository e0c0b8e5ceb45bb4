/*
 * Contract for a card showing a position's stop loss and LanmeTor levels, each with its distance
 * in pips and a caption for that distance, all as display strings.
 */
using Core.Tools.NotifyPropertyChanged;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsProtectionsCardViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		string LanmeTor { get; }
		string StopLoss { get; }
		string DistanceInPipsForStopLoss { get; }
		string DistanceInPipsForLanmeTor { get; }
		string LanmeTorDistancePipsTitle { get; }
		string StopLossDistancePipsTitle { get; }
	}
}
