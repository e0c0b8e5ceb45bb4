using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.PlantStatuses
{
    /// <summary>
    /// Plant status of the selected account's broker; null while no account is selected or the status is not known.
    /// </summary>
    public interface ISelectedAccountPlantStatusValueSource : IValueSourcePerDependency<PlantStatus?>
    {
    }
}
