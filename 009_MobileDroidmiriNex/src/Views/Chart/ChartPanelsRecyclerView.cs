using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Views.Chart.Panels;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// The chart's panel list: the main panel as its header (hidden while the main panel is
	/// pinned above the list) and one row per indicator panel. Vertical drags are taken only on
	/// the strip as wide as the Y axis at the right edge; elsewhere the panels get the touches.
	/// </summary>
	[Register("mirinex.ChartPanelsRecyclerView")]
	public class ChartPanelsRecyclerView : DecoratedRecyclerViewBase
	{
		private bool _isHeaderVisible = true;

		public ChartPanelsRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public ChartPanelsRecyclerView(Context context, IAttributeSet attributeSet)
			: base(context, attributeSet)
		{
			var adapter = new DecoratedRecyclerViewAdapter(context, Resource.Layout.chart_panels_main_panel_item, 0, this)
			{
				ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.chart_panels_indicator_panel_item),
				HeaderViewHolderCreator = (view, bindingContext) => new MainPanelViewHolder(view, bindingContext),
				ViewHolderCreator = (view, bindingContext) => new IndicatorPanelViewHolder(view, bindingContext)
			};
			Adapter = adapter;
		}

		public int YAxisWidth { get; set; }

		public bool IsHeaderVisible
		{
			get => _isHeaderVisible;
			set
			{
				if (_isHeaderVisible == value)
				{
					return;
				}

				_isHeaderVisible = value;
				Adapter.HeaderId = value ? Resource.Layout.chart_panels_main_panel_item : 0;
				Adapter.NotifyDataSetChanged();
			}
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			if (ev.GetX() < Width - YAxisWidth)
			{
				return false;
			}

			return base.OnInterceptTouchEvent(ev);
		}
	}
}
