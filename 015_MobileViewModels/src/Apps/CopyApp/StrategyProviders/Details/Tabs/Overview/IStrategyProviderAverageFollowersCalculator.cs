using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Time;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Time;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;

public interface IStrategyProviderAverageFollowersCalculator
{
}
