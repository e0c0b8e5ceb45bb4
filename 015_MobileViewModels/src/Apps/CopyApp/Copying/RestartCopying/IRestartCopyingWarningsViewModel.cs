/*
 * Holds the restart copying warnings as a UI-thread collection of the warning view models that
 * start copying also uses; it is disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

public interface IRestartCopyingWarningsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IUIThreadCollection<IWarningViewModel> WarningViewModels { get; }
}
