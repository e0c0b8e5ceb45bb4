using Android.Content;
using Android.Util;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.Droid.miriNex.Views.Chart.Axes.Y
{
	/// <summary>
	/// A view drawn at a price on a chart panel: it keeps the price and the panel, and is redrawn
	/// when the panel's price transformation changes. Subclasses draw at GetLineY.
	/// </summary>
	public abstract class PanelPriceView : ViewWithMemoryTracking, IPriceTransformationChangedListener
	{
		protected const float LabelPaddingInDiu = 4;

		private double _price;
		private IPanelContext _panelContext;

		protected PanelPriceView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			TextSize = Resources.GetDimension(Resource.Dimension.chart_floating_text_size);
		}

		protected float TextSize { get; }

		public double Price
		{
			get => _price;
			set
			{
				_price = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Moves the redraw subscription from the old panel to the new one; null leaves the view
		/// undrawn.
		/// </summary>
		public IPanelContext PanelContext
		{
			get => _panelContext;
			set
			{
				_panelContext?.PriceTransformationChangedEvent.RemoveListener(this);
				_panelContext = value;
				_panelContext?.PriceTransformationChangedEvent.AddListener(this);
				Invalidate();
			}
		}

		public void OnYTransformationChanged() => Invalidate();

		/// <summary>
		/// The price's height in pixels, or null while it cannot be placed.
		/// </summary>
		protected virtual float? GetLineY()
		{
			var yTransformation = _panelContext?.YTransformation;
			return yTransformation == null ? null : (float)yTransformation.GetPixelByPrice(_price);
		}
	}
}
