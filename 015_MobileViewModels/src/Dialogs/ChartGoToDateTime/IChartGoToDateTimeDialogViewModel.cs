using System;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.ChartGoToDateTime
{
	/// <summary>
	/// Asks for the date and the time of day the chart scrolls to. SubmitCommand answers with
	/// Date.Date + Time.
	/// </summary>
	public interface IChartGoToDateTimeDialogViewModel : ISimpleDialogViewModel
	{
		DateTime Date { get; set; }

		TimeSpan Time { get; set; }
	}
}
