using System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    /// A dialog with a fixed title, closed by its cancel or submit command.
    /// </summary>
    public interface ISimpleDialogViewModel : IDialogViewModel, ITitleProvider, IAnalyticIdProvider, IDisposable
    {
        IAsyncMobileRelayCommand CancelCommand { get; }

        IAsyncMobileRelayCommand SubmitCommand { get; }
    }
}
