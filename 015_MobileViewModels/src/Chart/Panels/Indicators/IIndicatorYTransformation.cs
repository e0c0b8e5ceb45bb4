namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IIndicatorYTransformation
	{
		void Init(MinMax sourceMinMax, MinMax targetMinMax);
		double GetPixelByPrice(double price);
	}
}
