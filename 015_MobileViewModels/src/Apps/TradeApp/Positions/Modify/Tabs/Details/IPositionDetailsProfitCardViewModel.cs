/*
 * Contract for a card of a position's realized results: swap, gross and net profit, and total,
 * broker, follower and partner commissions, all as display strings, with flags for the commission
 * and swap rows.
 */
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsProfitCardViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		string Swap { get; }
		string TotalCommission { get; }
		string GrossProfit { get; }
		string NetProfit { get; }
		string BrokerCommission { get; }
		string FollowerCommission { get; }
		string PartnerCommission { get; }
		bool IsCommissionsVisible { get; }
		bool IsSwapVisible { get; }
		string RealizedSwapsTitle { get; }
		string RealizedPLCaption { get; }

		/// <summary>
		/// Unlike the other details cards shown, this one has an asynchronous initialization step
		/// that takes a cancellation token.
		/// </summary>
		Task InitializeAsync(IPublicCancellationToken publicCancellationToken);
	}
}
