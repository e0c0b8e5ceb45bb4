/*
 * Declares the main-thread view model for a Bbsp target: a disposable, property-notifying view
 * model whose only member is a nullable IUIThreadCollection of level view models, so bindings have
 * to handle the collection being absent.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.Domain.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp
{
    public interface IMainThreadBbspTargetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        IUIThreadCollection<IBbspLevelViewModel>? Levels { get; }
    }
}
