using System.Collections.Generic;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels.Factories;

public interface ITradingCentralLevelViewModelCollectionMasterFactory
{
    /// <summary>
    /// The level lines of a Trading Central signal on the chart panel; all support and resistance
    /// levels only when displayAllSupportResistances is set. The caller disposes them.
    /// </summary>
    IEnumerable<ITradingCentralLevelWrapperViewModel> Create(IPanelContext panelContext, ITradingCentralTarget target, bool displayAllSupportResistances);
}
