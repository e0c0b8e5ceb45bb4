/*
 * Exposes the Trading Central level wrappers of a target as a UI-thread collection. Property
 * change notification and disposal come through the inherited interfaces.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Trading.Signals.TradingCentral;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral;

public interface IMainThreadTradingCentralTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// May be null, so readers check it before enumerating or subscribing.
    /// </summary>
    IUIThreadCollection<ITradingCentralLevelWrapperViewModel>? Levels { get; }
}
