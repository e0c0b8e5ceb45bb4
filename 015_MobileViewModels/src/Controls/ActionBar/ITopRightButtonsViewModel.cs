/*
 * Holds the toolbar items for the top-right corner of the action bar in a UI-thread collection;
 * the view model itself is disposable.
 */
using System.ComponentModel;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Controls.ActionBar;

public interface ITopRightButtonsViewModel : INotifyPropertyChanged, IDisposable
{
    UIThreadCollection<IToolbarItemViewModel> TabToolbarItemViewModelUIThreadCollection { get; }
}
