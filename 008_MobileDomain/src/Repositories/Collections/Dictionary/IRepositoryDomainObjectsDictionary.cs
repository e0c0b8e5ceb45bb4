using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Repositories.Collections.Dictionary
{
    /// <summary>
    /// Domain objects keyed by their Id.
    /// </summary>
    public interface IRepositoryDomainObjectsDictionary<T> : IRepositoryItemsDictionary<long, T> where T : IDomainObjectWithId
    {
    }
}
