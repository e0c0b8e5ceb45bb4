/*
 * Maps indicator values to pixel positions once Init has set the source and target ranges.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;
namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IIndicatorYTransformation
	{
		void Init(MinMax sourceMinMax, MinMax targetMinMax);
		double GetPixelByPrice(double price);
	}
}
