using System.Collections.Generic;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

public interface IBbspLevelViewModelCollectionFactory
{
    /// <summary>
    /// The level lines of a signal on the chart panel; the support and resistance levels beyond
    /// the first ones only when displayAllSupportResistances is set. The caller disposes them.
    /// </summary>
    IReadOnlyCollection<IBbspLevelViewModel> Create(IBbspTarget target, bool displayAllSupportResistances, IPanelContext panelContext);
}
