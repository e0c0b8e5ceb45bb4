namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders;

public interface IFilteredStrategySortingNotificationService
{
    /// <summary>
    /// Tells the user by which order the strategy list is now sorted.
    /// </summary>
    void ShowNotification();
}
