/*
 * A disposable contract with no members of its own.
 */
namespace Mobile.ViewModels.Symbols
{
    public interface ISpotQuotesAutoSubscriberPerDependency : IDisposable
    {
    }
}
