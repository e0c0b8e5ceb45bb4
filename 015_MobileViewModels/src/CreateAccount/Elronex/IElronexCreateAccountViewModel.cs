/*
 * Navigatable, disposable view model contract with commands for the demo and live account pages,
 * plus an id string, an analytic screen id and a title.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.CreateAccount.Elronex;

public interface IElronexCreateAccountViewModel : IViewModel, Mobile.ViewModels.Base.INavigatableViewModel, INotifyPropertyChanged, IDisposable
{
	IMobileCommand DemoAccountPageCommand { get; }
	IMobileCommand LiveAccountPageCommand { get; }
	string IdString { get; }
	string AnalyticScreenId { get; }
	string Title { get; }
}
