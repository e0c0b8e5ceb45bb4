using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    /// <summary>
    /// Whether the selected account may be used to copy strategies; null while no account is selected.
    /// </summary>
    public interface ISelectedAccountCopyingEnabledValueSource : IValueSourcePerDependency<bool?>
    {
    }
}
