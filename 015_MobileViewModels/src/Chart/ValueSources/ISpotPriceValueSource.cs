namespace Mobile.ViewModels.Chart.ValueSources;

public interface ISpotPriceValueSource : IDisposable
{
}
