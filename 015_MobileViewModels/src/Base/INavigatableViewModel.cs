using System.ComponentModel;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Base;

/// <summary>
/// A view model that can be pushed on the navigation back stack as a screen of its own.
/// </summary>
public interface INavigatableViewModel : INotifyPropertyChanged, IAnalyticIdProvider
{
}
