namespace Mobile.ViewModels.Chart.Services
{
    public interface ISpotMinMaxProvider
    {
        MinMax? GetSpotMinMax();
    }
}
