/*
 * Base for chart panel views that redraw when their panel view model asks and that skip drawing
 * during a fling unless the subclass opts in. Setting PanelViewModel moves the RedrawRequired and
 * FlingFinished subscriptions from the old model to the new one, and both go to Invalidate. OnDraw
 * checks those gates, then hands a non-null canvas to the subclass's DrawOnCanvas.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Core.Binding.Attributes;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Performance;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart
{
	public abstract class PanelSubView : ViewWithLogs
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PanelSubView");

		private IPanelViewModel _panelViewModel;

		protected PanelSubView(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		protected bool IsInFlingMode => PanelViewModel?.ChartContext.FlingEffect.IsInProgress ?? false;

		protected abstract bool DrawInFlingMode { get; }

		protected abstract bool IsDrawAllowed { get; }
		
		[SetToNullAfterBinding]
		public IPanelViewModel? PanelViewModel
		{
			get => _panelViewModel;
			set
			{
				if (_panelViewModel != null)
				{
					_panelViewModel.RedrawRequired -= Invalidate;
					_panelViewModel.ChartContext.FlingEffect.FlingFinished -= Invalidate;
				}

				_panelViewModel = value;

				if (_panelViewModel != null)
				{
					_panelViewModel.RedrawRequired += Invalidate;
					_panelViewModel.ChartContext.FlingEffect.FlingFinished += Invalidate;
				}
			}
		}

		public override void Invalidate()
		{
			using var _ = SystemTrace.Measure();
			base.Invalidate();
		}

		protected override sealed void OnDraw(Canvas? canvas)
		{
			// Drawing is skipped when there is no model, when the subclass disallows it, or
			// mid-fling without DrawInFlingMode. The FlingFinished subscription requests the
			// redraw that was skipped.
			if ((IsInFlingMode && !DrawInFlingMode) || (PanelViewModel == null) || !IsDrawAllowed)
				return;
			
			base.OnDraw(canvas);

			if (canvas == null)
			{
				_logger.Error("Canvas is null");
				return;
			}

			DrawOnCanvas(canvas);
		}

		protected abstract void DrawOnCanvas(Canvas canvas);
	}
}
