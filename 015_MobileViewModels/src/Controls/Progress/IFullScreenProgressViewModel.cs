/*
 * Full-screen progress overlay exposing whether the loader is visible and a troubleshooting click
 * command.
 */
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.Controls.Progress;

public interface IFullScreenProgressViewModel :
    IViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    bool IsLoaderVisible { get; }

    ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
}
