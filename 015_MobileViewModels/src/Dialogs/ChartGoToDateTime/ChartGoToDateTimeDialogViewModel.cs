/*
 * Dialog that edits a date and a time of day, to the minute, starting from the moment it is given,
 * and returns their sum as its result. Each edit rechecks whether that sum may be submitted, which
 * it may only while it is not later than the captured moment.
 */
using System;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.ChartGoToDateTime
{
	/// <summary>
	/// Starts at the given moment, to the minute. A moment in the future cannot be submitted, as the
	/// chart has no bars there.
	/// </summary>
	public sealed class ChartGoToDateTimeDialogViewModel : DialogWithResultViewModelBase<DateTime>, IChartGoToDateTimeDialogViewModel
	{
		private readonly DateTime _now;
		private DateTime _date;
		private TimeSpan _time;

		public ChartGoToDateTimeDialogViewModel(DateTime now, INavigationService navigationService,
			IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
			: base(navigationService, asyncMobileRelayCommandFactory)
		{
			_now = now;
			_date = now.Date;
			// Seconds are dropped, so a moment of 14:37:45 starts the time at 14:37:00. The
			// starting result is therefore never later than the moment and can be submitted at
			// once.
			_time = new TimeSpan(now.TimeOfDay.Hours, now.TimeOfDay.Minutes, 0);
		}

		public override string Title => MobileStrings.GoToDate;

		public override string AnalyticScreenId => "ChartGoToDateTimeDialog";

		public DateTime Date
		{
			get => _date;
			set
			{
				// value.Date strips any time part, so the time comes only from Time. Each real
				// change rechecks CanSubmit.
				if (SetProperty(ref _date, value.Date))
				{
					SubmitCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public TimeSpan Time
		{
			get => _time;
			set
			{
				if (SetProperty(ref _time, value))
				{
					SubmitCommand.RaiseCanExecuteChanged();
				}
			}
		}

		/// <summary>
		/// _now is captured once in the constructor, so the limit does not move while the dialog
		/// stays open. Picking 14:38 when it was captured at 14:37:45 that same day disables
		/// Submit.
		/// </summary>
		protected override bool CanSubmit() => GetResult() <= _now;

		/// <summary>
		/// Adding to _date.Date keeps the result to the chosen day and time even if _date ever
		/// carried a time part.
		/// </summary>
		protected override DateTime GetResult() => _date.Date + _time;
	}
}
