/*
 * Implements ITabletPanelsStateService with no behaviour. Every method does nothing, and every
 * state property returns false. Its four change events are never raised in this class, so
 * consumers always see no details panel, no fullscreen panel and no chart on the left.
 */
using System;

namespace Mobile.ViewModels.Services.Application
{
	public class DefaultTabletPanelsStateService : ITabletPanelsStateService
	{
		public void ToggleChartIsFullScreen()
		{
		}

		public void SetDetailsPanelFullscreen()
		{
		}

		public void SetDetailsPanelNormalSize()
		{
		}

		public void SetMainPanelFullScreen()
		{
		}

		public void SetMainPanelNormalSize()
		{
		}

		public void SetShowChartAtTheLeftSide(bool value)
		{
		}

		public bool IsDetailsPanelVisible => false;
		public event Action IsDetailsPanelVisibleChanged;

		public void ShowDetailsPanel()
		{
		}

		public void HideDetailsPanel()
		{
		}

		public bool IsMainPanelFullscreen => false;
		public event Action IsMainPanelFullscreenChanged;
		public bool IsDetailsPanelFullscreen => false;
		public event Action IsDetailsPanelFullscreenChanged;
		public bool IsChartAtTheLeftSide => false;
		public event Action IsChartAtTheLeftSideChanged;
	}
}
