/*
 * Stores chart options, magnet type and last used workspace, each with its own change event.
 */
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Chart.Settings;

public interface IChartSettingsPersistenceService
{
	ChartOption Options { get; set; }

	MagnetType MagnetType { get; set; }

	string? LastUsedWorkspace { get; set; }

	/// <summary>
	/// Get-only, yet the Dictionary itself stays writable, and this interface declares no event for
	/// its changes.
	/// </summary>
	Dictionary<string, long> LocalCharts { get; }

	event Action OptionsUpdated;
	event Action MagnetTypeUpdated;
	event Action LastUsedWorkspaceUpdated;
}
