/*
 * New trading account menu item that exposes visibility, a title and a nullable icon type. Unlike
 * the demo and live account items, it has no additional icon type, but like them it does not
 * extend the shared menu item base.
 */
using System;
using System.Linq;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Broker;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Menu.Items.NewAccount
{
    public interface INewTradingAccountMenuItemViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
    }
}
