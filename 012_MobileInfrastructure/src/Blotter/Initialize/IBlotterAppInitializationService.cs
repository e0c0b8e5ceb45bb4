namespace Mobile.Infrastructure.Blotter.Initialize
{
    /// <summary>
    /// Initializes the blotter app the first time it is selected.
    /// </summary>
    public interface IBlotterAppInitializationService : IAppInitializationService
    {
    }
}
