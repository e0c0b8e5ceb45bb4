using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// One drawing in the drawing list. It is an expandable group: expanding it shows the drawing's
/// detailed settings below it in the list.
/// </summary>
public interface IDrawingViewModel : IViewModel, IExpandableGroup<object>, IDisposable
{
    /// <summary>
    /// The drawing's InstanceId.
    /// </summary>
    string Id { get; }

    string Name { get; }

    IMobileCommand ToggleIsExpandedCommand { get; }
}
