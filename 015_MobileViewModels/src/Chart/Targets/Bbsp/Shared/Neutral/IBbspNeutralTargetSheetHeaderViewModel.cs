/*
 * Declares the sheet header for a neutral Bbsp target; it adds a details command to the shared
 * header and has the same shape as the long and short header.
 */
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.Neutral;

public interface IBbspNeutralTargetSheetHeaderViewModel : IViewModel, INotifyPropertyChanged, IBbspTargetHeaderViewModel, IDisposable
{
    IMobileCommand ShowDetailsCommand { get; }
}
