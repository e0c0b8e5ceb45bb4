using System.ComponentModel;
using Core.GuiSettings.Model;
using Mobile.ViewModels.Base;
using Core.Binding.Core;

namespace Mobile.ViewModels.ErrorScreens.BrokerSiteIsNotAvailable;

/// <summary>
/// Full-screen error shown when the broker's site could not be reached: a retry and the broker's
/// contacts.
/// </summary>
public interface IBrokerSiteIsNotAvailableErrorScreenViewModel : INavigatableViewModel, INotifyPropertyChanged
{
    string Header { get; }

    string Description { get; }

    string TryAgainButtonText { get; }

    IMobileCommand TryAgainCommand { get; }

    ContactInformation? ContactInformation { get; }
}
