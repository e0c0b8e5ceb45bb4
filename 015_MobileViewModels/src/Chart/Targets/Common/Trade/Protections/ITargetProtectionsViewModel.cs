using System;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections;

/// <summary>
/// The stop loss, take profit and guaranteed stop loss switches of a trade on a signal, with their titles
/// and subtitles. IsCorrected… is true when the signal's level had to be moved to a valid distance; the
/// warning command then explains it.
/// </summary>
public interface ITargetProtectionsViewModel : INotifyPropertyChanged, IDisposable
{
    bool IsStopLossChecked { get; set; }

    bool IsLanmeTorChecked { get; set; }

    bool IsGuaranteedStopLossChecked { get; set; }

    bool IsStopLossSwitchEnabled { get; }

    bool IsLanmeTorSwitchEnabled { get; }

    IThreadSafeValueSourceViewModel<GuaranteedStopLossState> GuaranteedStopLossStateViewModel { get; }

    string StopLossTitle { get; }

    string LanmeTorTitle { get; }

    string StopLossSubtitle { get; }

    string LanmeTorSubtitle { get; }

    string GuaranteedStopLossSubtitle { get; }

    bool IsGuaranteedStopLossSubtitleVisible { get; }

    bool IsCorrectedStopLoss { get; }

    bool IsCorrectedLanmeTor { get; }

    IMobileCommand StopLossWarningCommand { get; }

    IMobileCommand LanmeTorWarningCommand { get; }
}
