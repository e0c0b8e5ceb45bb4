/*
 * Exposes start copying warnings as a UI-thread collection of warning view models; unlike the
 * restart counterpart, it is not disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStartCopyingWarningsViewModel : IViewModel, INotifyPropertyChanged
{
    IUIThreadCollection<IWarningViewModel> WarningViewModels { get; }
}
