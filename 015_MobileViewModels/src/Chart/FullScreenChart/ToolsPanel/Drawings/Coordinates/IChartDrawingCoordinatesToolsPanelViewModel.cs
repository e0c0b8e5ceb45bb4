/*
 * Declares what the drawing coordinates tools panel exposes: two selection flags for settings and
 * coordinates, a flag for whether a drawing is selected, and five commands covering settings,
 * coordinates, duplicating, removing and drawings.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.Coordinates;

/// <summary>
/// Tools panel that follows the selected drawing; built by IChartDrawingToolsPanelViewModelFactory.
/// </summary>
public interface IChartDrawingCoordinatesToolsPanelViewModel : IChartDrawingToolsPanelViewModel
{
    bool IsSettingsSelected { get; }

    bool IsCoordinatesSelected { get; }

    bool HasSelectedDrawing { get; }

    IMobileCommand SettingsCommand { get; }

    IMobileCommand CoordinatesCommand { get; }

    IMobileCommand DuplicateCommand { get; }

    IMobileCommand RemoveCommand { get; }

    IMobileCommand DrawingsCommand { get; }
}
