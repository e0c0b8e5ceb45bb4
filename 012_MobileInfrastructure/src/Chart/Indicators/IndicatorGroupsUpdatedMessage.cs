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
	private readonly Dictionary<IMainThreadIndicatorGroup, IMainThreadIndicatorSettings[]> _indicators;

	/// <summary>
	/// Made on the main thread, where the groups' indicator collections are read into copies.
	/// </summary>
	public IndicatorGroupsUpdatedMessage(IReadOnlyList<IMainThreadIndicatorGroup> groups)
	{
		Groups = groups;
		_indicators = groups.ToDictionary(group => group, group => group.Indicators.ToArray());
	}

	public IReadOnlyList<IMainThreadIndicatorGroup> Groups { get; }

	/// <summary>
	/// The group's indicators as they were when the message was made; readable on any thread.
	/// </summary>
	public IReadOnlyList<IMainThreadIndicatorSettings> IndicatorsOf(IMainThreadIndicatorGroup group) => _indicators[group];
}
