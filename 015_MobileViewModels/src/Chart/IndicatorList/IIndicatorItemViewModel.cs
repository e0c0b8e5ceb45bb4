using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// An indicator row of the list: its name, its parameters as text, and commands to remove it and
/// to show or hide its parameter rows.
/// </summary>
public interface IIndicatorItemViewModel
{
    string Name { get; }

    string Parameters { get; }

    bool IsExpanded { get; }

    IMobileCommand RemoveCommand { get; }

    IMobileCommand ToggleIsExpandedCommand { get; }
}
