/*
 * Contract for a card showing a position's label, channel and comment as text, plus a settable
 * flag that controls whether the channel is shown.
 */
using Core.Tools.NotifyPropertyChanged;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsAdditionalInfoCardViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		string Label { get; }
		string Channel { get; }
		string Comment { get; }
		bool IsChannelVisible { get; set; }
	}
}
