/*
 * Describes the menu header. It exposes a linked accounts selector and a troubleshooting click
 * command, with change notification and disposal.
 */
using System;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu
{
    public interface INavigationHeaderViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        ILinkedAccountsSelectorViewModel LinkedAccountsSelectorViewModel { get; }
        ITroubleshootingClickCommand TroubleshootingClickCommand { get; }
    }
}
