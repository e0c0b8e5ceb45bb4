/*
 * Tracks which panel context is currently scrolling; assigning the same reference again leaves it
 * unchanged.
 */
namespace Mobile.ViewModels.Chart.Context
{
	public class ScrollState
	{
		private IPanelContext _scrollingPanelContext;

		public IPanelContext ScrollingPanelContext
		{
			get => _scrollingPanelContext;
			set
			{
				if (_scrollingPanelContext == value)
				{
					return;
				}

				_scrollingPanelContext = value;
			}
		}
	}
}
