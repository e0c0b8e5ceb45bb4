/*
 * The What's New screen: a navigable, observable and disposable view model with a title and an
 * analytics screen id. It keeps the WhatsNewItem entries in a UI-thread collection so that updates
 * reach the bound list on the right thread. ContinueCommand is the single action the view binds
 * to.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.Store;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mobile.ViewModels.WhatsNew;

public interface IWhatsNewViewModel : INavigatableViewModel, INotifyPropertyChanged, IDisposable
{
    string Title { get; }
    string AnalyticScreenId { get; }
    IUIThreadCollection<WhatsNewItem> Items { get; }
    IMobileCommand ContinueCommand { get; }
}
