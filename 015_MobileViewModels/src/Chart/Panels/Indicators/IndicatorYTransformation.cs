/*
 * Maps indicator values linearly from a source range onto a target range, then turns the result
 * into a pixel with the panel's own Y transformation. Before Init runs, scale 1 and offset 0 pass
 * values through unchanged.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	[Export(InstanceKind.Transient, typeof(IIndicatorYTransformation))]
	public class IndicatorYTransformation : IIndicatorYTransformation
	{
		private readonly IPanelContext _panelContext;

		private double _offset;

		private double _scale = 1.0;

		public IndicatorYTransformation(IPanelContext panelContext)
		{
			_panelContext = panelContext;
		}

		public void Init(MinMax sourceMinMax, MinMax targetMinMax)
		{
			// For example, a source Delta of 100 with Min 0 and a target Delta of 50 with Min 20
			// give scale 0.5 and offset 20, so 100 maps to 70. A zero source Delta keeps scale at
			// 1.
			_scale = ((sourceMinMax.Delta == 0.0) ? 1.0 : (targetMinMax.Delta / sourceMinMax.Delta));
			_offset = targetMinMax.Min - sourceMinMax.Min * _scale;
		}

		public double GetPixelByPrice(double price)
		{
			return _panelContext.YTransformation.GetPixelByPrice(price * _scale + _offset);
		}
	}
}
