using System.Collections.Generic;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.ViewModels.Chart.ChartDispatcher;

namespace Mobile.Infrastructure.Chart.Indicators;

/// <summary>
/// The chart's indicator groups as the main thread built them, for the UI thread to mirror. The
/// groups are not changed after they are sent; every change builds new ones.
/// </summary>
public class IndicatorGroupsUpdatedMessage : IToUIThreadMessage
{
	public IndicatorGroupsUpdatedMessage(IReadOnlyList<IMainThreadIndicatorGroup> groups)
	{
		Groups = groups;
	}

	public IReadOnlyList<IMainThreadIndicatorGroup> Groups { get; }
}
