/*
 * One test tools menu row: a title, an optional icon type and the command it runs, observable and
 * disposable.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Services.Navigation;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools;

public interface ITestToolsItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
	string Title { get; }
	MenuIconType? IconType { get; }
	IMobileCommand Command { get; }
}
