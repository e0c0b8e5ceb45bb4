using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

/// <summary>
/// A named, expandable group of the add-indicator list (an indicator group type, or "recently
/// used"). Disposing the group disposes its items.
/// </summary>
public interface IAddIndicatorGroupViewModel : IExpandableGroup<IIndicatorItemViewModelBase>, IViewModel, IDisposable
{
    string Name { get; }

    IMobileCommand ToggleIsExpandedCommand { get; }
}
