/*
 * Tracks tablet layout state: whether the details panel is visible, whether the main and details
 * panels are fullscreen, and which side the chart is on. Each state has its own change event. The
 * getters are read-only, so callers change state through the methods.
 */
using System;

namespace Mobile.ViewModels.Services.Application;

public interface ITabletPanelsStateService
{
	bool IsDetailsPanelVisible { get; }

	bool IsMainPanelFullscreen { get; }

	bool IsDetailsPanelFullscreen { get; }

	bool IsChartAtTheLeftSide { get; }

	void ToggleChartIsFullScreen();

	void SetDetailsPanelFullscreen();

	void SetDetailsPanelNormalSize();

	void SetMainPanelFullScreen();

	void SetMainPanelNormalSize();

	void SetShowChartAtTheLeftSide(bool value);

	event Action IsDetailsPanelVisibleChanged;
	void ShowDetailsPanel();

	void HideDetailsPanel();

	event Action IsMainPanelFullscreenChanged;

	event Action IsDetailsPanelFullscreenChanged;

	event Action IsChartAtTheLeftSideChanged;
}
