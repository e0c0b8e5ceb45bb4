using System.ComponentModel;
using Mobile.ViewModels.Base;
using Core.Binding.Core;

namespace Mobile.ViewModels.ErrorScreens.InternetDisconnected;

/// <summary>
/// Full-screen error shown when a web page could not load because the device is offline.
/// TryAgainCommand retries the page.
/// </summary>
public interface IInternetDisconnectedErrorScreenViewModel : INavigatableViewModel, INotifyPropertyChanged
{
    string Header { get; }

    string Description { get; }

    string DescriptionBulletList { get; }

    string TryAgainButtonText { get; }

    IMobileCommand TryAgainCommand { get; }
}
