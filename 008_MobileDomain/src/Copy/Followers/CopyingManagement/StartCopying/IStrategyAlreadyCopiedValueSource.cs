using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying
{
    /// <summary>
    /// Whether the selected account already follows the strategy; null while that is not known.
    /// </summary>
    public interface IStrategyAlreadyCopiedValueSource : IValueSourcePerDependency<bool?>
    {
    }
}
