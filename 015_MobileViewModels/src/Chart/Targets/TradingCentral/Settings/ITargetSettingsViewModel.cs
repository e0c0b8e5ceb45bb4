/*
 * Describes the target settings screen. It offers a read-write switch for showing all support and
 * resistance levels, a title, and the screen id used for analytics.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Application;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;

public interface ITargetSettingsViewModel : IViewModel, INavigatableViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Has a setter as well as a getter, so the screen can write the choice back.
    /// </summary>
    bool DisplayAllSupportResistances { get; set; }
    string Title { get; }
    string AnalyticScreenId { get; }
}
